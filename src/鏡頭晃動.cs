/*
 * On state entry, writes delay, duration and a fixed 0.25 range per axis into 震動's static settings
 * and switches the shake on. When the animator has a child named 4combo石頭產生點, it can also play
 * combo effect 4 just below that point and set that point's 產生石頭sw.
 */
using UnityEngine;


//Bad Code
//初版匆匆忙忙寫的，後來再稍微修改，但也只是稍微，裡面的程式亂七八糟

//程式Idea : 處理震動 + 產生石頭
public class 鏡頭晃動 : StateMachineBehaviour {

    /// <summary>
    /// 延遲時間
    /// </summary>
    public float 開始延遲;

    /// <summary>
    /// 持續時間
    /// </summary>
    public float 晃動時間;

    public bool 產生石頭sw;
    public bool 產生轉轉收尾;

    //XYZ的晃動與否
    public bool X軸_晃動 = true;
    public bool Y軸_晃動 = true;
    public bool Z軸_晃動 = true;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        震動.開始延遲 = this.開始延遲;
        震動.晃動時間 = this.晃動時間;
        震動.自訂幅度 = true;
        震動.自訂幅度range = new Vector3(0.25f, 0.25f, 0.25f);

        產生石頭 四段石頭產生點 = null;

        if (animator.gameObject.transform.FindChild("4combo石頭產生點"))
        {
            四段石頭產生點 = animator.gameObject.transform.FindChild("4combo石頭產生點").GetComponent<產生石頭>();
        }

        if (產生轉轉收尾 && 四段石頭產生點)
        {
            // The effect sits 1.18 units below the spawn point, with no rotation.
            animator.transform.root.GetComponent<遊戲初始化>().PlayComboEff(4, 四段石頭產生點.transform.position - new Vector3(0, 1.18f, 0), Quaternion.identity);
        }

        //另外的話還會產生石頭
        if (產生石頭sw && 四段石頭產生點)
        {
            四段石頭產生點.產生石頭sw = true;
        }

        //XYZ軸向是否有開啟Animator Control 開關
        if (this.X軸_晃動)
        {
            // Axis flags are only ever set true here; an axis left false in this state keeps
            // whatever value 震動 already held.
            震動.X軸_晃動 = true;
        }

        if (this.Y軸_晃動)
        {
            震動.Y軸_晃動 = true;
        }

        if (this.Z軸_晃動)
        {
            震動.Z軸_晃動 = true;
        }

        震動.晃動開關_static = true;
    }
}
