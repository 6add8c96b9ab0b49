/*
 * Entering the state calls Spawn惡鯊 with effectlate and spawnlate on the 惡鯊_BOSSNetTool up the
 * hierarchy. The lookup is cached; if none is found, nothing happens and the lookup repeats on the
 * next entry.
 */
using UnityEngine;
using UnityEngine.Networking;

public class 惡鯊_召喚withAnim : StateMachineBehaviour {

    惡鯊_BOSSNetTool sc;

    public float effectlate = 0.5f; //= 0.5 

    public float spawnlate = 0.41666666f; // = 0.41666666f

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (!sc) {
            sc = animator.GetComponentInParent<惡鯊_BOSSNetTool>();
        }
        if (!!sc) {
            sc.Spawn惡鯊(effectlate, spawnlate);
        }
    }
}
