using UnityEngine;

/// <summary>
/// Plays the running dust once each time 產生跑步sw is raised.
/// </summary>
public class 產生跑步eff : MonoBehaviour {

    public bool 產生跑步sw;
    ParticleSystem par;

    void Start() {
        par = GetComponentInChildren<ParticleSystem>();
    }

    void Update() {
        if (產生跑步sw) {
            產生跑步sw = false;
            par.Play();
        }
    }
}
