/*
 * Spins the scene skybox by raising its _Rotation by 2 per second of fixed time, if the material
 * has that property.
 */
using UnityEngine;

public class RotateSky : MonoBehaviour {

    float rot;
    // Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {

        var mt = RenderSettings.skybox;

        rot += Time.fixedDeltaTime * 2f;
        if (mt.HasProperty("_Rotation"))
        mt.SetFloat("_Rotation", rot);

	}
}
