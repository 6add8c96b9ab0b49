/*
 * Holds one inspector-editable flag, 牆壁顯示, and has no behaviour of its own.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetRenderEnbAA : MonoBehaviour
{
    public bool 牆壁顯示 = true;

}
