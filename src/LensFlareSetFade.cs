/*
 * Scales a lens flare's brightness by its distance to the player camera. Start polls at random
 * waits until an object tagged PlayerAnimator exists and takes the 主角Cam transform from its
 * CharMove. After a random delay under 0.5 s, a loop then lets Update work for half a second and
 * idle for the next half second, repeating.
 */
using UnityEngine;
using System.Collections;

public class LensFlareSetFade : MonoBehaviour {

    Transform 主角Pos;
    
    Light li;
    LensFlare myFlare;

    void Awake() {
        li = GetComponent<Light>();
        myFlare = GetComponent<LensFlare>();

    }

    public float  Double = 2;

    IEnumerator Start() {

        while (true) {
            yield return new WaitForSeconds(Random.Range(0 ,0.8f));

            if (GameObject.FindGameObjectWithTag("PlayerAnimator")) {

                主角Pos = GameObject.FindGameObjectWithTag("PlayerAnimator").GetComponentInParent<CharMove>().主角Cam.transform;
                break;

            }
                
            
        }

        randomStartLate();
    }

    void randomStartLate() {
        
        StartCoroutine(lach(Random.Range(0 ,0.5f)));
    }



    IEnumerator lach(float startlate) {
        yield return new WaitForSeconds(startlate);
        while (true) {
            updateCK = true;
            yield return new WaitForSeconds(0.5f);
            updateCK = false;
            yield return new WaitForSeconds(0.5f);
        }


    }

    bool updateCK;
    public float FlareDis = 20;
    void Update() {

        if (!updateCK)
        {
            return;
        }

        //距離
        if (主角Pos) {

            float dis = Vector3.Distance(主角Pos.position, transform.position);

            

            // Brightness is FlareDis / distance × Double; with the defaults 20 and 2, a distance
            // of 40 gives 1, and nearer is brighter.
            myFlare.brightness = FlareDis / dis * Double;

            // The light stays on only while nearer than 85 units.
            li.enabled = dis < 85 ? true : false;

        }
            
    }
}
