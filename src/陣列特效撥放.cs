/*
 * Spawns a chain of effect prefabs when its animator state is entered. Step n waits startdelay[n],
 * places a copy of par[n] at the animator's position, and starts the next step until 撥放次數 steps
 * have run. The steps run as coroutines on the animator's UseTimeCounter, since a
 * StateMachineBehaviour cannot host them.
 */
using UnityEngine;
using System.Collections;

public class 陣列特效撥放 : StateMachineBehaviour {

    int nowCounter = 0;
    public int 撥放次數 = 1;
    public float[] startdelay = new float[1];
    UseTimeCounter us;
    // The chain's running step, kept so a re-enter or an exit stops it.
    IEnumerator running;
    public GameObject[] par = new GameObject[1];

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        nowCounter = 0;
        if(us == null)
        us = animator.GetComponent<UseTimeCounter>();

        if (running != null) us.StopCoroutine(running);
        us.StartCoroutine( running = fwd(animator) );
    }

    IEnumerator fwd( Animator animator )
    {
        // startdelay and par each need at least 撥放次數 entries; for example, 撥放次數 3 reads indices 0
        // to 2.
        yield return new WaitForSeconds( startdelay[nowCounter] );
        GameObject go = Instantiate(par[nowCounter], par[nowCounter].transform.position, Quaternion.identity) as GameObject;
        go.transform.position = new Vector3(animator.transform.position.x, animator.transform.position.y, animator.transform.position.z);
        nowCounter++;
        if (nowCounter < 撥放次數)
        {
            us.StartCoroutine( running = fwd( animator ) );
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (running != null) us.StopCoroutine(running);
        nowCounter = 0;
    }
}
