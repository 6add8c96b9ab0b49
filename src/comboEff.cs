using UnityEngine;

/// <summary>
/// Plays the combo success effect (child 人物combo成功Eff) once each time 產生combosw is raised.
/// </summary>
public class comboEff : MonoBehaviour {

    public bool 產生combosw;
    ParticleSystem par;

    void Start() {
        par = transform.FindChild("人物combo成功Eff").GetComponent<ParticleSystem>();
    }

    void Update() {
        if (產生combosw) {
            產生combosw = false;
            par.Play();
        }
    }
}
