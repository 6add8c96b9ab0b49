/*
 * On enable, also in the editor, each child gets a random z scale between 0.4 and MaxLeng and a
 * random z rotation.
 */
using UnityEngine;

[ExecuteInEditMode]
public class 藤蔓隨機長度 : MonoBehaviour
{
    public float MaxLeng = 1.2f;
    void OnEnable()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).localScale = new Vector3(1, 1, Random.Range(0.4f, MaxLeng));
            transform.GetChild(i).localEulerAngles = new Vector3(270, 0, Random.Range(0.0f, 359.99f));
        }
    }
}
