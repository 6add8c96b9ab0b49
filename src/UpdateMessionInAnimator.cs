/*
 * Counts a mission kill when its state is entered. The tag of the GameObject holding the nearest
 * 怪物HP picks a row of 任務顯示And按鈕.sc.nowMissionName, and that row's name is passed to 增加任務數量.
 * Nothing happens while 劇情Manager.sc.storytargetMessionID is 0.
 */
using UnityEngine;

public class UpdateMessionInAnimator : StateMachineBehaviour
{
	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        // The tag is read from the 怪物HP's own GameObject, which may be an ancestor of the
        // animator.
        GameObject mob = animator.GetComponentInParent<怪物HP>().gameObject;
        UpdateMessionCount(mob, mob.tag);
	}
    void UpdateMessionCount(GameObject gb, string target)
    {
        if (劇情Manager.sc.storytargetMessionID == 0)
        {
            return;
        }

        // Missions 1 to 3 index the panel's rows in hierarchy order; for any other ID the table
        // stays empty and indexing it below throws.
        int[] messionSeqID = new int[0];
        switch (劇情Manager.sc.storytargetMessionID)
        {
            case 1:
            case 2:
            case 3: 
                 messionSeqID = new int[] { 0, 1, 2,3,4,5 };//依照階層順序index
                break;
        }

        string messionTitleName = string.Empty;
        // Example: mission 2 with tag 怪物_圓毒葵 gives messionSeqID[1] = 1, so nowMissionName[1] is
        // counted. A tag that matches no case counts nothing.
        switch (target)
        {
            case "怪物_翻刃魚":
                messionTitleName = 任務顯示And按鈕.sc.nowMissionName[messionSeqID[0]];
                任務顯示And按鈕.sc.增加任務數量(messionTitleName);
                break;
            case "怪物_圓毒葵":
                messionTitleName = 任務顯示And按鈕.sc.nowMissionName[messionSeqID[1]];
                任務顯示And按鈕.sc.增加任務數量(messionTitleName);
                break;
            case "怪物_惡鯊":
                // This case needs 惡鯊登場設定 on the same GameObject. All three listed kinds count
                // toward row messionSeqID[2], and any other kind counts nothing.
                惡鯊種類 type = gb.GetComponent<惡鯊登場設定>().惡鯊種類select;
                switch (type)
                {
                    case 惡鯊種類.惡鯊_近戰:
                        messionTitleName = 任務顯示And按鈕.sc.nowMissionName[messionSeqID[2]];
                        任務顯示And按鈕.sc.增加任務數量(messionTitleName);
                        break;
                    case 惡鯊種類.惡鯊_遠戰:
                        messionTitleName = 任務顯示And按鈕.sc.nowMissionName[messionSeqID[2]];
                        任務顯示And按鈕.sc.增加任務數量(messionTitleName);
                        break;
                    case 惡鯊種類.惡鯊_補師:
                        messionTitleName = 任務顯示And按鈕.sc.nowMissionName[messionSeqID[2]];
                        任務顯示And按鈕.sc.增加任務數量(messionTitleName);
                        break;
                }
                break;
            case "怪物_冰鯨獸":
                // This case uses row messionSeqID[5], so nowMissionName needs at least six
                // entries.
                messionTitleName = 任務顯示And按鈕.sc.nowMissionName[messionSeqID[5]];
                任務顯示And按鈕.sc.增加任務數量(messionTitleName);
                break;
        }
    }
}
