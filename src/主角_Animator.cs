using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// The player's animator inputs: movement speed, drawing and sheathing the blade, guarding, and
/// the death flags from the HP bar.
/// </summary>
public class 主角_Animator : MonoBehaviour {

    /// <summary>
    /// True while the blade is being drawn or sheathed.
    /// </summary>
    public static bool 拔收刀延遲開關;

    public Animator 主角_Anim;
    public Animator 武器_Anim;
    public Transform 鐮刀軌跡;
    public Camera 主角Cam;
    public UISkillSetup UI_SkillSetup;

    public Image Mp;
    public float MpnowValue;

    public bool 調查調查君;

    public float 拔收刀時間 = 0.5f;

    Image Hp;
    bool 死亡中;

    void Awake()
    {
        主角_Anim = GetComponent<Animator>();
        主角Cam = transform.root.FindChild("主角Camera").GetComponent<Camera>();
        UI_SkillSetup = GameObject.Find("UISkillSetup").GetComponent<UISkillSetup>();
        Hp = transform.root.GetComponent<Player_Sync_Value>().Hp;
        MpnowValue = Mp.fillAmount;
    }

    void Update()
    {
        死亡判定();

        // The local player's bars and input only; peers get the MP bar from Player_Sync_Value.
        if (gameObject.tag != "PlayerAnimator")
            return;
        Mp.fillAmount = MpnowValue;

        // Input is ignored while CharMove is frozen.
        if (MoveTrigger.isMoving || 惡鯊登場設定.登場ing || 遊戲初始化.Pusing)
            return;

        // 速度 is 0 at rest, above 0.5 while moving and 1.5 at full input.
        float m = Mathf.Max(Mathf.Max(Mathf.Abs(Input.GetAxis("Horizontal")), Mathf.Abs(Input.GetAxis("Vertical"))),
            Mathf.Max(Mathf.Abs(Input.GetAxis("Left Joy Hor")), Mathf.Abs(Input.GetAxis("Left Joy Ver"))));
        主角_Anim.SetFloat("速度", m > 0.2f ? 0.5f + m : 0);

        bool 可切換 = !拔收刀延遲開關 && 主角_Anim.GetFloat("comboState") == 0 && !主角_Anim.GetBool("死亡ing") && !主角_Anim.GetBool("被打") && !主角_Anim.GetBool("防禦");

        // Draw with the attack input; sheathe with the roll input while standing still.
        if (!主角_Anim.GetBool("拔刀") && 可切換 && (Input.GetMouseButtonDown(0) || Input.GetButtonDown("Joy X")))
        {
            StartCoroutine(拔收刀(true));
        }
        else if (主角_Anim.GetBool("拔刀") && 可切換 && m <= 0.2f && (Input.GetKeyDown(KeyCode.Z) || Input.GetButtonDown("Joy B")))
        {
            StartCoroutine(拔收刀(false));
        }

        // Guard while LeftShift or LB is held with the blade drawn.
        bool 防禦 = (Input.GetKey(KeyCode.LeftShift) || Input.GetButton("Joy LB"))
            && 主角_Anim.GetBool("拔刀") && !拔收刀延遲開關
            && 主角_Anim.GetFloat("comboState") == 0 && !主角_Anim.GetBool("死亡ing");
        if (主角_Anim.GetBool("防禦") != 防禦)
        {
            主角_Anim.SetBool("防禦", 防禦);
        }
    }

    IEnumerator 拔收刀(bool 拔)
    {
        拔收刀延遲開關 = true;
        主角_Anim.SetBool("在拔收刀", true);
        主角_Anim.SetBool("拔刀", 拔);
        transform.root.GetComponent<Player_Sync_Sound_or_Other>().刀發亮(拔);
        yield return new WaitForSeconds(拔收刀時間);
        主角_Anim.SetBool("在拔收刀", false);
        拔收刀延遲開關 = false;
    }

    /// <summary>
    /// Sets the death flags once when the HP bar empties; 死亡ing clears after WaitRelifeTimer has
    /// cleared 死亡等待起身.
    /// </summary>
    void 死亡判定()
    {
        if (!死亡中 && Hp.fillAmount <= 0)
        {
            死亡中 = true;
            主角_Anim.SetBool("死亡ing", true);
            主角_Anim.SetBool("死亡等待起身", true);
        }
        else if (死亡中 && !主角_Anim.GetBool("死亡等待起身"))
        {
            死亡中 = false;
            主角_Anim.SetBool("死亡ing", false);
        }
    }
}
