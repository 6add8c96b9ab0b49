using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The skill HUD: the auto-follow indicator, the weapon skill slots and the action slots with
/// their names and input hints.
/// </summary>
public class UISkillSetup : MonoBehaviour {

    public Animator AutoFwCamAbout;

    public Image[] 技能Slot = new Image[3];

    public Image[] 行動Slot = new Image[1];
    public Text[] 行動名稱 = new Text[1];
    public Text[] 行動按鍵 = new Text[1];

    public Color 已使用Color = Color.white;
    public Color 未使用Color = Color.gray;

    /// <summary>
    /// Marks skill slot id as used or unused; ids outside the slots do nothing.
    /// </summary>
    public void SetUISkillAct(int id, bool isUsed) {
        if (id < 0 || id >= 技能Slot.Length)
            return;
        技能Slot[id].color = isUsed ? 已使用Color : 未使用Color;
    }

    /// <summary>
    /// Sets action slot id's name, used state and input hint; ids outside the slots do nothing.
    /// </summary>
    public void SetAct(int id, string actName, bool isUsed, string inputName) {
        if (id < 0 || id >= 行動Slot.Length)
            return;
        行動名稱[id].text = actName;
        行動按鍵[id].text = inputName;
        行動Slot[id].color = isUsed ? 已使用Color : 未使用Color;
    }
}
