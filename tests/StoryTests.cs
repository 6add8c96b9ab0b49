// The story's jobs on the level scene: the opening dialogue, the plaza cutscene, area
// progression with the story mission, the barriers and the investigation puzzle.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

public class StoryTests
{
    /// <summary>Records the animator triggers it sees set, once a frame, before the animators consume them.</summary>
    public class TriggerProbe : MonoBehaviour
    {
        public readonly List<string> seen = new List<string>();
        public IEnumerator Watch(Animator a, string[] names)
        {
            while (true)
            {
                foreach (string n in names) if (a && a.GetBool(n)) seen.Add(n);
                yield return null;
            }
        }
    }

    static List<string> Probe(Animator a, params string[] triggers)
    {
        var p = Scenes.Obj(null, "TriggerProbe").AddComponent<TriggerProbe>();
        p.StartCoroutine(p.Watch(a, triggers));
        return p.seen;
    }

    static Text Subtitle { get { return 字幕打字機.sc.GetComponent<Text>(); } }

    /// <summary>Clicks through the opening dialogue (script 1, four lines) as a player does.</summary>
    static void PassOpening()
    {
        for (int i = 0; i < 4; i++)
        {
            Assert.True(EngineHost.StepUntil(() => Subtitle.text.Length > 0 && !字幕打字機.sc.打字ing, 900));
            EngineHost.StepSeconds(0.6f);
            EngineHost.TapMouse(0);
            EngineHost.Step();
        }
        Assert.Equal("", Subtitle.text);
    }

    /// <summary>Single player: the opening is clicked through in the lobby, then READY starts the match.</summary>
    static 遊戲初始化 StartAfterOpening()
    {
        遊戲初始化 player = Scenes.StartSinglePlayer();
        PassOpening();
        Scenes.Click(GameObject.Find("GameUI/選角介面/UIGroup/準備完成"));
        Assert.True(EngineHost.StepUntil(() => player.Charmov.gameObject.activeInHierarchy && player.主角Cam.activeInHierarchy, 600));
        EngineHost.StepSeconds(1f);
        EngineHost.Errors.Clear();   // 選擇角色.FixedUpdate's Sync_SumState read after the lobby hides (see Scenes.StartMatch)
        return player;
    }

    /// <summary>A two-player game: the host waits on 7777 (連線模式 → 等待連線).</summary>
    static 遊戲初始化 StartTwoPlayerHost()
    {
        Scenes.Start();
        EngineHost.StepSeconds(2.5f);
        EngineHost.TapKey(KeyCode.Space);
        EngineHost.StepSeconds(2f);
        Scenes.Click(GameObject.Find("MenuCanvas/UI1/連線模式"));
        EngineHost.Step();
        Scenes.Click(GameObject.Find("MenuCanvas/UI1/連線模式/子UI_1/等待連線"));
        Assert.True(EngineHost.StepUntil(() => Program.LocalPlayer() != null, 600));
        Assert.False(NetWorkManager_Custom.單機);
        return Program.LocalPlayer();
    }

    /// <summary>The guest's player joins: the server spawns its copy here (not the local player).</summary>
    static 遊戲初始化 GuestJoins()
    {
        var copy = (GameObject)Object.Instantiate(Scenes.PlayerPrefab);
        NetworkServer.Spawn(copy);
        return copy.GetComponent<遊戲初始化>();
    }

    static GameObject[] Monsters(string species, string area)
    {
        return GameObject.FindGameObjectsWithTag(species).Where(m => m.GetComponent<GameSetAbleTag>().strTag == area).ToArray();
    }

    /// <summary>HP to 0; as the AI raises 已死亡 the host enters the death state (mission count, destroy).</summary>
    static void Kill(GameObject monster)
    {
        monster.GetComponent<怪物HP>().HpValue = 0;
        EngineHost.Step();
        Animator ai = monster.transform.GetChild(0).GetComponent<Animator>();
        Assert.True(ai.GetBool("已死亡"));
        EngineHost.EnterState(ai, ScriptableObject.CreateInstance<UpdateMessionInAnimator>());
        EngineHost.EnterState(ai, ScriptableObject.CreateInstance<WenDieDestory>());
    }

