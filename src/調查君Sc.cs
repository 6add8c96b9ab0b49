using UnityEngine;
using System.Collections;

/// <summary>
/// Investigation point. The local player standing in its trigger opens the panel with a left click
/// or Joy X; once the bar is full the same input presses START (runs 開始解謎) and Cancel presses
/// EXIT. Solving the puzzle (Access) opens the point's barriers and closes the panel. Every change
/// is relayed through the investigating player's Player_Sync_障壁.
/// </summary>
public class 調查君Sc : MonoBehaviour {

    // True while a 解謎面板 Canvas is shown; blocks the pause menu.
    public static bool 調查君ing;

    public int 調查君ID;
    public bool Access;
    public Camera CameraTmp;
    public GameObject START;
    public GameObject EXIT;
    public bool istargetChangeloop;

    CharMove user;
    主角_Animator 主角;
    bool 調查中;

    void OnTriggerEnter(Collider co)
    {
        if (co.tag == "PlayerTarget" && co.transform.GetChild(0).GetChild(0).tag == "PlayerAnimator")
        {
            user = co.GetComponent<CharMove>();
        }
    }

    void OnTriggerExit(Collider co)
    {
        if (co.tag == "PlayerTarget" && co.transform.GetChild(0).GetChild(0).tag == "PlayerAnimator")
        {
            user = null;
        }
    }

    void Update()
    {
        bool 按下 = Input.GetMouseButtonDown(0) || Input.GetButtonDown("Joy X");

        if (!調查中)
        {
            if (user && !Access && 按下)
            {
                Open();
            }
            return;
        }

        if (Access)
        {
            // Solved: open this point's barriers, then hide the panel after its delay.
            調查中 = false;
            Player_Sync_障壁 ps = CameraTmp.transform.root.GetComponent<Player_Sync_障壁>();
            ps.Access解謎面板(調查君ID);
            ps.Play調查君(調查君ID, "Access", false);
            主角.調查調查君 = false;
            return;
        }

        Animator startAnim = START.GetComponent<Animator>();
        開始解謎 解謎 = GetComponentInChildren<開始解謎>();

        // START is live once 調查君運作中 has switched its Animator on; 開始解謎 sets Enable back on
        // when its countdown runs out.
        if (按下 && startAnim.enabled && startAnim.GetBool("Enable") && !解謎.enabled)
        {
            startAnim.SetBool("Enable", false);
            解謎.enabled = true;
        }
        else if (Input.GetButtonDown("Cancel") && EXIT.GetComponent<Animator>().enabled)
        {
            解謎.enabled = false;
            Player_Sync_障壁 ps = CameraTmp.transform.root.GetComponent<Player_Sync_障壁>();
            ps.Play調查君(調查君ID, "執行ing", false);
            ps.Play調查君(調查君ID, "執行", false);
            主角.調查調查君 = false;
            調查中 = false;
        }
    }

    void Open()
    {
        調查中 = true;
        CameraTmp = user.主角Cam;
        主角 = user.主角_Anim.GetComponent<主角_Animator>();
        主角.調查調查君 = true;

        Player_Sync_障壁 ps = CameraTmp.transform.root.GetComponent<Player_Sync_障壁>();
        ps.Play調查君(調查君ID, "執行", true);
        ps.Play調查君(調查君ID, "執行ing", true);
    }

    /// <summary>
    /// After late seconds, shows or hides the child 解謎面板's Canvas.
    /// </summary>
    public void lateSetCanvas(float late, bool on)
    {
        StartCoroutine(setCanvas(late, on));
    }

    IEnumerator setCanvas(float late, bool on)
    {
        yield return new WaitForSeconds(late);
        transform.FindChild("解謎面板").GetComponent<Canvas>().enabled = on;
        調查君ing = on;
    }
}
