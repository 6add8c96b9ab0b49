using UnityEngine;
using System.Collections;
using UnityEngine.Networking;

/// <summary>
/// Sets up each spawned player: tags the local player's animator object PlayerAnimator, and relays
/// the player's shared effects, notices and the gate's enter count.
/// </summary>
[NetworkSettings(channel = 0, sendInterval = 0.01f)]
public class 遊戲初始化 : NetworkBehaviour
{
    public static bool Pusing;
    public static bool 略過劇情st;
    public static int enterct;

    public Animator 主角anim;
    public CharMove Charmov;
    public GameObject 主角Cam;
    public GameObject 解謎ing;
    public bool comboFinish技能ing;

    public GameObject[] comboEffs = new GameObject[5];
    public ParticleSystem 火焰軌跡;
    public GameObject 集氣法陣;
    bool 火焰軌跡開;

    void Start()
    {
        if (isLocalPlayer)
        {
            主角anim.gameObject.tag = "PlayerAnimator";
        }
        else
        {
            // CharMove reads the local input; a remote copy is moved by its position sync.
            Charmov.enabled = false;
        }
    }

    /// <summary>
    /// Shows the notice on this screen only.
    /// </summary>
    public void PlayMessage(string s)
    {
        FadeText.fadeTx = s;
        FadeText.fade = true;
    }

    public void PlayMessageEnterCount(int value)
    {
        CmdMessageEnterCount(value);
    }
    [Command]
    void CmdMessageEnterCount(int value)
    {
        RpcMessageEnterCount(value);
    }
    [ClientRpc]
    void RpcMessageEnterCount(int value)
    {
        enterct = Mathf.Max(0, enterct + value);
    }

    public void PlayComboEff(int id, Vector3 pos, Quaternion rot)
    {
        if (id >= 0 && id < comboEffs.Length)
            CmdComboEff(id, pos, rot);
    }
    [Command]
    void CmdComboEff(int id, Vector3 pos, Quaternion rot)
    {
        if (id < 0 || id >= comboEffs.Length)
            return;
        RpcComboEff(id, pos, rot);
    }
    [ClientRpc]
    void RpcComboEff(int id, Vector3 pos, Quaternion rot)
    {
        Instantiate(comboEffs[id], pos, rot);
    }

    /// <summary>
    /// Called every frame while in the state; only a change is sent.
    /// </summary>
    public void PlayFireTrail(bool open)
    {
        if (open == 火焰軌跡開)
            return;
        火焰軌跡開 = open;
        CmdFireTrail(open);
    }
    [Command]
    void CmdFireTrail(bool open)
    {
        RpcFireTrail(open);
    }
    [ClientRpc]
    void RpcFireTrail(bool open)
    {
        var em = 火焰軌跡.emission;
        em.enabled = open;
    }

    /// <summary>
    /// Shows or hides the skill 2 charge circle; rate becomes its emission rate. comboState is not
    /// used.
    /// </summary>
    public void PlaySkill2集氣法陣(bool open, float rate, float comboState)
    {
        CmdSkill2集氣法陣(open, rate);
    }
    [Command]
    void CmdSkill2集氣法陣(bool open, float rate)
    {
        RpcSkill2集氣法陣(open, rate);
    }
    [ClientRpc]
    void RpcSkill2集氣法陣(bool open, float rate)
    {
        集氣法陣.SetActive(open);
        if (open)
            集氣法陣.GetComponentInChildren<ParticleSystem>().emissionRate = rate;
    }

    /// <summary>
    /// Motion blur on this player's camera for t seconds.
    /// </summary>
    public IEnumerator CamMot(float t)
    {
        鏡頭腳本控制 cam = 主角Cam.GetComponent<鏡頭腳本控制>();
        cam.setCinematicEffectsMotionBlur(1);
        yield return new WaitForSeconds(t);
        cam.setCinematicEffectsMotionBlur(0);
    }
}
