// The level's story parts: the cutscene manager and its camera points, the subtitle
// typewriter, the notice text, the mission panel, the area triggers, the barrier groups with their
// investigation points, the tutorial barrier, the plaza barriers and the death/mission messages.
// Built as the level scene holds them; the scripts find the rest by name and tag.
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityStandIn;

public static partial class Scenes
{
    /// <summary>Where each area's trigger sends the players (the targets under MoveTrigger1..3): the
    /// start of the next area (Scenes.AreaCentres: start, cliffs, car park, plaza).</summary>
    public static readonly Vector3[] AreaTargets = { new Vector3(0, 0, 200), new Vector3(200, 0, 200), new Vector3(200, 0, 0) };

    /// <summary>The story mission shown in 任務顯示And按鈕 (slots as UpdateMessionInAnimator indexes them).</summary>
    public static readonly string[] StoryMission = { "擊倒翻刃魚", "擊倒圓毒葵", "擊倒惡鯊", "調查電路", "解除障壁", "擊倒冰鯨獸" };

    static partial void LevelStory(GameObject gameUI)
    {
        // (The skybox, which MoveTrigger tints, and RotateSky are built with the level's effects.)

        // Cutscenes: the manager and its camera points (Animator triggers "0".."3").
        GameObject story = Obj(null, "劇情Manager");
        var manager = story.AddComponent<劇情Manager>();
        manager.storytargetMessionID = 1;
        Vector3[] points = { new Vector3(0, 6, -10), new Vector3(20, 8, 190), new Vector3(200, 8, 5), new Vector3(205, 8, -10) };
        manager.運鏡點 = points.Select((p, i) =>
        {
            GameObject cp = Obj(story, "CameraPoint" + i, typeof(MeshFilter), typeof(MeshRenderer), typeof(Animator));
            cp.transform.position = p;
            Animator a = cp.GetComponent<Animator>();
            for (int t = 0; t < 4; t++) a.AddParameter(t.ToString(), AnimatorControllerParameterType.Trigger);
            return cp.AddComponent<CameraPoint劇情運鏡Click>();
        }).ToArray();

        // Subtitles: the typewriter's Text with the portrait frame and the two prompt arrows.
        GameObject typer = UI(gameUI, "字幕打字機", typeof(Text), typeof(NetworkIdentity));
        GameObject face = UI(typer, "FaceArray");
        face.transform.localScale = Vector3.zero;
        UI(face, "Face", typeof(Image));
        GameObject ex = UI(typer, "childEx", typeof(Image), typeof(Animator));
        GameObject eb = UI(typer, "childEb", typeof(Image), typeof(Animator));
        ex.transform.localPosition = new Vector3(420, -40, 0);
        eb.transform.localPosition = new Vector3(420, -80, 0);
        ex.transform.localScale = eb.transform.localScale = Vector3.zero;
        var typewriter = typer.AddComponent<字幕打字機>();
        typewriter.FaceArray = face.GetComponent<RectTransform>();
        typewriter.childEx = ex.GetComponent<RectTransform>();
        typewriter.childEb = eb.GetComponent<RectTransform>();

        // Notices (遊戲初始化.PlayMessage).
        GameObject fade = UI(gameUI, "FadeText", typeof(Text));
        fade.GetComponent<Text>().color = new Color(1, 1, 1, 0);
        fade.AddComponent<FadeText>();

        // Death and mission messages (WaitRelifeTimer finds "UIMessage").
        GameObject messages = UI(gameUI, "UIMessage");
        GameObject missionMsg = UI(messages, "任務Message底", typeof(Image), typeof(Animator));
        GameObject deathMsg = UI(messages, "死亡Message底", typeof(Image), typeof(Animator));
        UI(deathMsg, "Counter", typeof(Text));
        missionMsg.GetComponent<Animator>().AddParameter("New Bool", AnimatorControllerParameterType.Bool);
        deathMsg.GetComponent<Animator>().AddParameter("死亡", AnimatorControllerParameterType.Bool);
        var uiMessage = messages.AddComponent<UIMessage>();
        uiMessage.uiMessage = uiMessage;
        SetPrivate(uiMessage, "任務Message底", missionMsg.GetComponent<Animator>());
        SetPrivate(uiMessage, "死亡Message底", deathMsg.GetComponent<Animator>());

        MissionPanel();
        AreaTriggers();
        BarrierGroup(1, new Vector3(20, 0, 45));
        BarrierGroup(2, new Vector3(200, 0, 120));
        TutorialBarrier();
        PlazaBarrier("廣場前障蔽", 廣場type.廣場前, new Vector3(200, 0, 40));
        PlazaBarrier("廣場後障蔽", 廣場type.廣場後, new Vector3(200, 0, -45));
    }

    static Sprite Art(string name)
    {
        return Sprite.Create(new Texture2D(1, 1) { name = name }, new Rect(0, 0, 1, 1), Vector2.zero);
    }

