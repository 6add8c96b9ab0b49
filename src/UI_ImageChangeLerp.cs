using UnityEngine;

/// <summary>
/// Marks the monster's HP bar child; only switched on and off with the monster.
/// </summary>
public class UI_ImageChangeLerp : MonoBehaviour {
}
