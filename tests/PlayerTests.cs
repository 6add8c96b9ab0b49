// The player's jobs, each run through the player prefab and the level scene as the program
// builds them. The animator has no state graph here: where the game's animator controller would enter
// a state, the test enters it with the behaviours the controller holds (EngineHost.EnterState).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

public class PlayerTests
{
    /// <summary>A state of the player's controller that sets a float parameter on entry (SetAnim).</summary>
    static void SetFloatState(Animator anim, string name, float value)
    {
        EngineHost.EnterState<SetAnim>(anim, s => { s.ParName = name; s.Float參數 = value; });
    }


    static int Count(string name) { return UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == name); }

    static Image Hp(遊戲初始化 p) { return p.Charmov.transform.FindChild("Cav主角UI相關/HP About/HP").GetComponent<Image>(); }

    // Walk and run from the movement input (主角_Animator raises 速度), roll, jump and double
    // jump, mouse orbit and scroll zoom of the follow camera, W toggling auto-follow with its marker.
    [Fact]
    public void MovementInputWalksJumpsRollsAndSteersTheCamera()
    {
        遊戲初始化 p = Scenes.StartMatch();
        Animator anim = p.主角anim;
        Transform body = p.Charmov.transform;
        SetFloatState(anim, "combo", 0.1f);   // the idle state's value, which jumping requires

        EngineHost.SetAxis("Vertical", 1);
        EngineHost.StepSeconds(1f);
        Assert.True(anim.GetFloat("速度") > 1);
        Assert.InRange(body.position.z, 6.5f, 7.1f);   // sheathed run speed 7
        EngineHost.TapKey(KeyCode.Z);
        EngineHost.Step();
        Assert.True(anim.GetBool("翻滾"));
        EngineHost.SetAxis("Vertical", 0);
        EngineHost.Step(2);
        Assert.Equal(0f, anim.GetFloat("速度"));
        float z = body.position.z;
        EngineHost.StepSeconds(0.5f);
        Assert.Equal(z, body.position.z);

        EngineHost.TapKey(KeyCode.Space);
        EngineHost.Step(5);
        Assert.True(anim.GetBool("跳1開關"));
        float first = body.position.y;
        Assert.True(first > 0.2f);
        EngineHost.TapKey(KeyCode.Space);
        EngineHost.Step(5);
        Assert.True(anim.GetBool("跳2開關"));
        Assert.True(body.position.y > first);
        Assert.True(EngineHost.StepUntil(() => !anim.GetBool("跳1開關"), 120));
        Assert.Equal(0f, body.position.y);

        Transform camTarget = p.Charmov.攝影機追蹤Targect.transform;
        float yaw = camTarget.eulerAngles.y;
        EngineHost.TapAxis("Mouse X", 2);
        EngineHost.Step();
        Assert.Equal(yaw + 6, camTarget.eulerAngles.y, 3);
        float distance = p.Charmov.smoothfw.distance;
        for (int i = 0; i < 10; i++) { EngineHost.TapAxis("Mouse ScrollWheel", 0.5f); EngineHost.Step(); }
        Assert.True(p.Charmov.smoothfw.distance < distance - 0.5f);
        Assert.True(p.主角Cam.transform.position.z < body.position.z);   // behind the player

        // A monster the player has hit becomes the auto-follow target (攻擊判定Ver2.顯示傷害).
        Transform monster = GameObject.Find("惡鯊").transform;
        p.Charmov.鏡頭自動跟隨相關.autoFollowTmp = monster;
        EngineHost.TapKey(KeyCode.W);
        EngineHost.Step(30);
        Assert.True(GameObject.Find("UISkillSetup").GetComponent<Animator>().GetBool("SW"));
        var marker = Scenes.Get<a_2DUItoCameraPosAndSizeMacher>("GameUI/AutoFollowCamModeUIForMonSter");
        Assert.Same(monster, marker.MachAboutInfo.tr);
        Assert.True(marker.GetComponent<Animator>().GetBool("SW"));
        Assert.True(anim.GetBool("鏡頭跟隨ing"));
        EngineHost.TapKey(KeyCode.W);
        EngineHost.Step(2);
        Assert.False(GameObject.Find("UISkillSetup").GetComponent<Animator>().GetBool("SW"));
        Assert.False(marker.GetComponent<Animator>().GetBool("SW"));
        Assert.Empty(EngineHost.Errors);
    }
    // The attack press draws the blade; in an attack state each press adds one to "combo"
    // once; the click window and the rhythm ring reward a press in time; a step's effects play.
    [Fact]
    public void AttackPressesDrawTheBladeCountCombosAndPlayTheStepEffects()
    {
        遊戲初始化 p = Scenes.StartMatch();
        Animator anim = p.主角anim;
        Animator glow = anim.transform.FindChild("Weapon/刀發亮").GetComponent<Animator>();
        SetFloatState(anim, "combo", 0.1f);
        EngineHost.TapMouse(0);
        EngineHost.Step();
        Assert.True(anim.GetBool("拔刀") && anim.GetBool("在拔收刀") && 主角_Animator.拔收刀延遲開關);
        Assert.True(glow.GetBool("拔刀"));
        EngineHost.StepSeconds(0.6f);
        Assert.False(anim.GetBool("在拔收刀") || 主角_Animator.拔收刀延遲開關);

        // The first attack state: comboState 1, the combo counter, the click window, the ring.
        SetFloatState(anim, "comboState", 1);
        EngineHost.EnterState<comboInAnimState>(anim, null, 0.6f);
        EngineHost.EnterState<comboCKWaitSc>(anim);
        EngineHost.EnterState<Sent節奏系統>(anim, null, 0.6f);
        var ring = UnityEngine.Object.FindObjectOfType<節奏系統_變小anim>();
        Assert.Equal(0.5f, ring.最大長度, 3);
        EngineHost.StepSeconds(0.4f);   // the ring has shrunk into its window
        Assert.True(anim.GetFloat("comboClickWaitTime") > 0.1f);
        ParticleSystem success = p.Charmov.transform.FindChild("人物combo成功Eff").GetComponent<ParticleSystem>();
        Assert.False(success.isPlaying);
        EngineHost.TapMouse(0);
        EngineHost.Step(2);
        Assert.Equal(1.1f, anim.GetFloat("combo"), 3);
        Assert.Equal(1.4f, 節奏系統_變小anim.combo加成倍率, 3);   // in time at step 1: +0.4
        Assert.Equal(0f, anim.GetFloat("comboClickWaitTime"));
        Assert.Null(UnityEngine.Object.FindObjectOfType<節奏系統_變小anim>());
        Assert.True(success.isPlaying);
        Assert.Equal(1, Count("擊中eff(Clone)"));
        EngineHost.TapMouse(0);
        EngineHost.Step();
        Assert.Equal(1.1f, anim.GetFloat("combo"), 3);   // once per state

        // The effects of a combo step.
        EngineHost.EnterState<PlayParticle>(anim, s => { s.id = 1; s.產生位置 = 產生位置陣列.武器; });
        Assert.Equal(anim.transform.FindChild("Weapon/刀軌").position, GameObject.Find("comboEff1(Clone)").transform.position);
        Transform rocks = anim.transform.FindChild("4combo石頭產生點");
        EngineHost.EnterState<鏡頭晃動>(anim, s => { s.產生石頭sw = true; s.產生轉轉收尾 = true; s.晃動時間 = 0.2f; });
        EngineHost.Step();
        Assert.True(rocks.GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(rocks.position - new Vector3(0, 1.18f, 0), GameObject.Find("comboEff4(Clone)").transform.position);
        ParticleSystem dust = anim.transform.FindChild("產生跑步Eff").GetComponent<ParticleSystem>();
        dust.Stop();
        success.Stop();
        EngineHost.EnterState<播放粒子>(anim);
        EngineHost.EnterState<播放粒子_combo>(anim);
        EngineHost.Step();
        Assert.True(dust.isPlaying && success.isPlaying);
        EngineHost.EnterState<判斷ComboFinish>(anim, s => s.技能ingSet = true);
        Assert.True(p.comboFinish技能ing);
        EngineHost.EnterState<Add殘影效果WithAnimator>(anim, s => s.殘像設定參數 = new Add殘影效果WithAnimator.殘像設定參數SetAbout { startlate = 0.1f, 持續時間 = 0.2f, 淡出時間 = 0.3f });
        EngineHost.StepSeconds(0.25f);
        Assert.InRange(Count("殘影"), 2, 4);
        EngineHost.StepSeconds(0.6f);
        Assert.Equal(0, Count("殘影"));

        // A step whose state waits statelatetime takes a press only once that time has passed.
        float combo = anim.GetFloat("combo");
        EngineHost.EnterState<comboInAnimState>(anim, s => s.statelatetime = 0.3f);
        EngineHost.TapMouse(0);
        EngineHost.Step(2);
        Assert.Equal(combo, anim.GetFloat("combo"), 3);
        EngineHost.StepSeconds(0.3f);
        EngineHost.TapMouse(0);
        EngineHost.Step(2);
        Assert.Equal(combo + 1, anim.GetFloat("combo"), 3);
        Assert.Empty(EngineHost.Errors);
    }

    // The grounded combo steps read "combo" the same under a locale whose decimal mark is a comma:
    // at 3.1 the body turns toward the input.
    [Fact]
    public void ComboStepsTurnTheBodyUnderACommaDecimalLocale()
    {
        var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            遊戲初始化 p = Scenes.StartMatch();
            Animator anim = p.主角anim;
            Transform body = anim.transform.parent;
            SetFloatState(anim, "comboState", 3);
            SetFloatState(anim, "combo", 3.1f);
            Vector3 forward = body.forward;
            EngineHost.SetAxis("Horizontal", 1);
            EngineHost.StepSeconds(0.5f);
            EngineHost.SetAxis("Horizontal", 0);
            Assert.True(Vector3.Angle(forward, body.forward) > 5, "turned " + Vector3.Angle(forward, body.forward));
            Assert.Empty(EngineHost.Errors);
        }
        finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
    }
    // Skill 2 charges one level each half second while held (sound, effect 5 at the shadow,
    // the charge circle at the new rate); gun mode on the weapon; SetSkilUI drives the skill HUD.
    [Fact]
    public void SkillStatesChargeSwitchGunModeAndUpdateTheSkillHud()
    {
        遊戲初始化 p = Scenes.StartMatch();
        Animator anim = p.主角anim;
        EngineHost.EnterState<呼叫Skill2_TimerCounter>(anim, s => s.集氣Typ = 集氣Type.Reset);
        EngineHost.EnterState<呼叫Skill2_TimerCounter>(anim, s => s.集氣Typ = 集氣Type.Start);
        EngineHost.StepSeconds(0.55f);
        Assert.Equal(2, 傷害顯示And怪物AI.Skill2_集氣);
        Assert.Equal(10f, 技能2_集氣.SetRate);
        Assert.Contains(ComponentHost.Sounds, s => s.Clip.name == "playerSd23");
        Assert.Equal(anim.transform.parent.FindChild("ShadowTag").position, GameObject.Find("eff5(Clone)").transform.position);
        EngineHost.EnterState<技能2_集氣>(anim, s => s.isOpen = true);
        Assert.True(p.集氣法陣.activeSelf);
        Assert.Equal(10f, p.集氣法陣.GetComponent<ParticleSystem>().emissionRate);
        EngineHost.EnterState<呼叫Skill2_TimerCounter>(anim, s => s.集氣Typ = 集氣Type.Start);
        EngineHost.EnterState<呼叫Skill2_TimerCounter>(anim, s => s.集氣Typ = 集氣Type.Stop);
        EngineHost.StepSeconds(0.6f);
        Assert.Equal(2, 傷害顯示And怪物AI.Skill2_集氣);   // released before the half second
        EngineHost.EnterState<技能2_集氣>(anim, s => s.isOpen = false);
        Assert.False(p.集氣法陣.activeSelf);

        Animator weapon = anim.GetComponent<主角_Animator>().武器_Anim;
        EngineHost.EnterState<Skill_把該開的打開>(anim, s => s.isOpen = true);
        Assert.True(weapon.GetBool("槍模式"));
        EngineHost.EnterState<Skill_把該開的打開>(anim, s => s.isOpen = false);
        Assert.False(weapon.GetBool("槍模式"));

        UISkillSetup hud = GameObject.Find("UISkillSetup").GetComponent<UISkillSetup>();
        EngineHost.EnterState<SetSkilUI>(anim, s => { s.設定時機 = 判定時機.Enter; s.設定的對象 = 設定對象.武器技能; s.skillId = 1; s.isUsed = true; });
        Assert.Equal(hud.已使用Color, hud.技能Slot[1].color);
        Assert.Equal(hud.未使用Color, hud.技能Slot[0].color);
        SetSkilUI act = EngineHost.EnterState<SetSkilUI>(anim, s => { s.設定時機 = 判定時機.Exit; s.設定的對象 = 設定對象.武器行動; s.ActName = "槍擊"; s.ActisUsed = true; s.inputName = "X 鍵"; });
        Assert.Equal("變形防禦", hud.行動名稱[0].text);
        EngineHost.ExitState(anim, act);
        Assert.Equal("槍擊", hud.行動名稱[0].text);
        Assert.Equal("X 鍵", hud.行動按鍵[0].text);
        Assert.Equal(hud.已使用Color, hud.行動Slot[0].color);
        EngineHost.EnterState<SetSkilUI>(anim, s => s.設定時機 = 判定時機.ResetAll);
        Assert.Equal(hud.未使用Color, hud.技能Slot[1].color);
        Assert.Equal("變形防禦", hud.行動名稱[0].text);
        Assert.Equal("RB 鍵", hud.行動按鍵[0].text);
        Assert.Empty(EngineHost.Errors);
    }
    /// <summary>The level's shark attacks: its attack state opens the hit boxes, and one touches the player.</summary>
    internal static void SharkHits(Collider player)
    {
        Animator ai = GameObject.Find("惡鯊").transform.GetChild(0).GetComponent<Animator>();
        EngineHost.EnterState<us惡鯊攻擊判定時機>(ai, s => { s.startdelay = new[] { 0f }; s.mvTime = new[] { 0.2f }; });
        EngineHost.Step();
        EngineHost.Send(ai.GetComponentInChildren<惡鯊攻擊判定>().gameObject, "OnTriggerEnter", player);
        EngineHost.StepSeconds(0.25f);
    }

    // A hit lowers the HP bar (the head-up bar follows), with the hit camera blur; the heal
    // pickup adds HP; a fall puts the player back at the save point; at no
    // HP the player dies and WaitRelifeTimer counts down and refills the bars.
    [Fact]
    public void HitsGuardsPickupsFallsDeathAndRespawnChangeHp()
    {
        遊戲初始化 p = Scenes.StartMatch();
        Animator anim = p.主角anim;
        Image hp = Hp(p);
        Collider player = p.Charmov.GetComponent<CapsuleCollider>();
        var blur = p.主角Cam.GetComponent<UnityStandardAssets.ImageEffects.CameraMotionBlur>();
        SharkHits(player);
        Assert.Equal(0.95f, hp.fillAmount, 4);
        Assert.True(blur.enabled);   // CamMot, 0.5 s
        Assert.Equal(1, Count("eff3(Clone)"));
        EngineHost.StepSeconds(0.4f);
        Assert.False(blur.enabled);
        Assert.Equal(0.95f, GameObject.FindGameObjectWithTag("Player_DownHP").GetComponent<Image>().fillAmount, 4);

        GameObject pickup = GameObject.Find("補血道具");
        EngineHost.Send(pickup, "OnTriggerEnter", player);
        Assert.True(EngineHost.StepUntil(() => pickup == null, 120));
        Assert.Equal(1f, hp.fillAmount);   // +0.15, full
        Assert.Equal(1, Count("回血(Clone)"));

        EngineHost.Send(GameObject.Find("掉下Trigger/SavePoint"), "OnTriggerEnter", player);
        EngineHost.Send(GameObject.Find("掉下Trigger"), "OnTriggerEnter", player);
        EngineHost.StepSeconds(2.1f);
        Assert.Equal(new Vector3(0, 10), new Vector3(p.Charmov.transform.position.x, p.Charmov.transform.position.z));

        hp.fillAmount = 0.04f;   // after many hits
        SharkHits(player);
        Assert.Equal(0f, hp.fillAmount);
        Assert.True(anim.GetBool("死亡ing") && anim.GetBool("死亡等待起身"));
        EngineHost.EnterState<WaitRelifeTimer>(anim);
        Text counter = GameObject.Find("UIMessage").GetComponentsInChildren<Text>().First(t => t.name == "Counter");
        Assert.Equal("5", counter.text);
        EngineHost.StepSeconds(3.05f);
        Assert.Equal("2", counter.text);
        Assert.True(anim.GetBool("死亡ing"));
        EngineHost.StepSeconds(2.05f);
        Assert.Equal("0", counter.text);
        Assert.Equal(1f, hp.fillAmount);
        Assert.Equal(0f, anim.GetComponent<主角_Animator>().Mp.fillAmount);
        Assert.False(anim.GetBool("死亡ing") || anim.GetBool("死亡等待起身"));
        Assert.Empty(EngineHost.Errors);
    }
    // Cancel opens the exit menu (GameStartSetting): pause flag, free cursor, CursorCtrl on,
    // the player stands still; Cancel again closes it and locks the cursor.
    [Fact]
    public void CancelPausesAndResumesTheGame()
    {
        遊戲初始化 p = Scenes.StartMatch();
        Transform exitMenu = GameObject.Find("GameUI/離開").transform;
        CursorCtrl cursor = UnityEngine.Object.FindObjectOfType<CursorCtrl>();
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(cursor.enabled);
        Cursor.visible = false;   // the in-game cursor is hidden

        EngineHost.TapButton("Cancel");
        EngineHost.Step(2);
        Assert.True(遊戲初始化.Pusing);
        Assert.Equal(new Vector3(-652.59f, 401.91f, 0), exitMenu.localPosition);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(cursor.enabled && Cursor.visible);
        Assert.Equal("0", Cursor.texture.name);
        Vector3 at = p.Charmov.transform.position;
        EngineHost.SetAxis("Vertical", 1);
        EngineHost.StepSeconds(0.5f);
        Assert.Equal(at, p.Charmov.transform.position);
        Assert.Equal(0f, p.主角anim.GetFloat("速度"));

        EngineHost.TapButton("Cancel");
        EngineHost.Step(2);
        Assert.False(遊戲初始化.Pusing);
        Assert.True(exitMenu.localPosition.x > 9000);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(cursor.enabled);
        Assert.Equal("1", Cursor.texture.name);
        EngineHost.StepSeconds(0.5f);
        Assert.True(p.Charmov.transform.position.z > at.z + 3);
        Assert.Empty(EngineHost.Errors);
    }

    // Only the local player's animator is tagged PlayerAnimator (a joining player's copy is
    // not, and its CharMove stays off).
    [Fact]
    public void OnlyTheLocalPlayerIsTagged()
    {
        遊戲初始化 p = Scenes.StartMatch();
        Assert.Equal("PlayerAnimator", p.主角anim.tag);
        var remote = ((GameObject)UnityEngine.Object.Instantiate(Scenes.PlayerPrefab)).GetComponent<遊戲初始化>();
        NetworkServer.Spawn(remote.gameObject);   // a second player's copy on the host
        EngineHost.Step(2);
        Assert.False(remote.isLocalPlayer);
        Assert.Equal("Untagged", remote.主角anim.tag);
        Assert.False(remote.Charmov.enabled);
        Assert.Same(p.主角anim.gameObject, GameObject.FindGameObjectWithTag("PlayerAnimator"));
        Assert.Empty(EngineHost.Errors);
    }
    // In the pond (Add水濺起) running raises no dust and no footsteps, and a splash asked for by a
    // state (playWaterState) plays at the player; out of water the request is dropped.
    [Fact]
    public void WaterStopsRunningDustAndSplashesOnlyInWater()
    {
        遊戲初始化 p = Scenes.StartMatch();
        Animator anim = p.主角anim;
        Collider player = p.Charmov.GetComponent<CapsuleCollider>();
        GameObject pond = GameObject.Find("水池");
        ParticleSystem splash = pond.GetComponentInChildren<ParticleSystem>();
        ParticleSystem dust = anim.transform.FindChild("產生跑步Eff").GetComponent<ParticleSystem>();
        EngineHost.Send(pond, "OnTriggerEnter", player);
        ComponentHost.ClearSounds();
        EngineHost.SetAxis("Vertical", 1);
        EngineHost.StepSeconds(1f);
        Assert.False(dust.isPlaying);
        Assert.DoesNotContain(ComponentHost.Sounds, s => s.Clip.name == "playerSd11");
        EngineHost.SetAxis("Vertical", 0);
        EngineHost.EnterState<playWaterState>(anim, s => s.delay = 0.1f);
        EngineHost.StepSeconds(0.2f);
        Assert.True(splash.isPlaying);
        Assert.Equal(p.Charmov.transform.position, splash.transform.position);

        EngineHost.Send(pond, "OnTriggerExit", player);
        splash.Stop();
        EngineHost.EnterState<playWaterState>(anim, s => s.delay = 0.1f);
        EngineHost.SetAxis("Vertical", 1);
        EngineHost.StepSeconds(1f);
        Assert.False(splash.isPlaying);
        Assert.False(Add水濺起.UpByAnim);
        Assert.True(dust.isPlaying);
        Assert.Contains(ComponentHost.Sounds, s => s.Clip.name == "playerSd11");
        Assert.Empty(EngineHost.Errors);
    }
}
