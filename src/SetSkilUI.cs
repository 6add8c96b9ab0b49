/*
 * Updates the player's skill UI from an animator state, on entry or exit as 設定時機 selects. Enter
 * and Exit push either one skill's used flag or one action's id, name, used flag and input label,
 * depending on 設定的對象. ResetAll runs on both entry and exit; it clears skills 0 to 2 and restores
 * action 0 to its default label. The UISkillSetup comes from the animator's 主角_Animator on first
 * use and is cached.
 */
using UnityEngine;


public class SetSkilUI : StateMachineBehaviour {

	private UISkillSetup UISkillSet; 

    /// 欲設定時機- 到達狀態 / 離開狀態
    public 判定時機 設定時機;
    /// 設定對象 - 欲設定技能 / 欲設定行動
    public 設定對象 設定的對象;

    /// 該技能ID
    public int skillId;
    /// 之前是否有使用過
    public bool isUsed;

    /// 攻擊行動序號
    public int ActId;
    /// 攻擊行動是否有使用過
    public bool ActisUsed;

    /// 輸入按鈕
    public string inputName = "RB 鍵";
    //行動名稱
    public string ActName = "變形防禦";

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

        // Any other 設定時機 value does nothing on entry; Exit is handled in OnStateExit.
        if (設定時機 == 判定時機.Enter) {

            if (UISkillSet == null) {
                UISkillSet = animator.GetComponent<主角_Animator>().UI_SkillSetup;
            }

            // A 設定的對象 value matching neither case makes no call.
            switch (設定的對象) {
               
                case 設定對象.武器技能:
                    UISkillSet.SetUISkillAct(skillId, isUsed);
                    break;

                case 設定對象.武器行動:
                    UISkillSet.SetAct(ActId, ActName, ActisUsed, inputName);
                    break;
            }
        }

		//清除ALL

		else if(設定時機 == 判定時機.ResetAll){
			
			if (UISkillSet == null) {
				UISkillSet = animator.GetComponent<主角_Animator>().UI_SkillSetup;
			}


			for (int i = 0 ; i < 3 ; i++){
				UISkillSet.SetUISkillAct(i, false);
			}
			// These are the same defaults as the ActName and inputName field initialisers.
			UISkillSet.SetAct(0, "變形防禦", false, "RB 鍵");
		}
    }
	
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{	

		if (設定時機 == 判定時機.Exit) {
			
			if (UISkillSet == null)
			{
				UISkillSet = animator.GetComponent<主角_Animator>().UI_SkillSetup;
			}

			switch(設定的對象){

			case 設定對象.武器技能:
				UISkillSet.SetUISkillAct(skillId, isUsed);
				break;

			case 設定對象.武器行動:
				UISkillSet.SetAct(ActId, ActName, ActisUsed, inputName);
				break;
			}
		}

		else if(設定時機 == 判定時機.ResetAll){

			if(UISkillSet == null)
			{
				UISkillSet = animator.GetComponent<主角_Animator>().UI_SkillSetup;
			}

			for(int i = 0 ; i < 3 ; i++)
			{
				UISkillSet.SetUISkillAct(i, false);
			}
			UISkillSet.SetAct(0, "變形防禦", false, "RB 鍵");
		}
	}
}
