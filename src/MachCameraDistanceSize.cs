/*
 * Scales this object uniformly with its distance from the player's SmoothFolow camera. Start finds
 * the child 主角Camera under the root of the object tagged PlayerAnimator. Unless DontLate is set,
 * it waits 0.6 s and retries until found; Update does nothing before that.
 */
using UnityEngine;
using System.Collections;

public class MachCameraDistanceSize : MonoBehaviour {

    public bool DontLate;
    public SmoothFolow rootCam;
	// Use this for initialization
	IEnumerator Start () {
        if (!DontLate)
        yield return new WaitForSeconds(.6f);

        if (GameObject.FindGameObjectWithTag("PlayerAnimator"))
         rootCam = GameObject.FindGameObjectWithTag("PlayerAnimator").transform.root.FindChild("主角Camera").GetComponent<SmoothFolow>();
        else if(!DontLate) StartCoroutine(Start());
	}
	
	// Update is called once per frame
	void Update () {

        if (rootCam != null)
        {
            float dis = Vector3.Distance(transform.position, rootCam.transform.position);

            // For example, distance 10 and dis 9 give 10*9*16/9/12 ≈ 13.33, so the scale is about
            // 1.21. Anything under 13 is raised to 13, so the smallest scale is 13/11 ≈ 1.18.
            float set = rootCam.distance * dis * (16f / 9f)/12f;
            if (set < 13f) set = 13f;
            transform.localScale = new Vector3(set/11f, set/11f, set/11f);
        }
	}
}
