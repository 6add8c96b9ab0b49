/*
 * Drives the puzzle panel while its animator state is active, reading the 執行 and 執行ing bools each
 * frame. On entry it caches panel parts by path and sets Enable on START and EXIT. While both
 * bools are set, the question images fade in, then the progress mask fills, and a full mask
 * unlocks START and EXIT. Once either bool drops, the parts fade out in two stages, the mask
 * drains, and the buttons are locked and reset.
 */
using UnityEngine;
using UnityEngine.UI;
using XInputDotNetPure;

public class 調查君運作中 : StateMachineBehaviour {

    GameObject 解謎面板;
    Image 進度條遮罩, 題目;
    Animator 電流anim;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
        // Lookups run only while a field is still null, so later entries reuse the cached parts.
        if (解謎面板 == null)
        {
            解謎面板 = animator.transform.FindChild("解謎面板").gameObject;
        }
        if (進度條遮罩 == null)
        {
            進度條遮罩 = animator.transform.FindChild("解謎面板/Root遮罩/進度條/遮罩").GetComponent<Image>();
        }
        if (題目 == null)
        {
            題目 = animator.transform.FindChild("解謎面板/電流/題").GetComponent<Image>();
        }

        animator.GetComponent<調查君Sc>().START.GetComponent<Animator>().SetBool("Enable", true);
        animator.GetComponent<調查君Sc>().EXIT.GetComponent<Animator>().SetBool("Enable", true);

        if (電流anim == null)
        {
            電流anim = animator.transform.FindChild("解謎面板/電流").GetComponent<Animator>();
        }

    }
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {        

        // Nothing fades or fills while the panel or its Canvas is hidden.
        if (!解謎面板.activeInHierarchy || !解謎面板.GetComponent<Canvas>().enabled)
        {
            return;
        }

        if (animator.GetBool("執行"))
        {
            Fadeimg題目電流(animator, 1);
        }
        if (animator.GetBool("執行") && animator.GetBool("執行ing"))
        {
            電流anim.SetBool("展開", animator.GetBool("執行ing"));
            animator.GetComponent<調查君Sc>().istargetChangeloop = true;
            // Filling waits until 題目 is almost fully drawn, with fill above 0.95.
            if (題目.fillAmount > 0.95f)
            {
                // Gains 0.2 a second whatever the frame rate, about 5 s to fill.
                進度條遮罩.fillAmount += Time.deltaTime * 0.2f;
                Fadeimg(animator, 1);
            }

            // Testing START's animator makes this unlock run once, since afterwards that animator
            // is enabled.
            if (進度條遮罩.fillAmount > 0.99f && !animator.GetComponent<調查君Sc>().START.GetComponent<Animator>().enabled)
            {
                animator.GetComponent<調查君Sc>().START.GetComponent<BoxCollider>().enabled = true;
                animator.GetComponent<調查君Sc>().START.GetComponent<Animator>().enabled = true;

                animator.GetComponent<調查君Sc>().EXIT.GetComponent<BoxCollider>().enabled = true;
                animator.GetComponent<調查君Sc>().EXIT.GetComponent<Animator>().enabled = true;
            }
        }
        else
        {
            Fadeimg(animator, 0);

            // Second fade stage: the 題目電流 images wait until the mask's alpha is under 0.1.
            if (進度條遮罩.color.a < 0.1f)
            {
                Fadeimg題目電流(animator, 0);
                電流anim.SetBool("展開", animator.GetBool("執行ing"));
            }
            
            // Eases toward zero. At 60 fps the factor is about 0.17, so a full mask goes 1, 0.83,
            // 0.69 and drops under 0.01 after about 26 frames.
            進度條遮罩.fillAmount = Mathf.Lerp(進度條遮罩.fillAmount, 0, Time.deltaTime * 10);

            // An enabled START animator means the buttons are still unlocked, so this reset runs
            // once per lock.
            if (animator.GetComponent<調查君Sc>().START.GetComponent<Animator>().enabled)
            {
                animator.GetComponent<調查君Sc>().START.GetComponent<BoxCollider>().enabled = false;
                animator.GetComponent<調查君Sc>().START.GetComponent<Animator>().enabled = false;

                animator.GetComponent<調查君Sc>().EXIT.GetComponent<BoxCollider>().enabled = false;
                animator.GetComponent<調查君Sc>().EXIT.GetComponent<Animator>().enabled = false;

                animator.GetComponent<調查君Sc>().START.GetComponent<Animator>().SetBool("Enable", false);
                animator.GetComponent<調查君Sc>().EXIT.GetComponent<Animator>().SetBool("Enable", false);

                animator.GetComponent<調查君Sc>().START.GetComponent<Animator>().SetBool("Hover", false);
                animator.GetComponent<調查君Sc>().EXIT.GetComponent<Animator>().SetBool("Hover", false);

                animator.GetComponent<調查君Sc>().START.GetComponent<Animator>().SetBool("Press", false);
                animator.GetComponent<調查君Sc>().EXIT.GetComponent<Animator>().SetBool("Press", false);
            }
        }
    }

    /// <summary>
    /// Touches only images tagged 題目電流, skipping nearMes, LockMes and any image already within 0.02
    /// of the target. The image named 題 aims at about 0.78 of the alpha.
    /// </summary>
    void Fadeimg題目電流(Animator animator, float alpha)
    {
        foreach (Image UI in animator.GetComponentsInChildren<Image>())
        {
            if (Mathf.Abs(UI.color.a - alpha) > 0.02f && UI.gameObject.name != "nearMes" && UI.gameObject.name != "LockMes" && UI.gameObject.tag == "題目電流")
            {
                if (UI.gameObject.name == "題")
                {
                    UI.color = Color.Lerp(UI.color, new Color(UI.color.r, UI.color.g, UI.color.b, alpha * 0.78431372549019607843137254901961f), Time.deltaTime * 10);
                }
                else
                {
                    UI.color = Color.Lerp(UI.color, new Color(UI.color.r, UI.color.g, UI.color.b, alpha), Time.deltaTime * 10);
                }

            }
        }
    }
    /// <summary>
    /// Handles the other set: images not tagged 題目電流, except nearMes, LockMes and Tx, move toward
    /// about 0.78 of the alpha. Every child Text moves toward the full alpha at a tenth of the
    /// image rate.
    /// </summary>
    void Fadeimg(Animator animator, float alpha)
    {
        foreach (Image UI in animator.GetComponentsInChildren<Image>())
        {
            if (Mathf.Abs(UI.color.a - alpha) > 0.02f && UI.gameObject.name != "nearMes" && UI.gameObject.name != "LockMes" && UI.gameObject.name != "Tx" && UI.gameObject.tag != "題目電流")
            {
                UI.color = Color.Lerp(UI.color, new Color(UI.color.r, UI.color.g, UI.color.b, alpha * 0.78431372549019607843137254901961f), Time.deltaTime * 10);
            }
        }
        foreach (Text UI in animator.GetComponentsInChildren<Text>())
        {
            if (Mathf.Abs(UI.color.a - alpha) > 0.02f)
            {
                UI.color = Color.Lerp(UI.color, new Color(UI.color.r, UI.color.g, UI.color.b, alpha), Time.deltaTime);
            }
        }
    }
}
