using UnityEngine;

/// <summary>
/// Plays the rock burst of the fourth combo step once each time 產生石頭sw is raised.
/// </summary>
public class 產生石頭 : MonoBehaviour {

    public bool 產生石頭sw;
    ParticleSystem par;

    void Start() {
        par = GetComponentInChildren<ParticleSystem>();
    }

    void Update() {
        if (產生石頭sw) {
            產生石頭sw = false;
            par.Play();
        }
    }
}
