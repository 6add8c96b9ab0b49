// The host's scenes: what the Unity editor's scene files and prefabs would hold, built as objects
// for the engine stand-in. Scene 0 is the menu, scene 1 the level; the player prefab is spawned by
// the network manager. Only what the scripts look up is built.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityStandIn;

public static partial class Scenes
{
    public const string LevelName = "Level";
    public static GameObject PlayerPrefab;
    // The network manager's inspector flag DemoVercheck (the demo build), for StartDemo.
    static bool demoBuild;

    // The game's static fields as a fresh process has them. The game keeps state in statics across
    // scene loads (pause, monster counts, singletons...) and the tests share one process, so Start
    // puts these back.
    static readonly KeyValuePair<FieldInfo, object>[] freshStatics = typeof(MainMenuStart).Assembly.GetTypes()
        .Where(t => !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .Select(f => new KeyValuePair<FieldInfo, object>(f, f.GetValue(null))).ToArray();

    /// <summary>Resets the engine, registers both scenes and the player prefab, and loads the menu.</summary>
    public static void Start()
    {
        EngineHost.Reset();
        foreach (var s in freshStatics)
            s.Key.SetValue(null, s.Value is Array ? ((Array)s.Value).Clone() : s.Value);
        PlayerPrefab = BuildPlayerPrefab();
        EngineHost.RegisterScene(0, "Menu", BuildMenu);
        EngineHost.RegisterScene(1, LevelName, BuildLevel);
        EngineHost.LoadScene(0);
    }

    /// <summary>Starts the demo build (NetWorkManager_Custom.DemoVercheck set): it goes to single player by itself.</summary>
    public static void StartDemo()
    {
        demoBuild = true;
        try { Start(); } finally { demoBuild = false; }
    }

    // ---- small builders ----
    public static GameObject Obj(GameObject parent, string name, params Type[] components)
    {
        return EngineHost.Child(parent, name, components);
    }

    public static GameObject UI(GameObject parent, string name, params Type[] components)
    {
        return EngineHost.Child(parent, name, new[] { typeof(RectTransform) }.Concat(components).ToArray());
    }

    /// <summary>A menu button as the scripts expect it: Image, Animator, Button, MainMenuEventTriggerCtrl, highlight image as child 0.</summary>
    public static GameObject MenuButton(GameObject parent, string name, int group = 0, bool withButton = true)
    {
        GameObject b = UI(parent, name, typeof(Image), typeof(Animator));
        UI(b, "Highlighted", typeof(Image));
        if (withButton) b.AddComponent<Button>();
        b.AddComponent<MainMenuEventTriggerCtrl>().GroupID = group;
        return b;
    }

    public static T Get<T>(string path) where T : Component
    {
        GameObject g = GameObject.Find(path);
        return g == null ? null : g.GetComponent<T>();
    }

    /// <summary>What the event system does for a pointer click: the trigger's enter and click, then the button's onClick.</summary>
    public static void Click(GameObject target)
    {
        foreach (MainMenuEventTriggerCtrl c in target.GetComponents<MainMenuEventTriggerCtrl>())
        {
            EngineHost.Call(c, "OnPointerEnter", new object[] { null });
            EngineHost.Call(c, "OnPointerClick", new object[] { null });
        }
        Button b = target.GetComponent<Button>();
        if (b != null && b.isActiveAndEnabled && b.interactable) b.onClick.Invoke();
    }

    /// <summary>A sound source whose volume follows the settings (SoundAndMusicManager, kind Clip).</summary>
    static void Sound(GameObject source, 配音種類 kind)
    {
        var m = source.AddComponent<SoundAndMusicManager>();
        m.配音種類F = kind; m.管理種類F = 管理種類.Clip;
    }

    static AudioClip[] Clips(int n)
    {
        return Enumerable.Range(0, n).Select(i => AudioClip.Create("UISd" + i, 4410, 1, 44100, false)).ToArray();
    }

    /// <summary>The settings panel (設定選單): resolution buttons, volume and sensitivity scrollbars, and a back
    /// button in the group of the 遊戲設定 button that opens it (latching it unlatches 遊戲設定: the panel closes).</summary>
    static GameObject SettingsPanel(GameObject parent, int group, out GameObject back)
    {
        GameObject settings = UI(parent, "設定選單");
        GameObject sizes = UI(settings, "Label_視窗大小");
        foreach (string n in new[] { "Btn_全螢幕", "Btn_1366x768", "Btn_1280x720" })
            MenuButton(sizes, n, 5).AddComponent<ReturnMyName>();
        GameObject volumes = UI(settings, "Label_音量大小");
        GameObject sens = UI(settings, "Label_鏡頭靈敏度");
        foreach (string n in new[] { "背景音", "特效音", "滑鼠", "搖桿" })
        {
            var m = UI(UI(n.Length == 3 ? volumes : sens, n), "Scrollbar", typeof(Scrollbar)).AddComponent<SoundAndMusicManager>();
            m.配音種類F = 配音種類.管理者; m.管理種類F = 管理種類.Scrollbar;
        }
        back = MenuButton(settings, "返回", group);
        // Off until MainMenuStart opens the panel and enables it, so its OnEnable latches the saved
        // resolution after the buttons' own OnEnable has cleared their latches.
        settings.AddComponent<設定選單>().enabled = false;
        settings.SetActive(false);
        return settings;
    }

    // ---- scene 0: the menu ----
    static void BuildMenu()
    {
        GameObject canvas = UI(null, "MenuCanvas", typeof(Canvas));
        GameObject ui1 = UI(canvas, "UI1", typeof(Image), typeof(Animator));
        UI(ui1, "透明遮罩", typeof(Image));
        GameObject single = MenuButton(ui1, "單人模式");
        GameObject online = MenuButton(ui1, "連線模式");
        GameObject sub1 = UI(online, "子UI_1");
        GameObject internet = MenuButton(sub1, "網際網路", 1);
        GameObject wait = MenuButton(sub1, "等待連線", 1);
        GameObject join = MenuButton(sub1, "連接房間", 1);
        GameObject back1 = MenuButton(sub1, "返回");   // in the group of 連線模式, which opened it
        UI(sub1, "區網IP", typeof(Text), typeof(UI_IP顯示));
        GameObject sub2 = UI(online, "子UI_2_輸入IP");
        GameObject ipField = UI(sub2, "請輸入IP", typeof(Image));
        UI(ipField, "Text", typeof(Text));
        GameObject ok = MenuButton(sub2, "確定", 2);
        GameObject back2 = MenuButton(sub2, "返回", 2);
        // The room finder: its join button is clickable only once a room name is shown.
        GameObject room = UI(sub2, "房間");
        UI(room, "RoomName", typeof(Text));
        UI(room, "加入", typeof(Image), typeof(Button), typeof(判斷有沒有找到房間));
        sub2.SetActive(false);
        MenuButton(ui1, "遊戲設定", 0, false);
        GameObject quit = MenuButton(ui1, "離開遊戲");

        GameObject back3;
        GameObject settings = SettingsPanel(canvas, 0, out back3);

        UI(canvas, "請按任意鍵開始遊戲", typeof(Text));
        GameObject black = UI(canvas, "黑頻", typeof(Image), typeof(Animator));
        GameObject banner = UI(canvas, "Banner", typeof(Image), typeof(Animator));
        GameObject bk = UI(canvas, "bk", typeof(Image), typeof(Animator));
        GameObject connect = UI(canvas, "ConnectState", typeof(Image), typeof(Animator));
        connect.GetComponent<Animator>().enabled = false;
        foreach (GameObject g in new[] { black, banner, bk }) g.GetComponent<Animator>().enabled = false;
        black.GetComponent<Image>().enabled = false;

        var menu = canvas.AddComponent<MainMenuStart>();
        menu.UISd = Clips(5);
        menu.黑頻UI = black.GetComponent<Animator>();
        menu.Banner = banner.GetComponent<Animator>();
        menu.bk = bk.GetComponent<Animator>();
        menu.設定選單 = settings;
        menu.子UI_1 = sub1;
        menu.子UI_2 = sub2;
        menu.ConnectState = connect.GetComponent<Animator>();

        Sound(Obj(null, "SoundPlayer", typeof(AudioSource), typeof(AudioListener)), 配音種類.效果音);
        Sound(Obj(null, "MenuBGM", typeof(AudioSource)), 配音種類.背景音);
        Obj(null, "場景");

        Button[] buttons = new[] { single, online, internet, wait, join, back1, ok, back2, back3, quit }
            .Select(g => g.GetComponent<Button>() ?? g.AddComponent<Button>()).ToArray();
        GameObject cam = Obj(null, "Main Camera", typeof(Camera));
        cam.tag = "MainCamera";
        var tmp = cam.AddComponent<NtMgrObjTmp>();
        tmp.黑頻 = black; tmp.UI1 = ui1; tmp.UI2 = sub1; tmp.UI3 = sub2; tmp.UI4 = settings;
        tmp.bt = buttons;

        if (NetworkManager.singleton == null)
        {
            GameObject mgr = Obj(null, "NetworkManager");
            mgr.tag = "NtMgr";
            var nm = mgr.AddComponent<NetWorkManager_Custom>();
            // The first menu's own references (inspector); after a reload loadButtonFix takes them from NtMgrObjTmp.
            nm.黑頻 = black.GetComponent<Animator>();
            nm.UI1 = ui1; nm.UI2 = sub1; nm.UI3 = sub2; nm.UI4 = settings;
            nm.bt = buttons.ToArray();
            nm.DemoVercheck = demoBuild;
            nm.playerPrefab = PlayerPrefab;
            nm.onlineScene = LevelName;
            // The buttons' click events as the menu scene sets them (the first scene gets no
            // OnLevelWasLoaded, so loadButtonFix wires them only after a return to the menu).
            UnityEngine.Events.UnityAction[] handlers = { nm.單人模式, nm.連線模式, nm.網際網路, nm.SetBool等待連線,
                nm.連接房間, nm.返回1, nm.SetBool確定連接, nm.返回2, nm.返回3, nm.離開遊戲 };
            for (int i = 0; i < handlers.Length; i++) buttons[i].onClick.AddListener(handlers[i]);
            nm.offlineScene = "Menu";
        }
    }
}

public static partial class Scenes
{
    /// <summary>Starts a single-player game as the example does and steps until the local player is spawned.</summary>
    public static 遊戲初始化 StartSinglePlayer()
    {
        Start();
        EngineHost.StepSeconds(2.5f);
        EngineHost.TapKey(KeyCode.Space);
        EngineHost.StepSeconds(2f);
        Click(GameObject.Find("MenuCanvas/UI1/單人模式"));
        EngineHost.StepUntil(() => Program.LocalPlayer() != null, 600);
        return Program.LocalPlayer();
    }

    /// <summary>In the lobby: READY, then steps until the match has started (the player's CharMove and camera on).</summary>
    public static 遊戲初始化 StartMatch()
    {
        遊戲初始化 player = StartSinglePlayer();
        EngineHost.StepSeconds(0.5f);
        Click(GameObject.Find("GameUI/選角介面/UIGroup/準備完成"));
        EngineHost.StepUntil(() => player.Charmov.gameObject.activeInHierarchy && player.主角Cam.activeInHierarchy, 600);
        EngineHost.StepSeconds(1f);
        return player;
    }
}
