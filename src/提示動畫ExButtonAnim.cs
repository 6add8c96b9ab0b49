/*
 * Collects the child Animators in Awake, then in Start each one's parent RectTransform with its
 * starting z angle. CallRandomAndPlayAnims gives every parent a random scale and a random tilt
 * around that stored angle and fires each Animator's CK trigger.
 */
using UnityEngine;
using System.Collections.Generic;
public class 提示動畫ExButtonAnim : MonoBehaviour
{
    Animator[] anims;
    List<RectTransform> rects = new List<RectTransform>();
    List<float> vs = new List<float>();



    void Awake()
    {
        anims = GetComponentsInChildren<Animator>();
    }
    void Start()
    {
        foreach (Animator tmp in anims)
        {
            rects.Add(tmp.transform.parent.GetComponent<RectTransform>());
            vs.Add(tmp.transform.parent.GetComponent<RectTransform>().localEulerAngles.z);
        }
    }
    void Update()
    {

    }

    public void CallRandomAndPlayAnims()
    {
        // rects and vs were filled in anims order, so index r pairs each Animator with its parent
        // and angle.
        int r = 0;
        foreach (Animator tmp in anims)
        {

            rects[r].localScale = Vector3.one * Random.Range(0.6f, 1);
            rects[r].localEulerAngles = new Vector3(0, 0, vs[r] + Random.Range(5, -5));
            tmp.SetTrigger("CK");
            r++;
        }
    }
}
