using UnityEngine;

/// <summary>
/// Shows the cursor while enabled (character select and the pause menu).
/// </summary>
public class CursorCtrl : MonoBehaviour {

    void Update() {
        Cursor.visible = true;
    }
}
