/*
 * Drives two message panels' animators by ID and writes the death panel's Counter text.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIMessage : MonoBehaviour {

    [SerializeField]
    public UIMessage uiMessage;

    [SerializeField]
    Animator 任務Message底;

    [SerializeField]
    Animator 死亡Message底;



    public void SetMessage(int ID , bool SetValue) {
        // ID 0 sets the task panel's New Bool, and ID 1 sets the death panel's 死亡; any other ID is
        // ignored.
        switch (ID) {

            case 0:
                任務Message底.SetBool("New Bool", SetValue);
                break;

            case 1:
                死亡Message底.SetBool("死亡", SetValue);
                break;
        }

    }

    public void SetText(string DieNowTime) {
       死亡Message底.transform.FindChild("Counter").GetComponent<Text>().text = DieNowTime;
    }

}
