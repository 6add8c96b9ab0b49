/*
 * Respawns the player after a fall: on contact it fades the screen and stops the camera follow,
 * then after two seconds moves the player to SavePos and fades back in.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class 辦定掉下Trigger : MonoBehaviour
{

    /// <summary>
    /// Set by ReLifeTriggerSavePoint triggers below this object; it stays at the origin until one
    /// is touched.
    /// </summary>
    public Vector3 SavePos = Vector3.zero;
    public Animator 黑頻;

    void OnTriggerEnter(Collider co)
    {
        if (co.tag == "PlayerTarget")
        {
            黑頻.enabled = true;
            黑頻.GetComponent<Image>().enabled = true;
            黑頻.SetBool("黑頻sw", false);
            co.transform.parent.transform.FindChild("攝影機追蹤_target").GetComponent<FollowTransform>().enabled = false;
            StartCoroutine(resetPlayerPos(co.transform));

        }
    }

    IEnumerator resetPlayerPos(Transform tr)
    {
        yield return new WaitForSeconds(2f);
        tr.position = SavePos;
        tr.parent.transform.FindChild("攝影機追蹤_target").GetComponent<FollowTransform>().enabled = true;
        // A very high 跟隨緊密度 lets the camera catch up to the moved player quickly, before it drops
        // back to 3 a second later.
        tr.parent.transform.FindChild("攝影機追蹤_target").GetComponent<FollowTransform>().跟隨緊密度=1000;
        yield return new WaitForSeconds(1.0f);
        tr.parent.transform.FindChild("攝影機追蹤_target").GetComponent<FollowTransform>().跟隨緊密度 = 3;
        黑頻.SetBool("黑頻sw", true);
        黑頻.enabled = true;
        黑頻.GetComponent<Image>().enabled = true;
        yield return new WaitForSeconds(0.6666667f);
        // Hidden again once the fade-in has had about two thirds of a second.
        黑頻.enabled = false;
        黑頻.GetComponent<Image>().enabled = false;
    }
}
