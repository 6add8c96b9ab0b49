/*
 * On entering the state, turns on the renderer of every PlayMaterialAnimWithAssets under the
 * animator and plays it. The lookup is cached on first entry.
 */
using UnityEngine;

public class 惡鯊_咬 : StateMachineBehaviour {
    PlayMaterialAnimWithAssets[] PMAWAs;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if(PMAWAs == null) {
            PMAWAs = animator.GetComponentsInChildren<PlayMaterialAnimWithAssets>();
        }

        foreach (var a in PMAWAs) {
            if (!a.GetComponent<Renderer>().enabled) {
                a.GetComponent<Renderer>().enabled = true;
            }

            a.Play();
        }

    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        // Runs every frame in the state, so 咬 stays false while this state is active.
        animator.SetBool("咬", false);
    }
}
