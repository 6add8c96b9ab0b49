/*
 * On entering the state, waits the configured start delay, then plays every Add殘影效果 under the
 * animator with the set duration, fade time and start colour, through a coroutine hosted on the
 * animator's UseTimeCounter.
 */
using UnityEngine;
using System.Collections;

public class Add殘影效果WithAnimator : StateMachineBehaviour {

    [System.Serializable]
    public struct 殘像設定參數SetAbout
    {
        public float startlate;
        public float 持續時間;
        public float 淡出時間;
      
    }
    public 殘像設定參數SetAbout 殘像設定參數;
    Add殘影效果[] rootSc;
    public Color startColor = Color.white;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        // The lookup runs once and is cached, so children added under the animator later are not
        // played.
        if (rootSc == null)
        {
            rootSc = animator.GetComponentsInChildren<Add殘影效果>();
        }

       animator.GetComponent<UseTimeCounter>().StartCoroutine(產生());
    }

    IEnumerator 產生() {

        yield return new WaitForSeconds(殘像設定參數.startlate);
        foreach (Add殘影效果 sc in rootSc)
        {
            sc.Play(殘像設定參數.持續時間, 0, 殘像設定參數.淡出時間 ,startColor);
        }
    }
    
}
