/*
 * Spawns each particle prefab when an animator state is entered, attaching it at the origin of the
 * child found by the same-index ChildPath entry. ChildPath and UnSetParent are read at the same
 * index, so each needs at least as many entries as particle.
 */
using UnityEngine;

public class AddParticle : StateMachineBehaviour {

    public bool setlocalScale;
    public Vector3 localScale;
    public GameObject[] particle = new GameObject[0];
    public string[] ChildPath = new string[0];
    public bool[] UnSetParent = new bool[0];
    
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        for (int i = 0; i < particle.Length; i++)
        {
            GameObject p=Instantiate(particle[i]);
            p.transform.parent = animator.transform.FindChild(ChildPath[i]).gameObject.transform;
            p.transform.localPosition = Vector3.zero;
            p.transform.localRotation = Quaternion.identity;
            if (setlocalScale)
            {
                p.transform.localScale = localScale;
            }
            if (UnSetParent[i])
            {
                p.transform.parent = null;
                // Once detached, scale is reset to one, overriding any localScale applied above.
                p.transform.localScale = Vector3.one;
            }
        }
    }
}