    static Material Mat()
    {
        return new Material(Shader.Find("Standard"));
    }

    /// <summary>任務顯示And按鈕: a network object that moves itself under GameUI/遊戲中UI, one row per
    /// mission slot (icon image, name text at child 1, count text at child 2); the story mission is set
    /// in the inspector (nothing in the scripts calls 置入任務).</summary>
    static void MissionPanel()
    {
        GameObject panel = UI(null, "任務顯示And按鈕", typeof(NetworkIdentity));
        UI(panel, "Btn+-", typeof(Image));
        UI(panel, "任務顯示_底", typeof(Image));
        GameObject rows = UI(panel, "MessageBtn");
        foreach (string n in StoryMission)
        {
            GameObject row = UI(rows, n, typeof(Image), typeof(Animator));
            UI(row, "Icon", typeof(Image));
            UI(row, "Name", typeof(Text));
            UI(row, "Count", typeof(Text));
        }
        var mission = panel.AddComponent<任務顯示And按鈕>();
        mission.RectTransformArrays = new 任務顯示And按鈕.RectTransformArray
        {
            MyRect = panel.GetComponent<RectTransform>(),
            MessageBtn = rows.GetComponent<RectTransform>(),
            MessionItemMesImg = new System.Collections.Generic.List<Image>(),
            MessionItemMesText = new System.Collections.Generic.List<Text>(),
            MessionItemCountText = new System.Collections.Generic.List<Text>(),
        };
        mission.sp = new[] { Art("Btn+"), Art("Btn-") };
        mission.ItemSp = new[] { Art("任務完成"), Art("任務進行") };
        mission.SetColor = new[] { new Color(0.6f, 0.6f, 0.6f, 1), Color.white };
        mission.nowMissionName = (string[])StoryMission.Clone();
        mission.nowMissionCt = new int[StoryMission.Length];
        mission.nowMissionMaxCt = new[] { 10, 6, 3, 1, 3, 1 };
        mission.nowMissionCount = StoryMission.Length;
    }

    /// <summary>The gated triggers between the four areas: each moves the players on once its area's
    /// monsters are down. The destination is a child of the trigger (MoveTrigger1's picks the dark sky).</summary>
    static void AreaTriggers()
    {
        string[] tags = { "MonSterCount_1_開始地區", "MonSterCount_2_懸崖地區", "MonSterCount_3_停車廠區域" };
        Vector3[] at = { new Vector3(0, 0, 60), new Vector3(60, 0, 215), new Vector3(200, 0, 140) };
        for (int i = 0; i < tags.Length; i++)
        {
            GameObject t = Obj(null, "MoveTrigger" + (i + 1), typeof(BoxCollider), typeof(MeshFilter), typeof(MeshRenderer));
            t.transform.position = at[i];
            t.GetComponent<BoxCollider>().isTrigger = true;
            GameObject target = Obj(t, "目的地");
            target.transform.position = AreaTargets[i];
            var mt = t.AddComponent<MoveTrigger>();
            mt.limitMonSterTag = true;
            mt.MonSterTag = tags[i];
            SetPrivate(mt, "target", target.transform);
        }
    }

