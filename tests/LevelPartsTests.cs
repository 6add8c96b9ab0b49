// Tests of parts of the level that each run on their own: the subtitle typewriter, the street lamp
// LOD, the local volume fade, the tea house build change and the investigation puzzle. Each builds
// the few objects its job needs through the project's own classes.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

public class LevelPartsTests
{
    /// <summary>The engine errors raised in one class (other parts of the level may log their own).</summary>
    static string[] ErrorsOf(string type) { return EngineHost.Errors.Where(e => e.Contains(type)).ToArray(); }

    // ---- subtitle typewriter (字幕打字機) ----

    const string PlainLine = "風從海上吹來帶著鹹味街上的燈一盞一盞地亮了起來遠處傳來汽笛聲";
    const string ColourPauseLine = "ab<color=red>cd{0.5}ef</color>g";
    const string ColourFirstLine = "<color=red>ab</color>cd<color=red>e</color>f";

    /// <summary>A hosted single-player level (the opening dialogue skipped) whose dialogue scripts hold one
    /// more, with the two lines above; returns the level's typewriter and that script's id.</summary>
    static 字幕打字機 LevelTypewriter(out int scriptId)
    {
        Resources.Load<TextAsset>("劇情腳本");   // settles the resources root
        string real = EngineHost.ResourcesRoot;
        string root = Path.Combine(Path.GetTempPath(), "level-resources-" + System.Diagnostics.Process.GetCurrentProcess().Id);
        foreach (string f in Directory.GetFiles(real, "*", SearchOption.AllDirectories))
        {
            string to = Path.Combine(root, f.Substring(real.Length + 1));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(f, to, true);
        }
        string script = Path.Combine(root, "劇情腳本", "9_lines.txt");
        File.WriteAllText(script, PlainLine + "\n" + ColourPauseLine + "\n" + ColourFirstLine + "\n");
        scriptId = Directory.GetFiles(Path.GetDirectoryName(script)).Select(Path.GetFileName)
            .OrderBy(n => n, StringComparer.Ordinal).ToList().IndexOf("9_lines.txt");

        bool skip = 遊戲初始化.略過劇情st;
        遊戲初始化.略過劇情st = true;   // else the opening dialogue types on the same typewriter
        EngineHost.ResourcesRoot = root;
        try
        {
            Scenes.StartSinglePlayer();
            字幕打字機 typewriter = Scenes.Get<字幕打字機>("GameUI/字幕打字機");
            EngineHost.StepSeconds(1.5f);   // past 開始選單Script's start
            Assert.True(UnityEngine.Networking.NetworkServer.active);
            return typewriter;
        }
        finally { 遊戲初始化.略過劇情st = skip; EngineHost.ResourcesRoot = real; Directory.Delete(root, true); }
    }

    [Fact]
    public void TypewriterHonoursAPauseInsideAColourSpanAndFinishesTheLine()
    {
        int id;
        字幕打字機 typewriter = LevelTypewriter(out id);

        typewriter.CallScText(id, 1, 0.05f);
        Assert.True(typewriter.打字ing);
        Assert.True(EngineHost.StepUntil(() => !typewriter.打字ing, 600), string.Join("\n", EngineHost.Errors));
        Assert.Equal("ab<color=red>cdef</color>g", typewriter.GetComponent<Text>().text);

        // The next line is accepted.
        typewriter.CallScText(id, 0, 0.01f);
        Assert.True(EngineHost.StepUntil(() => !typewriter.打字ing, 600));
        Assert.Equal(PlainLine, typewriter.GetComponent<Text>().text);

        // A colour tag at the very first character.
        typewriter.CallScText(id, 2, 0.01f);
        Assert.True(EngineHost.StepUntil(() => !typewriter.打字ing, 600));
        Assert.Equal("<color=red>ab</color>cd<color=red>e</color>f", typewriter.GetComponent<Text>().text);
        Assert.Empty(ErrorsOf("字幕打字機"));
    }

    [Fact]
    public void TypewriterSoundsDoNotRepeatWithinARound()
    {
        int id;
        字幕打字機 typewriter = LevelTypewriter(out id);
        AudioSource player = GameObject.Find("SoundPlayer").GetComponent<AudioSource>();
        ComponentHost.ClearSounds();

        typewriter.CallScText(id, 0, 0.01f);
        Assert.True(EngineHost.StepUntil(() => !typewriter.打字ing, 600));

        // With n typing clips the used flags are cleared after every n - 1 plays, and a used clip is
        // not played again before that.
        int round = Resources.LoadAll<AudioClip>("打字機Sd").Length - 1;
        string[] clips = ComponentHost.Sounds.Where(s => s.Source == player).Select(s => s.Clip.name).ToArray();
        Assert.Equal(PlainLine.Length, clips.Length);
        for (int i = 0; i + round <= clips.Length; i += round)
            Assert.True(clips.Skip(i).Take(round).Distinct().Count() == round, "a clip repeats in plays " + i + ".." + (i + round - 1) + ": " + string.Join(",", clips));
    }

