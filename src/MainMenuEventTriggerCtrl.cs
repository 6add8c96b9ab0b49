/*
 * Drives a two-image menu button. Pointer events set a hover flag. A click plays a sound and
 * latches this button while clearing the latch on every control with the same GroupID under the
 * same root. FixedUpdate fades the base Image out and the child highlight Image in while the
 * button is hovered or latched. Awake takes the images from this object and its first child, and
 * OnEnable resets flags and colors so a reshown button starts unhovered and unlatched.
 */
using UnityEngine;

using UnityEngine.UI;

public class MainMenuEventTriggerCtrl : MonoBehaviour
{
    public int GroupID;

    public Image NormalPic;
    public Image HighlightedPic;
    public bool DontLach;
    public bool DontAnim;
    public bool DontSound;

    bool Hig = false;
    /// <summary>
    /// Latch state, which other scripts also use: MainMenuStart reads it to show submenus and 設定選單
    /// sets it to preselect a button.
    /// </summary>
    public bool lach = false;

    Color colorNormalTmp = Color.white;
    Color colorHighlightedTmp = Color.white;
    public float NfadeSpeed = 1;
    public float HfadeSpeed = 1;


    /// <summary>
    /// Clears the latch on every same-GroupID control under the root, including this one, then sets
    /// ours. At most one button per group stays latched, like a radio button.
    /// </summary>
    public void desetAlllachAndEnbMe()
    {
        foreach (MainMenuEventTriggerCtrl tmp in transform.root.GetComponentsInChildren<MainMenuEventTriggerCtrl>())
        {
            if (tmp.GroupID == this.GroupID)
            {
                tmp.lach = false;
            }
        }
        this.lach = true;
    }


    void Awake()
    {
        colorHighlightedTmp.a = 0;
        NormalPic = gameObject.GetComponent<Image>();
        HighlightedPic = transform.GetChild(0).GetComponent<Image>();
        
    }

    void OnEnable()
    {
        Hig = false;
        this.lach = false;
        NormalPic.color = Color.white;
        HighlightedPic.color = new Color(1, 1, 1, 0);
        colorNormalTmp.a = 1;
        colorHighlightedTmp.a = 0;
    }



    public void OnPointerEnter(UnityEngine.EventSystems.BaseEventData eventData)
    {
        // EventTrigger calls still arrive while the component is disabled, so the enabled flag is
        // checked here; MainMenuStart disables it on the connection sub-buttons.
        if (transform.GetComponent<MainMenuEventTriggerCtrl>().enabled)
        {
            // An already latched button plays no hover or click sound.
            if (this.lach == false && DontSound == false)
            {
                MainMenuStart.PlaySd(transform.root.GetComponent<MainMenuStart>().UISd[0]);
            }

            Hig = true;
        }
    }

    public void OnPointerClick(UnityEngine.EventSystems.BaseEventData eventData)
    {
        if (transform.GetComponent<MainMenuEventTriggerCtrl>().enabled)
        {
            if (this.lach == false && DontSound == false)
            {
                MainMenuStart.PlaySd(transform.root.GetComponent<MainMenuStart>().UISd[3]);
            }
            
            if (DontLach == false)
            {
                desetAlllachAndEnbMe();
            }
        }
    }

    public void OnPointerExit(UnityEngine.EventSystems.BaseEventData eventData)
    {
        if (transform.GetComponent<MainMenuEventTriggerCtrl>().enabled)
        {
            Hig = false;
        }
    }


    void FixedUpdate()
    {
      
        // Unless DontAnim is set, the Animator's "lach" bool mirrors the latch every fixed step.
        if(DontAnim == false)transform.GetComponent<Animator>().SetBool("lach", this.lach);
        
        if (Hig == true || lach == true)
        {
            colorNormalTmp.a = 0;
            colorHighlightedTmp.a = 1;
        }
        else
        {
            colorNormalTmp.a = 1;
            colorHighlightedTmp.a = 0;
            
        }
        // Lerp by fixedDeltaTime × speed eases exponentially: with a 0.02 s step and speed 1, each
        // step closes 2% of the remaining color gap.
        NormalPic.color = Color.Lerp(NormalPic.color, colorNormalTmp, Time.fixedDeltaTime * NfadeSpeed);
        HighlightedPic.color = Color.Lerp(HighlightedPic.color, colorHighlightedTmp, Time.fixedDeltaTime * HfadeSpeed);
      
    }
}
