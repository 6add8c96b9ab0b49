/*
 * Runs a timed four-stage, two-input puzzle, with the stage read from 圈圈階段 on GameCtrlAnimator. A
 * stage is passed by pressing its key1 and key2 entries within 判定容許時間 of each other, or by pushing
 * both sticks to the matching directions within 判定容許時間2. A pass asks Player_Sync_障壁 to set the
 * next stage and flashes the cursors green. A miss flashes them red, shakes them and plays a
 * sound. A self-restarting one-second countdown in Timer resets the stage to 0 and disables the
 * component when it runs out.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using XInputDotNetPure;

public class 開始解謎 : MonoBehaviour
{
    public Text Timer;
    public Animator GameCtrlAnimator;

    public KeyCode[] key1 = new KeyCode[4];
    public KeyCode[] key2 = new KeyCode[4];
    public string[] Joy1 = new string[4], Joy2 = new string[4];

    string JoyFwd1 = string.Empty, JoyFwd2 = string.Empty;//初值

    bool TwoKeyCheck;
    KeyCode keycodeTmp;
    bool JoyLockerLeft,JoyLockerRight;

    public float 判定容許時間 = 0.5f;
    float 判定容許時間2 = 0.2f;
    bool checkCK,checkJoyCK;

    public Transform User;

    bool Acc;
    public Image[] 游標 = new Image[2];
    
    Vector3[] SetNowPos = new Vector3[2];

    bool LockSW,fading;

    bool 錯誤;
    IEnumerator timerTmp;
    Color FadeColor = Color.white;
    Color colorTmp = Color.white;
    public AudioClip 錯誤sd;    

    void Awake()
    {
        // Derives stick directions from the keys: key1 E/S/D/F and key2 Keypad8/4/5/6 give Up,
        // Left, Down and Right. Any other key leaves that Joy entry unchanged.
        for (int i = 0; i < key1.Length; i++)
        {
            switch (key1[i])
            {
                case KeyCode.E:
                    Joy1[i] = "Up";
                    break;
                case KeyCode.S:
                    Joy1[i] = "Left";
                    break;
                case KeyCode.D:
                    Joy1[i] = "Down";
                    break;
                case KeyCode.F:
                    Joy1[i] = "Right";
                    break;
            }
        }
        for (int i = 0; i < key2.Length; i++)
        {
            switch (key2[i])
            {
                case KeyCode.Keypad8:
                    Joy2[i] = "Up";
                    break;
                case KeyCode.Keypad4:
                    Joy2[i] = "Left";
                    break;
                case KeyCode.Keypad5:
                    Joy2[i] = "Down";
                    break;
                case KeyCode.Keypad6:
                    Joy2[i] = "Right";
                    break;
            }
        }
    }
    public void OnEnable()
    {
        // Each enable starts a new countdown from whatever Timer shows.
        User = GetComponentInParent<調查君Sc>().CameraTmp.transform;
        StartCoroutine(timerTmp = StartTimer());
    }
    void OnDisable()
    {
        Timer.text = "20";
        // Stops the running link of the timer chain, so enabling again starts a single new one.
        StopCoroutine(timerTmp);
        for (int i = 0; i < 2; i++)
        {
            游標[i].color = colorTmp;
        }
    }
    void Update()
    {
        if (!JoyLockerLeft)
        {
            // A push past 0.6 records one direction and latches the stick, so a held stick counts
            // once. Vertical wins over horizontal, and negative vertical reads as Up.
            if (Input.GetAxis("Left Joy Ver") < -0.6f)
            {
                JoyFwd1 = "Up";
                JoyLockerLeft = true;
            }
            else if (Input.GetAxis("Left Joy Ver") > 0.6f)
            {
                JoyFwd1 = "Down";
                JoyLockerLeft = true;
            }
            else if (Input.GetAxis("Left Joy Hor") < -0.6f)
            {
                JoyFwd1 = "Left";
                JoyLockerLeft = true;
            }
            else if (Input.GetAxis("Left Joy Hor") > 0.6f)
            {
                JoyFwd1 = "Right";
                JoyLockerLeft = true;
            }
        }
        if (!JoyLockerRight)
        {
            if (Input.GetAxis("Right Joy Ver") < -0.6f)
            {
                JoyFwd2 = "Up";
                JoyLockerRight = true;
            }
            else if (Input.GetAxis("Right Joy Ver") > 0.6f)
            {
                JoyFwd2 = "Down";
                JoyLockerRight = true;
            }
            else if (Input.GetAxis("Right Joy Hor") < -0.6f)
            {
                JoyFwd2 = "Left";
                JoyLockerRight = true;
            }
            else if (Input.GetAxis("Right Joy Hor") > 0.6f) 
            {
                JoyFwd2 = "Right";
                JoyLockerRight = true;
            }
        }

        int Number = GameCtrlAnimator.GetInteger("圈圈階段");
        // Stages 4 and up take no input, which also keeps Number inside the four-entry arrays.
        if (Number < 4)
        {
            // The first stick direction opens a 0.2 s window, and the match is tested from the
            // next frame. Directions survive until the window ends, because they are cleared below
            // only while no window is open. Both sticks must match this stage's Joy1 and Joy2
            // entries before the window closes, or it ends in a red miss.
            if (!checkJoyCK && (JoyFwd1 != string.Empty || JoyFwd2 != string.Empty))
            {
                StartCoroutine(KetCheckTwocheckJoyCK());
            }
            else
            {
                if (JoyFwd1 == Joy1[Number] && JoyFwd2 == Joy2[Number])
                {
                    Acc = true;
                    
                    User.root.GetComponent<Player_Sync_障壁>().Play解謎面板(GetComponentInParent<調查君Sc>().調查君ID,"圈圈階段", GameCtrlAnimator.GetInteger("圈圈階段") + 1, false);
                    StartCoroutine(Lock(0.5f));
                    StartCoroutine(CKFadeColor(Color.green, 0.5f));
                }
            }

            // Either stage key opens a 0.5 s window and stores the other key in keycodeTmp. The
            // partner is looked for from the next frame, so the two keys must go down in different
            // frames. Any other key inside the window is a miss with a 1 s lock.
            if ((Input.GetKeyDown(key1[Number]) || Input.GetKeyDown(key2[Number])) && !checkCK && !LockSW)
            {
                if (Input.GetKeyDown(key1[Number]))
                {
                    keycodeTmp = key2[Number];
                }
                else if (Input.GetKeyDown(key2[Number]))
                {
                    keycodeTmp = key1[Number];
                }
                StartCoroutine(KetCheckTwoKeyCheck());

            }
            else if (checkCK && !LockSW)
            {
                if (Input.GetKeyDown(keycodeTmp))
                {
                    User.root.GetComponent<Player_Sync_障壁>().Play解謎面板(GetComponentInParent<調查君Sc>().調查君ID,"圈圈階段", GameCtrlAnimator.GetInteger("圈圈階段") + 1, false);
                    StartCoroutine(Lock(0.5f));
                    StartCoroutine(CKFadeColor(Color.green, 0.5f));
                }
                else if (Input.anyKeyDown)
                {
                    StartCoroutine(Lock(1f));
                    StartCoroutine(CKFadeColor(Color.red, 0.5f));
                }
               
            }
            
                // Cursors ease toward FadeColor. During a miss they jump each frame to the saved
                // spot plus a random offset of 0 to 19 per axis, because the int Range excludes
                // 20.
                for (int i = 0; i < 2; i++)
                {
                    游標[i].color = Color.Lerp(游標[i].color, FadeColor, Time.deltaTime * 2);

                    if (錯誤)
                    {
                        Vector3 v = new Vector3(UnityEngine.Random.Range(0, 20), UnityEngine.Random.Range(0, 20), UnityEngine.Random.Range(0, 20));
                        游標[i].GetComponent<RectTransform>().localPosition = SetNowPos[i] + v;
                    }
                }
        }

        if (!checkJoyCK)
        {
            JoyFwd1 = string.Empty;
            JoyFwd2 = string.Empty;
        }

        // Releases the latch only once both axes are back within 0.3.
        if (JoyLockerLeft)
        {
            if (Mathf.Abs(Input.GetAxis("Left Joy Hor")) > 0.3f || Mathf.Abs(Input.GetAxis("Left Joy Ver")) > 0.3f)
            {
                JoyLockerLeft = true;
            }
            else
            {
                JoyLockerLeft = false;
            }
        }
        if (JoyLockerRight)
        {
            if (Mathf.Abs(Input.GetAxis("Right Joy Hor")) > 0.3f || Mathf.Abs(Input.GetAxis("Right Joy Ver")) > 0.3f)
            {
                JoyLockerRight = true;
            }
            else
            {
                JoyLockerRight = false;
            }
        }
    }

    IEnumerator StartTimer()
    {//timer.text
        // Timer.text must hold an integer. Each link shows one less at once, then after a second
        // starts the next link into timerTmp. From 20, the text shows 19 on enable and 0 after 19
        // s, and the reset comes at 20 s.
        int TimeCount = int.Parse(Timer.text);
        TimeCount--;
        Timer.text = TimeCount.ToString();
        yield return new WaitForSeconds(1);
        if (TimeCount > 0 && GetComponent<開始解謎>().enabled)
        {
            StartCoroutine(timerTmp = StartTimer());
        }
        else
        {
            StopCoroutine(StartTimer());

            // Disabling here also runs OnDisable, which puts 20 back into Timer.
            User.root.GetComponent<Player_Sync_障壁>().Play解謎面板(GetComponentInParent<調查君Sc>().調查君ID, "圈圈階段", 0, false);
            GetComponentInParent<調查君Sc>().START.GetComponent<Animator>().SetBool("Enable", true);
            GetComponent<開始解謎>().enabled = false;
        }
    }
    /// <summary>
    /// checkCK marks the open keyboard window, and clearing keycodeTmp afterwards means no partner
    /// key is awaited.
    /// </summary>
    IEnumerator KetCheckTwoKeyCheck()
    {
        checkCK = true;
        yield return new WaitForSeconds(判定容許時間);
        checkCK = false;
        keycodeTmp = KeyCode.None;
    }
    IEnumerator KetCheckTwocheckJoyCK()
    {
        checkJoyCK = true;
        yield return new WaitForSeconds(判定容許時間2);
        checkJoyCK = false;
        // Acc is set only by a stick match, so a window without one ends in a miss.
        if (!Acc)
        {
            StartCoroutine(Lock(1f));
            StartCoroutine(CKFadeColor(Color.red, 0.5f));
        }
        JoyFwd1 = string.Empty;
        JoyFwd2 = string.Empty;
        Acc = false;
    }

    /// <summary>
    /// Also clears pending stick directions. LockSW is read only by the keyboard branches.
    /// </summary>
    IEnumerator Lock(float locktime)
    {
        JoyFwd1 = string.Empty;
        JoyFwd2 = string.Empty;
        LockSW = true;
        yield return new WaitForSeconds(locktime);
        LockSW = false;
    }

    IEnumerator CKFadeColor(Color CKcolor,float time)
    {
        if (CKcolor == Color.red)
        {
            // A red feedback that starts while another still shakes keeps the position saved
            // before the shaking.
            for (int i = 0; i < 2 && !錯誤; i++)
            {
                SetNowPos[i] = 游標[i].GetComponent<RectTransform>().localPosition;
            }
            錯誤 = true;
            transform.parent.FindChild("FollowTag").GetComponent<AudioSource>().PlayOneShot(錯誤sd);
        }
        FadeColor = CKcolor;

        yield return new WaitForSeconds(time);
        FadeColor = colorTmp;
        // After the flash the cursors return toward white, and a red flash also restores the saved
        // positions, ending the shake.
        if (CKcolor == Color.red)
        {
            for (int i = 0; i < 2; i++)
            {
                游標[i].GetComponent<RectTransform>().localPosition = SetNowPos[i];
            }
        }
        錯誤 = false;
    }
}
