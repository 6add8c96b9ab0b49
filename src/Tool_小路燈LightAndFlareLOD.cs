/*
 * Switches a lamp's glow mesh, spotlight and light shafts on when the local player's camera comes
 * near, fading their brightness in along a curve, and switches them off with zero brightness when
 * it moves away. Awake hides all three parts and starts the camera search. Update does nothing
 * until the camera is found, then compares the camera distance against the two LOD thresholds to
 * enable or disable the parts.
 */
using UnityEngine;
using System.Collections;

public class Tool_小路燈LightAndFlareLOD : MonoBehaviour {
	
		
	Transform playerCamera;
	public  AnimationCurve FadeCurve;
	/// <summary>
	/// Holds the last threshold acted on, so each switch happens once per crossing; the gap between
	/// 15 and 16 keeps the lamp from flickering at the edge.
	/// </summary>
	float lockCKfloat;
	IEnumerator fade;
	float fadeDistance=100;
	MeshRenderer 發亮;
	Light spolilight;
		LightShafts shafts;
		
	
	
    public  float[] LODdistance=new float[2]{15,16};
	
	
	void Awake () {
		
		
			發亮=transform.FindChild("發亮").GetComponent<MeshRenderer>();
			發亮.enabled=false;
	        	spolilight=transform.FindChild("發亮/Soptlight (4)").GetComponent<Light>();
				spolilight.enabled=false;
				shafts=GetComponentInChildren<LightShafts>();
				shafts.enabled=false;
				
			StartCoroutine(findLocalPlayerCam());	
		StartCoroutine(Reset());

	}
	
	void Start () {
	
	}
	
	
	IEnumerator findLocalPlayerCam () {
		while (true) {
			yield return new WaitForSeconds (0f);
                            if (GameObject.FindGameObjectWithTag("PlayerAnimator")) {
                                playerCamera=GameObject.FindGameObjectWithTag("PlayerAnimator").GetComponent<主角_Animator>().主角Cam.transform;
                                break;
                            }
		}
		
		
	}
	
	void Update () {
		
	if (!playerCamera) {
		  return;
	}
			
			fadeDistance=Vector3.Distance(playerCamera.position,transform.position);
			if (fadeDistance<LODdistance[0]&&lockCKfloat!=LODdistance[0]) {
			     lockCKfloat=LODdistance[0];
				 發亮.enabled=true;
				 spolilight.enabled=true;
				 	shafts.enabled=true;
				 fade=SetLightsFade();
				 StartCoroutine(fade);
					
			}else if(fadeDistance>LODdistance[1]&&lockCKfloat!=LODdistance[1]){
			    lockCKfloat=LODdistance[1];
                 發亮.enabled=false;		
				 spolilight.enabled=false;
				 	shafts.enabled=false;
				 if (fade!=null) StopCoroutine(fade);
				 StartCoroutine(Reset());
			}
			
			
		
	}
	
	
	
	IEnumerator SetLightsFade () {
		while (true) {
yield return new WaitForSeconds(0f);
			// Base is how far inside the near threshold the camera is, capped at 20; at distance 5
			// with threshold 15 it is 10, giving curve time 0.5.
			float 基底=LODdistance[0]-fadeDistance>=20? 20:(LODdistance[0]-fadeDistance);
			float rate=FadeCurve.Evaluate(基底/20);
				if (發亮.material.HasProperty("_EmissionColor")) {
				  發亮.material.SetColor("_EmissionColor",new Color(2*rate,2*rate,2*rate));
				}
				 // Each frame the intensity moves a smoothDeltaTime fraction toward its target, so
				 // it eases in rather than jumping.
				 spolilight.intensity=Mathf.LerpUnclamped(spolilight.intensity,3.44f*rate,Time.smoothDeltaTime);
				shafts.GetComponent<Light>().intensity=Mathf.LerpUnclamped(shafts.GetComponent<Light>().intensity,0.15f*rate,Time.smoothDeltaTime);
				if (基底>=20) {
				          發亮.material.SetColor("_EmissionColor",new Color(2,2,2));
				         spolilight.intensity=3.44f;
				 shafts.GetComponent<Light>().intensity=0.15f;
						break;	
				}
				
				
			
		}

	}
	
	IEnumerator Reset () {
		yield return new WaitForSeconds(0f);
		if (發亮.material.HasProperty("_EmissionColor")) {
				  發亮.material.SetColor("_EmissionColor",new Color(0,0,0));
				}
				   spolilight.intensity=0;
				shafts.GetComponent<Light>().intensity=0;

	}
}
