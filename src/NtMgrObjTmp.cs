using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the menu scene's references on the main camera; NetWorkManager_Custom copies them after
/// each load of the menu.
/// </summary>
public class NtMgrObjTmp : MonoBehaviour {

    public GameObject 黑頻;
    public GameObject UI1;
    public GameObject UI2;
    public GameObject UI3;
    public GameObject UI4;
    public Button[] bt = new Button[10];
}