    // ---- street lamp LOD (Tool_小路燈LightAndFlareLOD) ----

    [Fact]
    public void StreetLampFadesInByTheCameraDistance()
    {
        遊戲初始化 player = Scenes.StartMatch();
        Transform cam = player.主角Cam.transform;
        EngineHost.StepSeconds(1f);

        Light spot = null, shaftLight = null;
        GameObject lamp = null;
        EngineHost.Build(() =>
        {
            lamp = Scenes.Obj(null, "小路燈");
            lamp.transform.position = cam.position + new Vector3(5f, 0f, 0f);
            GameObject glow = Scenes.Obj(lamp, "發亮", typeof(MeshRenderer));
            glow.GetComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
            spot = Scenes.Obj(glow, "Soptlight (4)", typeof(Light)).GetComponent<Light>();
            shaftLight = Scenes.Obj(lamp, "Light Shafts", typeof(Light), typeof(LightShafts)).GetComponent<Light>();
            // FadeCurve: linear, 0 at the LOD edge to 1 at 20 units inside it.
            lamp.AddComponent<Tool_小路燈LightAndFlareLOD>().FadeCurve = new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));
        });
        EngineHost.StepSeconds(5f);

        // Inside LODdistance[0] (15) the lamp is on, its intensities eased to the curve at (15 - d) / 20.
        float rate = (15f - Vector3.Distance(cam.position, spot.transform.root.position)) / 20f;
        Assert.True(spot.enabled);
        Assert.InRange(rate, 0.45f, 0.55f);
        Assert.InRange(spot.intensity, 3.44f * rate - 0.05f, 3.44f * rate + 0.05f);
        Assert.InRange(shaftLight.intensity, 0.15f * rate - 0.005f, 0.15f * rate + 0.005f);

        // Walking away and back twice: each approach eases in the same way, from zero.
        float[] eased = new float[2];
        for (int i = 0; i < 2; i++)
        {
            lamp.transform.position = cam.position + new Vector3(40f, 0f, 0f);
            EngineHost.StepSeconds(1f);
            Assert.Equal(0f, spot.intensity);
            lamp.transform.position = cam.position + new Vector3(5f, 0f, 0f);
            EngineHost.StepSeconds(0.3f);
            eased[i] = spot.intensity;
        }
        Assert.Equal(eased[0], eased[1], 4);
        Assert.Empty(ErrorsOf("Tool_小路燈"));
    }

    // ---- local volume fade (fadeLocalVolume) ----

    [Fact]
    public void LocalVolumeFadesToTheEffectsVolume()
    {
        float saved = SoundAndMusicManager.效果音Volume;
        try
        {
            Scenes.Start();
            EngineHost.Step(2);
            // The settings panel's effects slider set to one half.
            Transform slider = GameObject.Find("MenuCanvas").transform.Find("設定選單/Label_音量大小/特效音/Scrollbar");
            slider.GetComponent<Scrollbar>().value = 0.5f;
            slider.GetComponent<SoundAndMusicManager>().設定效果音();
            Assert.Equal(0.5f, SoundAndMusicManager.效果音Volume);

            AudioSource source = null;
            fadeLocalVolume fade = null;
            EngineHost.Build(() =>
            {
                GameObject ambience = Scenes.Obj(null, "環境音", typeof(AudioSource));
                source = ambience.GetComponent<AudioSource>();
                source.volume = 0f;
                fade = ambience.AddComponent<fadeLocalVolume>();
                fade.isfading = true;
            });
            EngineHost.StepSeconds(3f);
            Assert.InRange(source.volume, 0.49f, 0.51f);

            fade.isfading = false;
            EngineHost.StepSeconds(3f);
            Assert.InRange(source.volume, 0f, 0.01f);
        }
        finally { SoundAndMusicManager.效果音Volume = saved; }
    }

    // ---- tea house build change (SuChaBuiltChange) ----

    [Fact]
    public void TeaHouseAddsOnePrefabCopyPerChild()
    {
        Scenes.Start();
        GameObject prefab = EngineHost.NewPrefab("素茶屋換裝");
        prefab.AddComponent<MeshRenderer>();
        GameObject house = null;
        SuChaBuiltChange change = null;
        EngineHost.Build(() =>
        {
            house = Scenes.Obj(null, "素茶屋_001");
            Scenes.Obj(house, "屋頂", typeof(MeshRenderer)).transform.localPosition = new Vector3(0f, 3f, 0f);
            Scenes.Obj(house, "牆", typeof(MeshRenderer)).transform.localPosition = new Vector3(2f, 0f, 1f);
            change = house.AddComponent<SuChaBuiltChange>();
            change.enabled = false;
            change.prefab = prefab;
        });

        // OnEnable runs in a worker, so an endless loop fails the test instead of hanging the run.
        var worker = new Thread(() => change.enabled = true) { IsBackground = true };
        worker.Start();
        bool returned = worker.Join(3000);
        if (!returned) { worker.Abort(); worker.Join(3000); }
        Assert.True(returned, "OnEnable did not return; children so far: " + house.transform.childCount);

        Assert.Equal(4, house.transform.childCount);
        for (int i = 0; i < 2; i++)
        {
            Transform copy = house.transform.GetChild(2 + i);
            Assert.Equal("素茶屋", copy.name);
            Assert.NotNull(copy.GetComponent<MeshRenderer>());
            Assert.Equal(house.transform.GetChild(i).localPosition, copy.localPosition);
        }
    }

    // ---- investigation puzzle (開始解謎) ----

    /// <summary>An investigation point as the level scene lays it out (barrier group → 調查君 → 開始解謎, FollowTag)
    /// and an investigating player whose Player_Sync_障壁 relays the step.</summary>
    static 開始解謎 BuildPuzzle()
    {
        開始解謎 puzzle = null;
        EngineHost.Build(() =>
        {
            GameObject group = Scenes.Obj(null, "障壁群");
            GameObject barrier = Scenes.Obj(group, "障壁");
            barrier.tag = "障壁點_P1";
            Scenes.Obj(barrier, "障礙物1(上)", typeof(Animator));
            Scenes.Obj(barrier, "障礙物1(下)", typeof(Animator));
            GameObject point = Scenes.Obj(group, "調查君", typeof(Animator));
            var sc = point.AddComponent<調查君Sc>();
            GameObject panel = Scenes.UI(point, "解謎面板", typeof(Canvas));
            GameObject circuit = Scenes.UI(panel, "電流", typeof(Animator));
            Scenes.Obj(point, "FollowTag", typeof(AudioSource));
            sc.START = Scenes.Obj(point, "START", typeof(Animator));
            sc.EXIT = Scenes.Obj(point, "EXIT", typeof(Animator));

            GameObject player = Scenes.Obj(null, "Player", typeof(UnityEngine.Networking.NetworkIdentity), typeof(Player_Sync_障壁));
            sc.CameraTmp = Scenes.Obj(player, "主角Camera", typeof(Camera)).GetComponent<Camera>();

            GameObject game = Scenes.Obj(point, "開始解謎");
            puzzle = game.AddComponent<開始解謎>();
            puzzle.enabled = false;
            puzzle.Timer = Scenes.UI(panel, "Timer", typeof(Text)).GetComponent<Text>();
            puzzle.Timer.text = "20";
            puzzle.GameCtrlAnimator = circuit.GetComponent<Animator>();
            puzzle.GameCtrlAnimator.AddParameter("圈圈階段", AnimatorControllerParameterType.Int);
            puzzle.key1 = new[] { KeyCode.E, KeyCode.S, KeyCode.D, KeyCode.F };
            puzzle.key2 = new[] { KeyCode.Keypad8, KeyCode.Keypad4, KeyCode.Keypad5, KeyCode.Keypad6 };
            puzzle.游標 = new[] { Scenes.UI(panel, "游標1", typeof(Image)).GetComponent<Image>(), Scenes.UI(panel, "游標2", typeof(Image)).GetComponent<Image>() };
            puzzle.錯誤sd = AudioClip.Create("錯誤", 4410, 1, 44100, false);
        });
        return puzzle;
    }

    [Fact]
    public void PuzzleStepAdvancesWhenThePartnerKeyFollowsWithinTheWindow()
    {
        Scenes.Start();
        開始解謎 puzzle = BuildPuzzle();
        Animator ctrl = puzzle.GameCtrlAnimator;
        EngineHost.Step(2);
        puzzle.enabled = true;   // START pressed (調查君Sc.Update)
        EngineHost.Step(2);

        // Player 1 presses the step's key, player 2 the partner key 0.3 s later (the window is 0.5 s):
        // the step advances.
        EngineHost.TapKey(KeyCode.E);
        EngineHost.StepSeconds(0.3f);
        EngineHost.TapKey(KeyCode.Keypad8);
        EngineHost.Step(1);
        Assert.Equal(1, ctrl.GetInteger("圈圈階段"));

        // During the 0.5 s lock that follows, a key press opens no window: the partner key after the
        // lock does not complete the step.
        EngineHost.StepSeconds(0.3f);
        EngineHost.TapKey(KeyCode.S);
        EngineHost.StepSeconds(0.3f);
        EngineHost.TapKey(KeyCode.Keypad4);
        EngineHost.Step(1);
        Assert.Equal(1, ctrl.GetInteger("圈圈階段"));
        Assert.Empty(ErrorsOf("開始解謎"));
    }
}
