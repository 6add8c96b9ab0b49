/*
 * Enables the assigned collider Time seconds after start and disables it Time+2 seconds later;
 * while a player stays inside, that player's HP image fill drops 0.001 per stay callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LateEnabledTrigger : MonoBehaviour
{
    public Collider co;
    public float Time=1;
    // Use this for initialization
    IEnumerator Start()
    {
        yield return new WaitForSeconds(Time);
        co.enabled = true;
        yield return new WaitForSeconds(Time + 2);
        co.enabled = false;
    }

    void OnTriggerStay(Collider co)
    {
        if (co.tag == "PlayerTarget" && co.transform.GetChild(0).transform.GetChild(0).tag == "PlayerAnimator")
        {
            co.transform.FindChild("Cav主角UI相關/HP About/HP").GetComponent<UnityEngine.UI.Image>().fillAmount -= 0.001f;
        }
    }

}