    /// <summary>A barrier group: the barrier (tagged 障壁點_Pn by its 障礙物Trigger) with the
    /// door Animator and the upper part, and its investigation point 調查君 with the puzzle panel.</summary>
    static GameObject BarrierGroup(int n, Vector3 at)
    {
        GameObject group = Obj(null, "障壁群" + n);
        group.transform.position = at;

        GameObject barrier = Obj(group, "障壁" + n);
        GameObject door = Obj(barrier, "障壁門", typeof(Animator), typeof(MeshRenderer));
        GameObject upper = Obj(door, "障礙物1(上)", typeof(Animator), typeof(MeshRenderer));
        foreach (GameObject g in new[] { door, upper })
        {
            g.GetComponent<Animator>().AddParameter("進入", AnimatorControllerParameterType.Bool);
            g.GetComponent<MeshRenderer>().sharedMaterial = Mat();
        }
        GameObject trig = Obj(door, "障礙物Trigger", typeof(BoxCollider), typeof(NetworkIdentity));
        trig.GetComponent<BoxCollider>().isTrigger = true;
        var bt = trig.AddComponent<障礙物Trigger>();
        bt.MySetTag = "障壁點_P" + n;
        bt.anim = door.GetComponent<Animator>();
        bt.ren = new Renderer[] { door.GetComponent<MeshRenderer>(), upper.GetComponent<MeshRenderer>() };
        bt.FadeColor = new[] { new Color(0.3f, 0.8f, 1f, 0.8f), new Color(0.3f, 0.8f, 1f, 0.8f) };

        GameObject point = Obj(group, "調查君", typeof(Animator), typeof(BoxCollider));
        point.transform.localPosition = new Vector3(5, 0, -5);
        point.GetComponent<BoxCollider>().isTrigger = true;
        Animator pointAnim = point.GetComponent<Animator>();
        pointAnim.AddParameter("執行", AnimatorControllerParameterType.Bool);
        pointAnim.AddParameter("執行ing", AnimatorControllerParameterType.Bool);

        GameObject panel = UI(point, "解謎面板", typeof(Canvas));
        panel.GetComponent<Canvas>().enabled = false;
        GameObject bar = UI(UI(UI(panel, "Root遮罩", typeof(Image)), "進度條", typeof(Image)), "遮罩", typeof(Image));
        bar.GetComponent<Image>().fillAmount = 0;
        GameObject circuit = UI(panel, "電流", typeof(Image), typeof(Animator));
        circuit.tag = "題目電流";
        circuit.GetComponent<Animator>().AddParameter("展開", AnimatorControllerParameterType.Bool);
        GameObject question = UI(circuit, "題", typeof(Image));
        question.tag = "題目電流";
        foreach (Image img in panel.GetComponentsInChildren<Image>(true)) img.color = new Color(1, 1, 1, 0);

        Obj(point, "FollowTag", typeof(AudioSource));
        var sc = point.AddComponent<調查君Sc>();
        sc.調查君ID = n - 1;
        sc.START = Button3D(point, "START");
        sc.EXIT = Button3D(point, "EXIT");

        // The puzzle: its own Animator (圈圈階段; the solved state holds Completed調查君解謎電路), the
        // countdown text and the two players' cursors. Switched on by START.
        GameObject game = UI(point, "開始解謎", typeof(Animator));
        Animator ctrl = game.GetComponent<Animator>();
        ctrl.AddParameter("圈圈階段", AnimatorControllerParameterType.Int);
        var puzzle = game.AddComponent<開始解謎>();
        puzzle.enabled = false;
        puzzle.GameCtrlAnimator = ctrl;
        puzzle.Timer = UI(game, "Timer", typeof(Text)).GetComponent<Text>();
        puzzle.Timer.text = "20";
        puzzle.key1 = new[] { KeyCode.E, KeyCode.S, KeyCode.D, KeyCode.F };
        puzzle.key2 = new[] { KeyCode.Keypad8, KeyCode.Keypad4, KeyCode.Keypad5, KeyCode.Keypad6 };
        puzzle.游標 = new[] { UI(game, "游標1", typeof(Image)).GetComponent<Image>(), UI(game, "游標2", typeof(Image)).GetComponent<Image>() };
        puzzle.錯誤sd = AudioClip.Create("錯誤", 4410, 1, 44100, false);

        // The point's animator runs the panel state (調查君運作中) from the start, as its default state.
        EngineHost.EnterState(pointAnim, ScriptableObject.CreateInstance<調查君運作中>(), 1f, "調查君運作中");
        return group;
    }

    /// <summary>A START / EXIT button of the panel: Animator (Enable, Hover, Press) and BoxCollider, both
    /// off until the progress bar is full.</summary>
    static GameObject Button3D(GameObject parent, string name)
    {
        GameObject b = Obj(parent, name, typeof(Animator), typeof(BoxCollider));
        Animator a = b.GetComponent<Animator>();
        foreach (string p in new[] { "Enable", "Hover", "Press" }) a.AddParameter(p, AnimatorControllerParameterType.Bool);
        a.enabled = false;
        b.GetComponent<BoxCollider>().enabled = false;
        return b;
    }

    /// <summary>The tutorial barrier (動態障礙物Trigger): a network object with its two door Animators.</summary>
    static void TutorialBarrier()
    {
        GameObject t = Obj(null, "動態障礙物", typeof(NetworkIdentity), typeof(BoxCollider), typeof(MeshRenderer));
        t.GetComponent<BoxCollider>().isTrigger = true;
        t.GetComponent<MeshRenderer>().sharedMaterial = Mat();
        GameObject left = Obj(t, "門L", typeof(Animator));
        GameObject right = Obj(t, "門R", typeof(Animator));
        foreach (GameObject g in new[] { left, right }) g.GetComponent<Animator>().AddParameter("進入", AnimatorControllerParameterType.Bool);
        var d = t.AddComponent<動態障礙物Trigger>();
        d.anim = new[] { left.GetComponent<Animator>(), right.GetComponent<Animator>() };
        d.ren = new Renderer[] { t.GetComponent<MeshRenderer>() };
        d.FadeColor = new[] { new Color(1f, 0.55f, 0f, 0.8f) };
    }

    /// <summary>A plaza barrier: solid and trigger colliders and its particle curtain.</summary>
    static void PlazaBarrier(string name, 廣場type type, Vector3 at)
    {
        GameObject b = Obj(null, name, typeof(BoxCollider), typeof(BoxCollider));
        b.transform.position = at;
        b.GetComponents<BoxCollider>()[1].isTrigger = true;
        Obj(b, "障壁粒子", typeof(ParticleSystem));
        b.AddComponent<廣場前障蔽>().廣場types = type;
    }
}
