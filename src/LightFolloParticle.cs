using UnityEngine;

public class LightFolloParticle : MonoBehaviour
{

    private Light myLight;
    private ParticleSystem myPar;
	// Use this for initialization
	void Start () {
        myLight = GetComponent<Light>();
        myPar = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {

        // The light range eases toward a fifth of the emission rate, e.g. 50 per second gives 10.
        // It eases toward 0 while emission is off.
        myLight.range = Mathf.Lerp(myLight.range, myPar.emission.enabled ? myPar.emissionRate / 5f : 0, Time.deltaTime * 2f);
	}
}
