using UnityEngine;

public class combo移動 : StateMachineBehaviour {

    public float 移動力度 = 1;
    public float 移動時間 = 0.25f;

    public float Startlate;
    //OnStateEnter is called when a transition starts and the state machine starts to evaluate this state

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Lunges along the parent forward; CharMove must be two levels above the animator.
        Vector3 lv3Parent = animator.transform.parent.forward;
        //角色移動前方向
        CharMove charM = animator.transform.parent.parent.GetComponent<CharMove>();

        charM.Callcombo衝刺(lv3Parent, 移動力度, 移動時間 , Startlate);
    }
}