    /// <summary>The local player's trigger collider (P-move), as the physics engine passes it.</summary>
    static Collider PlayerCollider(遊戲初始化 player) { return player.Charmov.GetComponent<CapsuleCollider>(); }

    [Fact]
    public void OpeningDialogueTypesScriptOneLineByLineAndFadesInAfterTheLastClick()
    {
        Scenes.StartSinglePlayer();
        字幕打字機 typer = 字幕打字機.sc;
        Text tx = Subtitle;
        Image black = Scenes.Get<Image>("GameUI/黑頻UI");
        AudioSource sound = Scenes.Get<AudioSource>("SoundPlayer");
        System.Func<int> typed = () => ComponentHost.Sounds.Count(s => s.Source == sound && s.OneShot);

        // line 0, one character every 0.05 s with a typing sound each, behind the story black screen
        Assert.True(EngineHost.StepUntil(() => tx.text.Length > 0, 300));
        int sounds = typed();
        Assert.Equal("這", tx.text);
        EngineHost.Step(3);
        Assert.Equal("這裡", tx.text);
        Assert.True(EngineHost.StepUntil(() => !typer.打字ing, 60));
        Assert.Equal("這裡是開始地區。", tx.text);
        Assert.Equal(sounds + 7, typed());
        Assert.Equal(0.3f, typer.childEx.localScale.x, 3);
        Assert.True(black.enabled);

        // it waits for the player; a left click moves on, the colour span is typed inside its tags
        EngineHost.StepSeconds(2f);
        Assert.Equal("這裡是開始地區。", tx.text);
        EngineHost.TapMouse(0);
        Assert.True(EngineHost.StepUntil(() => tx.text.Contains("怪"), 120));
        Assert.Equal("清除每個區域的<color=red>怪</color>", tx.text);
        Assert.True(EngineHost.StepUntil(() => !typer.打字ing, 120));
        Assert.Equal("清除每個區域的<color=red>怪物</color>，才能前往下一個區域。", tx.text);

        // Joy X moves on; {0.5} holds the typing half a second and is not printed
        EngineHost.TapButton("Joy X");
        Assert.True(EngineHost.StepUntil(() => tx.text.EndsWith("擋住時，"), 120));
        EngineHost.StepSeconds(0.45f);
        Assert.EndsWith("擋住時，", tx.text);
        EngineHost.StepSeconds(0.15f);
        Assert.EndsWith("擋住時，到", tx.text);
        Assert.True(EngineHost.StepUntil(() => !typer.打字ing, 120));
        Assert.Equal("被<color=#66CCFF>障壁</color>擋住時，到附近的調查點解開謎題。", tx.text);

        EngineHost.TapMouse(0);
        Assert.True(EngineHost.StepUntil(() => tx.text == "準備好了嗎？出發吧！" && !typer.打字ing, 180));
        EngineHost.TapMouse(0);
        EngineHost.Step();
        Assert.Equal("", tx.text);

        // the dialogue over, the black screen lifts
        Assert.True(black.enabled);
        EngineHost.StepSeconds(1.5f);
        Assert.False(black.enabled);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void OpeningDialogueInATwoPlayerGameWaitsForTheSecondPlayerUnderTheBlackScreen()
    {
        StartTwoPlayerHost();
        Image black = Scenes.Get<Image>("GameUI/黑頻UI");
        Animator blackAnim = black.GetComponent<Animator>();

        // alone, the host fades in and waits: no dialogue
        EngineHost.StepSeconds(5f);
        Assert.Equal("", Subtitle.text);
        Assert.False(black.enabled);

        // the guest's player arrives: 1 s later the black screen comes on for both, 1 s after that script 1
        GuestJoins();
        EngineHost.StepSeconds(1.2f);
        Assert.True(black.enabled);
        Assert.False(blackAnim.GetBool("黑頻sw"));
        Assert.True(EngineHost.StepUntil(() => Subtitle.text == "這", 90));
        PassOpening();

        // the dialogue over, the black screen fades out for both
        EngineHost.StepSeconds(0.6f);
        Assert.True(blackAnim.GetBool("黑頻sw"));
        EngineHost.StepSeconds(1f);
        Assert.False(black.enabled);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void PlazaCutsceneMovesTheCameraTypesItsLinesAndShowsThePortraitOnceOnlyTheBossIsLeft()
    {
        遊戲初始化 player = StartAfterOpening();
        劇情Manager story = 劇情Manager.sc;
        CameraPoint劇情運鏡Click point = story.運鏡點[2];
        GameObject barrier = GameObject.Find("廣場前障蔽");
        RectTransform face = 字幕打字機.sc.FaceArray;
        FollowTransform camTarget = player.transform.Find("攝影機追蹤_target").GetComponent<FollowTransform>();
        SmoothFolow cam = player.主角Cam.GetComponent<SmoothFolow>();
        Animator cinema = Scenes.Get<Animator>("GameUI/電影黑底");
        GameObject boss = GameObject.Find("惡鯊頭目");
        List<string> pointTriggers = Probe(point.ThisAnim, "0", "1", "2", "3");
        List<string> roars = Probe(boss.transform.GetChild(0).GetComponent<Animator>(), "吼叫");

        // areas 1-3 cleared, in the plaza with the boss and its wave (now awake), which falls
        foreach (string area in new[] { Scenes.Area1, Scenes.Area2, Scenes.Area3 })
            foreach (GameObject t in GameObject.FindGameObjectsWithTag(area)) Object.Destroy(t.transform.root.gameObject);
        player.Charmov.transform.position = Scenes.AreaCentres[3];
        EngineHost.StepSeconds(1.5f);
        Assert.Equal(3, GameStartSetting.MonSterCount_4_Count);
        foreach (GameObject fish in Monsters(Scenes.翻刃魚, Scenes.Area4)) Kill(fish);

        // only the boss left: the colliders go, camera point 2 is switched on and triggered "2"
        Assert.True(EngineHost.StepUntil(() => !barrier.GetComponent<Collider>().enabled, 300));
        Assert.True(point.運鏡CKAbouts.運鏡開關);
        Assert.False(point.運鏡CKAbouts.開始運鏡);
        EngineHost.Step(2);
        Assert.Equal(new[] { "2" }, pointTriggers);
        Assert.True(cinema.GetBool("顯示"));
        Assert.True(MoveTrigger.isMoving);

        // 0.8 s later the camera flies to the point
        EngineHost.StepSeconds(0.9f);
        Assert.True(point.運鏡CKAbouts.開始運鏡);
        Assert.Same(point.transform, camTarget.target);
        EngineHost.StepSeconds(1.5f);
        Assert.True(Vector3.Distance(camTarget.transform.position, point.transform.position) < 1f);
        Assert.Equal(9f, cam.distance, 0);

        // portrait and line 2 of script 5, typed; 劇情Manager.打字ing holds until the click closes it
        Assert.True(EngineHost.StepUntil(() => Subtitle.text.Length > 0, 120));
        Assert.Equal(Vector3.one, face.localScale);
        Assert.Equal("女角色_0", face.Find("Face").GetComponent<Image>().sprite.name);
        Assert.True(story.打字ing);
        Assert.True(EngineHost.StepUntil(() => !字幕打字機.sc.打字ing, 120));
        Assert.Equal("廣場上只剩下<color=red>惡鯊頭目</color>了。", Subtitle.text);
        EngineHost.StepSeconds(1f);
        Assert.True(story.打字ing);
        EngineHost.TapMouse(0);
        EngineHost.Step();
        Assert.Equal("", Subtitle.text);
        Assert.False(story.打字ing);

        // portrait hidden, trigger "1", the boss roars 3.5 s later, then line 3
        EngineHost.StepSeconds(0.6f);
        Assert.Equal(Vector3.zero, face.localScale);
        Assert.Equal(new[] { "2", "1" }, pointTriggers);
        EngineHost.StepSeconds(3.6f);
        Assert.Equal(new[] { "吼叫" }, roars);
        Assert.True(EngineHost.StepUntil(() => Subtitle.text.Length > 0, 300));
        Assert.Equal(Vector3.one, face.localScale);
        Assert.True(EngineHost.StepUntil(() => !字幕打字機.sc.打字ing, 120));
        Assert.Equal("頭目發出吼叫，準備戰鬥！", Subtitle.text);
        EngineHost.TapMouse(0);

        // the scene ends: portrait hidden, the camera returns to the player, the barrier is gone
        EngineHost.StepSeconds(1.5f);
        Assert.Equal(Vector3.zero, face.localScale);
        Assert.False(point.運鏡CKAbouts.運鏡開關);
        Assert.True(barrier == null);
        Assert.True(EngineHost.StepUntil(() => !MoveTrigger.isMoving, 600));
        Assert.Same(player.Charmov.transform, camTarget.target);
        Assert.False(cinema.GetBool("顯示"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AreaTriggerMovesThePlayerOnOnceItsMonstersAreDownAndTheMissionCountsThem()
    {
        遊戲初始化 player = StartAfterOpening();
        CharMove move = player.Charmov;
        Collider co = PlayerCollider(player);
        GameObject trigger = GameObject.Find("MoveTrigger1");
        Text notice = Scenes.Get<Text>("GameUI/FadeText");
        Image black = Scenes.Get<Image>("GameUI/黑頻UI");
        任務顯示And按鈕 mission = 任務顯示And按鈕.sc;
        Material sky = RenderSettings.skybox;
        Vector3 start = move.transform.position;

        // area 1's wave is in: the trigger only shows a notice, which fades in and out again
        Assert.True(EngineHost.StepUntil(() => GameStartSetting.MonSterCount_1_Count == 3, 300));
        EngineHost.Send(trigger, "OnTriggerEnter", co);
        EngineHost.StepSeconds(1f);
        Assert.Equal("似乎還有怪物沒有被清除.....", notice.text);
        Assert.True(notice.color.a > 0.9f);
        Assert.Equal(start, move.transform.position);
        EngineHost.StepSeconds(3f);
        Assert.True(notice.color.a < 0.1f);
        EngineHost.Send(trigger, "OnTriggerExit", co);

        // the wave falls; each kill counts on the story mission's first row, in story mission 2 too
        Assert.Equal("0 / 10", mission.RectTransformArrays.MessionItemCountText[0].text);
        GameObject[] wave = Monsters(Scenes.翻刃魚, Scenes.Area1);
        Kill(wave[0]);
        劇情Manager.sc.storytargetMessionID = 2;
        foreach (GameObject fish in wave.Skip(1)) Kill(fish);
        Assert.True(EngineHost.StepUntil(() => GameStartSetting.MonSterCount_1_Count == 0, 300));
        Assert.Equal(3, mission.nowMissionCt[0]);
        Assert.Equal("3 / 10", mission.RectTransformArrays.MessionItemCountText[0].text);

        // the mission list's show keeps it on screen; hide moves it off, show brings it back
        Transform listBase = mission.transform.Find("任務顯示_底");
        Vector3 shown = listBase.localPosition;
        mission.閃控Appear任務列();
        Assert.Equal(shown, listBase.localPosition);
        mission.閃控Appear任務列False();
        Assert.NotEqual(shown, listBase.localPosition);
        mission.閃控Appear任務列();
        Assert.Equal(shown, listBase.localPosition);

        // standing in the trigger now: fade to black, move to the cliffs under the darker sky, fade back
        EngineHost.Send(trigger, "OnTriggerStay", co);
        EngineHost.Step();
        Assert.True(MoveTrigger.isMoving);
        Assert.True(black.enabled);
        Assert.False(black.GetComponent<Animator>().GetBool("黑頻sw"));
        EngineHost.StepSeconds(1.1f);
        Assert.True(Vector3.Distance(Scenes.AreaTargets[0], move.transform.position) < 0.01f);
        Assert.Equal(0.5f, sky.GetFloat("_Exposure"));
        Assert.Equal(new Color(0.51372550f, 0.36078430f, 0.31764707f), sky.color);
        EngineHost.StepSeconds(1.8f);
        Assert.False(black.enabled);
        Assert.False(MoveTrigger.isMoving);
        Assert.Equal(1, mission.nowMissionCt[1]);
        Assert.Equal(0, 遊戲初始化.enterct);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void OnlineTheAreaTriggerWaitsUntilBothPlayersStandInIt()
    {
        遊戲初始化 host = StartTwoPlayerHost();
        EngineHost.StepSeconds(3f);
        遊戲初始化 guest = GuestJoins();
        Collider co = PlayerCollider(host);
        GameObject trigger = GameObject.Find("MoveTrigger1");
        Transform mover = host.Charmov.transform;
        Assert.True(EngineHost.StepUntil(() => GameStartSetting.MonSterCount_1_Count == 3, 300));

        // the guest waits at a trigger; the host walks through this one before its wave is down
        guest.PlayMessageEnterCount(1);
        EngineHost.Send(trigger, "OnTriggerEnter", co);
        EngineHost.Send(trigger, "OnTriggerExit", co);
        Assert.Equal(1, 遊戲初始化.enterct);
        guest.PlayMessageEnterCount(-1);

        foreach (GameObject fish in Monsters(Scenes.翻刃魚, Scenes.Area1)) Kill(fish);
        Assert.True(EngineHost.StepUntil(() => GameStartSetting.MonSterCount_1_Count == 0, 300));

        // the host's player comes in: counted once, told to wait; leaving takes the count back
        EngineHost.Send(trigger, "OnTriggerEnter", co);
        EngineHost.Send(trigger, "OnTriggerStay", co);
        EngineHost.Step();
        Assert.Equal(1, 遊戲初始化.enterct);
        Assert.Equal("請等待另一位玩家進入.....", FadeText.fadeTx);
        EngineHost.StepSeconds(2f);
        Assert.False(MoveTrigger.isMoving);
        EngineHost.Send(trigger, "OnTriggerExit", co);
        Assert.Equal(0, 遊戲初始化.enterct);
        EngineHost.Send(trigger, "OnTriggerEnter", co);
        Assert.Equal(1, 遊戲初始化.enterct);

        // the guest's trigger counts it in on its own machine; its command and RPC reach the host
        guest.PlayMessageEnterCount(1);
        Assert.Equal(2, 遊戲初始化.enterct);
        EngineHost.Send(trigger, "OnTriggerStay", co);
        EngineHost.Step();
        Assert.True(MoveTrigger.isMoving);
        EngineHost.StepSeconds(2.8f);
        Assert.True(Vector3.Distance(Scenes.AreaTargets[0], mover.position) < 0.01f);
        Assert.False(MoveTrigger.isMoving);
        Assert.Equal(0, 遊戲初始化.enterct);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void StandingInABarrierOpensItAndTheTutorialBarrierClearsThroughItsNetworkMessages()
    {
        遊戲初始化 player = StartAfterOpening();
        Collider co = PlayerCollider(player);
        Transform door = GameObject.Find("障壁群1/障壁1/障壁門").transform;
        Animator a1 = door.GetComponent<Animator>(), a2 = door.Find("障礙物1(上)").GetComponent<Animator>();
        Animator other = GameObject.Find("障壁群2/障壁2/障壁門").GetComponent<Animator>();
        GameObject trig = door.Find("障礙物Trigger").gameObject;
        Renderer ren = door.GetComponent<Renderer>();
        Assert.Equal("障壁點_P1", door.parent.tag);

        // standing in it: both halves open (Player_Sync_障壁's relay), it lights up
        EngineHost.Send(trig, "OnTriggerStay", co);
        EngineHost.Step();
        Assert.True(a1.GetBool("進入") && a2.GetBool("進入"));
        Assert.False(other.GetBool("進入"));
        EngineHost.StepSeconds(2f);
        Assert.Equal(0.8f, ren.material.color.a, 1);
        EngineHost.Send(trig, "OnTriggerExit", co);
        EngineHost.StepSeconds(2f);
        Assert.False(a1.GetBool("進入") || a2.GetBool("進入"));
        Assert.Equal(0f, ren.material.color.a, 1);

        // the tutorial barrier: shut where its Start puts it; it tells the player to finish the tutorial
        GameObject tut = GameObject.Find("動態障礙物");
        var barrier = tut.GetComponent<動態障礙物Trigger>();
        Assert.Equal(new Vector3(98.74f, 19.85f, 209.76f), tut.transform.position);
        Assert.True(barrier.anim.All(a => a.GetBool("進入")));
        EngineHost.Send(tut, "OnTriggerStay", co);
        EngineHost.Step();
        Assert.True(barrier.Networkisin);
        Assert.Equal("請完成教學模式...", Scenes.Get<Text>("GameUI/FadeText").text);

        // the tutorial done (SetAccess; no caller in src): command and RPC travel as weaver messages
        barrier.SetAccess();
        Assert.True(barrier.Access);
        EngineHost.Step();
        Assert.True(barrier.anim.All(a => !a.GetBool("進入")));
        EngineHost.StepSeconds(1.6f);
        Assert.True(tut == null);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void InvestigationPointOpensItsPanelAndSolvingThePuzzleOpensItsBarrier()
    {
        遊戲初始化 player = StartAfterOpening();
        CharMove move = player.Charmov;
        GameObject point = GameObject.Find("障壁群1/調查君");
        Animator pointAnim = point.GetComponent<Animator>();
        調查君Sc sc = point.GetComponent<調查君Sc>();
        Canvas panel = point.transform.Find("解謎面板").GetComponent<Canvas>();
        Image bar = point.transform.Find("解謎面板/Root遮罩/進度條/遮罩").GetComponent<Image>();
        開始解謎 puzzle = point.GetComponentInChildren<開始解謎>();
        Animator ctrl = puzzle.GameCtrlAnimator;
        Transform door = GameObject.Find("障壁群1/障壁1/障壁門").transform;
        主角_Animator hero = move.主角_Anim.GetComponent<主角_Animator>();

        // at the point, a click opens the panel for this player
        EngineHost.Send(point, "OnTriggerEnter", PlayerCollider(player));
        EngineHost.TapMouse(0);
        EngineHost.Step(2);
        Assert.True(pointAnim.GetBool("執行") && pointAnim.GetBool("執行ing"));
        Assert.True(panel.enabled);
        Assert.True(調查君Sc.調查君ing);
        Assert.True(player.解謎ing.activeSelf && hero.調查調查君);
        Assert.Same(move.主角Cam, sc.CameraTmp);

        // the progress bar fills, then START and EXIT come on
        Assert.True(EngineHost.StepUntil(() => sc.START.GetComponent<Animator>().enabled, 600));
        Assert.True(bar.fillAmount > 0.99f);
        Assert.True(sc.EXIT.GetComponent<Animator>().enabled);

        // START: the puzzle runs with its countdown
        EngineHost.TapMouse(0);
        EngineHost.Step();
        Assert.True(puzzle.enabled);
        Assert.Equal("19", puzzle.Timer.text);

        // each step: one player's key, the partner's key within the window
        KeyCode[] k1 = { KeyCode.E, KeyCode.S, KeyCode.D, KeyCode.F };
        KeyCode[] k2 = { KeyCode.Keypad8, KeyCode.Keypad4, KeyCode.Keypad5, KeyCode.Keypad6 };
        for (int i = 0; i < 4; i++)
        {
            EngineHost.TapKey(k1[i]);
            EngineHost.Step(5);
            EngineHost.TapKey(k2[i]);
            EngineHost.Step();
            Assert.Equal(i + 1, ctrl.GetInteger("圈圈階段"));
            EngineHost.StepSeconds(0.6f);
        }

        // the circuit's solved state: Access, the point's barrier opens and goes, the panel closes
        EngineHost.EnterState(ctrl, ScriptableObject.CreateInstance<Completed調查君解謎電路>());
        Assert.False(puzzle.enabled);
        Assert.True(sc.Access);
        EngineHost.Step();
        障礙物Trigger bt = door.GetComponentInChildren<障礙物Trigger>();
        Assert.True(bt.Access);
        Assert.False(hero.調查調查君 || player.解謎ing.activeSelf);
        EngineHost.StepSeconds(2.1f);
        Assert.True(bt == null);
        Assert.Null(door.Find("障礙物1(上)"));
        Assert.False(panel.enabled);
        Assert.False(調查君Sc.調查君ing);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ThePuzzleTimeOutStartsItOverAndExitClosesThePanelWithoutOpeningTheBarrier()
    {
        遊戲初始化 player = StartAfterOpening();
        GameObject point = GameObject.Find("障壁群2/調查君");
        調查君Sc sc = point.GetComponent<調查君Sc>();
        Animator pointAnim = point.GetComponent<Animator>();
        Canvas panel = point.transform.Find("解謎面板").GetComponent<Canvas>();
        開始解謎 puzzle = point.GetComponentInChildren<開始解謎>();
        Animator ctrl = puzzle.GameCtrlAnimator;
        Animator door = GameObject.Find("障壁群2/障壁2/障壁門").GetComponent<Animator>();
        Assert.Equal("障壁點_P2", door.transform.parent.tag);

        EngineHost.Send(point, "OnTriggerEnter", PlayerCollider(player));
        EngineHost.TapMouse(0);
        Assert.True(EngineHost.StepUntil(() => sc.START.GetComponent<Animator>().enabled, 600));
        EngineHost.TapMouse(0);
        EngineHost.Step();
        EngineHost.TapKey(KeyCode.E);
        EngineHost.Step(3);
        EngineHost.TapKey(KeyCode.Keypad8);
        EngineHost.Step();
        Assert.Equal(1, ctrl.GetInteger("圈圈階段"));

        // 20 s pass: the puzzle stops, back at step 0 with the countdown reset, START live again
        EngineHost.StepSeconds(20f);
        Assert.False(puzzle.enabled);
        Assert.Equal(0, ctrl.GetInteger("圈圈階段"));
        Assert.Equal("20", puzzle.Timer.text);
        Assert.True(sc.START.GetComponent<Animator>().GetBool("Enable"));
        Assert.True(panel.enabled);

        // Cancel presses EXIT: the panel closes a second later, nothing opened; the pause menu stays shut
        EngineHost.TapButton("Cancel");
        EngineHost.Step();
        Assert.False(pointAnim.GetBool("執行") || pointAnim.GetBool("執行ing"));
        Assert.False(遊戲初始化.Pusing);
        Assert.False(player.Charmov.主角_Anim.GetComponent<主角_Animator>().調查調查君);
        EngineHost.StepSeconds(1.1f);
        Assert.False(panel.enabled);
        Assert.False(調查君Sc.調查君ing);
        Assert.False(sc.Access);
        Assert.False(door.GetComponentInChildren<障礙物Trigger>().Access);
        Assert.NotNull(door.transform.Find("障礙物1(上)"));
        Assert.Empty(EngineHost.Errors);
    }
}
