using UnityEngine;

/// <summary>
/// Holds the switch that makes 判斷ComboFinish leave comboFinish技能ing as it is.
/// </summary>
public class 爆炸Set : StateMachineBehaviour {

    public static bool 爆炸無視開關;
}
