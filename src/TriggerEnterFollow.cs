/*
 * A pickup that destroys itself after 20 seconds unless the player touches it. On touch it flies
 * toward the player, then heals by adding to the HP bar's fill, spawning an effect and playing
 * sounds.
 */
using UnityEngine;
using UnityEngine.UI;

public class TriggerEnterFollow : MonoBehaviour {
	
bool follow;
	
	 public GameObject SdPlayer;
    public AudioClip[] 補血音效=new AudioClip[2];
	
	
	Transform target;
    float lerpSpeed=8;
	
	Image HostPathHP;

    public GameObject 回血;
	
	
	void Start () {
    Invoke("DisOfTime",20f);
		
	}
	
	void DisOfTime () {
		
		Destroy(gameObject);
	}
	
	void OnTriggerEnter (Collider co) {
	// Both tags must match: the collider must be tagged PlayerTarget, and its first child's first
	// child tagged PlayerAnimator.
	if (co.tag=="PlayerTarget"&&co.transform.GetChild(0).GetChild(0).tag=="PlayerAnimator") {
			CancelInvoke("DisOfTime");
			HostPathHP=co.transform.FindChild("Cav主角UI相關/HP About/HP").GetComponent<Image>();
               if (HostPathHP.fillAmount<=0) {
                  return;
               }

         // The pickup sound plays only on first contact; later trigger entries just refresh the
         // target.
         if (!follow) {
            GameObject so= Instantiate(SdPlayer);
            so.GetComponent<AudioSource>().PlayOneShot(補血音效[0]);
         }

         target=co.transform;
		follow=true;
		
		}	
	}
	
	void Update () {
	
	if (follow) {
		transform.position=Vector3.Lerp(transform.position,target.position,Time.deltaTime*lerpSpeed*2);
         // lerpSpeed grows with time, so the pickup accelerates toward the target.
         lerpSpeed+=Time.deltaTime*lerpSpeed;
		
if (Vector3.Distance(transform.position,target.position)<0.2f) {

            Instantiate(回血,target.position,transform.rotation);
           
            GameObject so= Instantiate(SdPlayer);
            so.GetComponent<AudioSource>().PlayOneShot(補血音效[1]);

            HostPathHP.fillAmount+=0.15f;

				Destroy(gameObject);
			}

	
		}
	
	
	}
}
