using UnityEngine;

/// <summary>
/// 進入動畫狀態時延遲產生指定物件id
/// </summary>
public class NetSpawnObjInAnim : StateMachineBehaviour
{
    public float startlate;
    public int id = 22;
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Spawns one unit forward along the horn's local z axis, in world space.
        Vector3 pos = animator.GetComponentInParent<惡鯊_BOSSNetTool>().惡鯊頭目skillAbout.角.transform.position;
        pos += animator.GetComponentInParent<惡鯊_BOSSNetTool>().惡鯊頭目skillAbout.角.transform.TransformDirection(new Vector3(0, 0, 1));
        // id picks the network prefab; startlate is passed as the spawn delay.
        NetWorkPrefabSpawnManager.sc.SpawnObj(id, pos, Quaternion.identity, startlate);
    }
}
