// The menu, the settings, online play, the lobby and leaving the game, each run from what
// the engine calls (Start, Update, a button's onClick, the EventTrigger's pointer callbacks) in the
// example's menu (scene 0) and level (scene 1).
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Menu paths are built by appending a child path to this prefix. The trailing slash lets Menu
    /// + "連線模式" name the button directly under MenuCanvas/UI1.
    /// </summary>
    const string Menu = "MenuCanvas/UI1/";
    /// <summary>
    /// Prefix for lobby paths in the level scene, which the tests reach only after
    /// EngineHost.LoadedLevel has become 1.
    /// </summary>
    const string Lobby = "GameUI/選角介面/";

    /// <summary>
    /// Gets past the title for tests that start at the menu. The first test shows a key is ignored
    /// before 2 s, so it waits 2.5 s, taps Space, then gives the menu 2 s to come in before
    /// anything is clicked.
    /// </summary>
    static void PassTitle()
    {
        EngineHost.StepSeconds(2.5f);
        EngineHost.TapKey(KeyCode.Space);
        EngineHost.StepSeconds(2f);
    }

    static MainMenuEventTriggerCtrl Trigger(string path) { return Scenes.Get<MainMenuEventTriggerCtrl>(path); }

    /// <summary>
    /// Looks up clip as an index into the menu's MainMenuStart.UISd array, so an index outside it
    /// throws. It reports whether any sound recorded in ComponentHost.Sounds so far used that clip.
    /// </summary>
    static bool Played(int clip)
    {
        AudioClip c = GameObject.Find("MenuCanvas").GetComponent<MainMenuStart>().UISd[clip];
        return ComponentHost.Sounds.Any(s => s.Clip == c);
    }

    /// <summary>Online: 連線模式 latched, then 連接房間, an address typed into 請輸入IP, and 確定.</summary>
    static void Join(string address)
    {
        // 連線模式 has to be latched first, because its sub-buttons stay disabled until then. The Step
        // after each click lets the latch and the panel change take effect before the next click.
        Scenes.Click(GameObject.Find(Menu + "連線模式"));
        EngineHost.Step();
        Scenes.Click(GameObject.Find(Menu + "連線模式/子UI_1/連接房間"));
        EngineHost.Step();
        // The address is written straight into the Text under 請輸入IP, and 確定 reads it from there.
        Scenes.Get<Text>(Menu + "連線模式/子UI_2_輸入IP/請輸入IP/Text").text = address;
        // After this click the join waits 2 s, calls StartClient, then allows 10 s, as the no-host
        // test times it.
        Scenes.Click(GameObject.Find(Menu + "連線模式/子UI_2_輸入IP/確定"));
    }

    // ---- title and main menu ----
    [Fact]
    public void TitlePassesOnAKeyAfterTwoSecondsAndMenuButtonsLatchOnePerGroup()
    {
        // At 1 s the Space tap falls inside the title's guard, so isPostBack must still be false
        // after one Step.
        Scenes.Start();
        EngineHost.StepSeconds(1f);
        EngineHost.TapKey(KeyCode.Space);
        EngineHost.Step();
        Assert.False(MainMenuStart.isPostBack);                       // the 2 s guard

        // The total is now 2.5 s, so a raw joystick button name counts as the key that passes the
        // title.
        EngineHost.StepSeconds(1.5f);
        EngineHost.SetKey("joystick 1 button 3", true);
        EngineHost.Step();
        EngineHost.SetKey("joystick 1 button 3", false);
        Assert.True(MainMenuStart.isPostBack);
        Assert.False(Scenes.Get<Text>("MenuCanvas/請按任意鍵開始遊戲").enabled);
        Assert.True(Scenes.Get<Image>("MenuCanvas/黑頻").enabled);
        // The black image is on while its animator's 黑頻sw flag is false.
        Assert.False(Scenes.Get<Animator>("MenuCanvas/黑頻").GetBool("黑頻sw"));
        // Passing the title plays UISd[1].
        Assert.True(Played(1));

        EngineHost.StepSeconds(1f);                                    // the banner moves while black
        RectTransform banner = Scenes.Get<RectTransform>("MenuCanvas/Banner");
        // One second after the title is passed, the banner has reached x = 466.5 and the
        // backdrop's alpha is 0.7.
        Assert.Equal(466.5f, banner.localPosition.x, 2);
        Assert.Equal(0.7f, Scenes.Get<Image>("MenuCanvas/bk").color.a, 3);
        Assert.True(Scenes.Get<Animator>("MenuCanvas/UI1").enabled);
        EngineHost.StepSeconds(1.5f);
        Assert.False(Scenes.Get<Image>(Menu + "透明遮罩").enabled);
        Assert.False(Scenes.Get<Image>("MenuCanvas/黑頻").enabled);

        // The online sub-buttons do nothing until 連線模式 is latched.
        GameObject wait = GameObject.Find(Menu + "連線模式/子UI_1/等待連線");
        // Clicking 等待連線 before its parent is latched must neither host nor enable the button, even
        // after 1.5 s.
        Scenes.Click(wait);
        EngineHost.StepSeconds(1.5f);
        Assert.False(NetworkServer.active);
        Assert.False(wait.GetComponent<Button>().enabled);

        // Latching sets both the trigger's lach field and the Animator's lach bool, and fades in
        // HighlightedPic.
        MainMenuEventTriggerCtrl online = Trigger(Menu + "連線模式");
        Scenes.Click(online.gameObject);
        EngineHost.StepSeconds(1f);
        Assert.True(online.lach);
        Assert.True(online.GetComponent<Animator>().GetBool("lach"));
        Assert.True(online.HighlightedPic.color.a > 0.5f);              // fading in
        Assert.True(wait.GetComponent<Button>().enabled && wait.GetComponent<MainMenuEventTriggerCtrl>().enabled);

        // The sub-menu's 返回 lets 連線模式 go: the sub-buttons are off again.
        Scenes.Click(GameObject.Find(Menu + "連線模式/子UI_1/返回"));
        // One Step after 返回 both the latch and the sub-buttons are released.
        EngineHost.Step();
        Assert.False(online.lach);
        Assert.False(wait.GetComponent<Button>().enabled);
        // 連線模式 is latched again so the next click can show 遊戲設定 taking the latch from it within
        // their group.
        Scenes.Click(online.gameObject);
        EngineHost.Step();

        // 遊戲設定 latches in the same group: 連線模式 lets go, the settings panel opens; its 返回 closes it.
        GameObject panel = GameObject.Find("MenuCanvas").GetComponent<MainMenuStart>().設定選單;
        Scenes.Click(GameObject.Find(Menu + "遊戲設定"));
        EngineHost.Step();
        Assert.False(online.lach);
        Assert.True(panel.activeSelf && panel.GetComponent<設定選單>().enabled);
        Assert.False(wait.GetComponent<Button>().enabled);
        Scenes.Click(GameObject.Find("MenuCanvas/設定選單/返回"));
        EngineHost.Step();
        Assert.False(Trigger(Menu + "遊戲設定").lach);
        Assert.False(panel.activeSelf);
        // This checks every engine error, not only one class's errors as the level tests do.
        Assert.Empty(EngineHost.Errors);
    }

    // ---- settings ----
    [Fact]
    public void SettingsSaveAndApplyResolutionVolumesAndSensitivities()
    {
        Scenes.Start();
        // On a first start the defaults are written: the 初次載入遊戲 flag becomes 1, the screen is 1366
        // x 768 full screen, and each of the four volume and sensitivity keys is 1.
        EngineHost.Step();                                             // first start: the defaults
        Assert.Equal(1, PlayerPrefs.GetInt("初次載入遊戲"));
        Assert.Equal(1366, Screen.width);
        Assert.Equal(768, Screen.height);
        Assert.True(Screen.fullScreen);
        foreach (string k in new[] { "背景音量", "效果音量", "滑鼠靈敏度", "搖桿靈敏度" }) Assert.Equal(1f, PlayerPrefs.GetFloat(k));
        Assert.Equal(1f, Scenes.Get<AudioSource>("MenuBGM").volume);  // the music plays from the first frame
        PassTitle();

        Scenes.Click(GameObject.Find(Menu + "遊戲設定"));
        EngineHost.Step();
        const string panel = "MenuCanvas/設定選單/";
        // The default 全螢幕 setting makes the full-screen button the latched one when the panel
        // opens.
        Assert.True(Trigger(panel + "Label_視窗大小/Btn_全螢幕").lach);   // the saved mode is latched
        // The size button applies at once, with no Step. It sets the screen, saves X解析 = 1280 and
        // 全螢幕 = 0, and releases the full-screen latch.
        Scenes.Click(GameObject.Find(panel + "Label_視窗大小/Btn_1280x720"));
        Assert.Equal(1280, Screen.width);
        Assert.Equal(720, Screen.height);
        Assert.False(Screen.fullScreen);
        Assert.Equal(1280, PlayerPrefs.GetInt("X解析"));
        Assert.Equal(0, PlayerPrefs.GetInt("全螢幕"));
        Assert.False(Trigger(panel + "Label_視窗大小/Btn_全螢幕").lach);
        // A full-screen switch made outside the game is undone within one Step, back to the saved
        // 1280 windowed mode.
        Screen.fullScreen = true;                                      // switched outside the game:
        EngineHost.Step();                                             // the saved mode comes back
        Assert.False(Screen.fullScreen);
        Assert.Equal(1280, Screen.width);

        // The sliders' value-changed events (inspector) call the managers' setters.
        var sliders = new[] { "Label_音量大小/背景音", "Label_音量大小/特效音", "Label_鏡頭靈敏度/滑鼠", "Label_鏡頭靈敏度/搖桿" }
            .Select(n => Scenes.Get<SoundAndMusicManager>(panel + n + "/Scrollbar")).ToArray();
        Assert.All(sliders, m => Assert.Equal(1f, m.GetComponent<Scrollbar>().value));   // show the first run's values
        float[] values = { 0.25f, 0.5f, 0.3f, 0.7f };
        for (int i = 0; i < 4; i++) sliders[i].GetComponent<Scrollbar>().value = values[i];
        // Setting Scrollbar.value here is followed by calling each setter directly, standing in
        // for the value-changed event. The setters read the bar's value and save or apply it.
        sliders[0].設定背景音(); sliders[1].設定效果音(); sliders[2].設定滑鼠靈敏度(); sliders[3].設定搖桿靈敏度();
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("背景音量"));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("效果音量"));
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("滑鼠靈敏度"));
        // The joystick sensitivity is checked through its static field, the others through
        // PlayerPrefs.
        Assert.Equal(0.7f, SoundAndMusicManager.靈敏度_JoyStick);
        EngineHost.StepSeconds(2.1f);                                  // the sources resync every second
        Assert.Equal(0.25f, Scenes.Get<AudioSource>("MenuBGM").volume);
        Assert.Equal(0.5f, Scenes.Get<AudioSource>("SoundPlayer").volume);

        // A restart (a new process's statics, the saved values kept): the sensitivities are read back
        // and their bars show them.
        SoundAndMusicManager.靈敏度_Mouse = SoundAndMusicManager.靈敏度_JoyStick = 1f;
        EngineHost.LoadScene(0);
        EngineHost.Step();
        Assert.Equal(0.3f, SoundAndMusicManager.靈敏度_Mouse);
        Assert.Equal(0.7f, SoundAndMusicManager.靈敏度_JoyStick);
        Scenes.Click(GameObject.Find(Menu + "遊戲設定"));
        EngineHost.Step();
        // Compares the two bars' values as a sequence, mouse then joystick.
        Assert.Equal(new[] { 0.3f, 0.7f }, new[] { "滑鼠", "搖桿" }.Select(n => Scenes.Get<Scrollbar>(panel + "Label_鏡頭靈敏度/" + n + "/Scrollbar").value));

        // A saved windowed size that no button has: the panel opens with no size latched.
        PlayerPrefs.SetInt("X解析", 1024);
        Scenes.Click(GameObject.Find(panel + "返回"));
        EngineHost.Step();
        Scenes.Click(GameObject.Find(Menu + "遊戲設定"));
        EngineHost.Step();
        Assert.False(Trigger(panel + "Label_視窗大小/Btn_1280x720").lach);
        Assert.Empty(EngineHost.Errors);
    }

    // ---- online play ----
    [Fact]
    public void WaitingForAPlayerHostsOnPort7777AndTheLobbyShowsTheHost()
    {
        Scenes.Start();
        PassTitle();
        // The menu shows this machine's LAN address, which here is 127.0.0.1.
        Assert.Equal("區網IP：127.0.0.1", Scenes.Get<Text>(Menu + "連線模式/子UI_1/區網IP").text);
        Scenes.Click(GameObject.Find(Menu + "連線模式"));
        EngineHost.Step();
        Scenes.Click(GameObject.Find(Menu + "連線模式/子UI_1/等待連線"));
        EngineHost.Step();
        // Right after 等待連線 the screen starts fading to black and the server is not active yet. The
        // local player then appears within 120 steps.
        Assert.True(Scenes.Get<Image>("MenuCanvas/黑頻").enabled);    // fades, hosts a second later
        Assert.False(NetworkServer.active);
        Assert.True(EngineHost.StepUntil(() => Program.LocalPlayer() != null, 120));

        Assert.True(NetworkServer.active);
        Assert.Equal(7777, NetworkManager.singleton.networkPort);
        Assert.False(NetWorkManager_Custom.單機);
        // Hosting loads level 1 as a networked game, not a single-player one, on port 7777.
        Assert.Equal(1, EngineHost.LoadedLevel);
        EngineHost.StepSeconds(2.5f);
        // After 2.5 s the lobby shows the host message, with the player's own IP on the left and
        // the right side still PREPARE.
        Assert.True(GameObject.Find(Lobby + "Sync_HostPlayerMessage") != null);
        string ip = Program.LocalPlayer().GetComponent<UI_SyncMessage>().LocalIPAddress();
        Assert.Equal(ip, Scenes.Get<Text>(Lobby + "Sync_HostPlayerMessage/L_IPAddress").text);
        Assert.Equal("已連線", Scenes.Get<Text>(Lobby + "Sync_HostPlayerMessage/L_IPAddress/L_IPState").text);
        Assert.Equal("PREPARE", Scenes.Get<Text>(Lobby + "Sync_HostPlayerMessage/R_IPAddress/R_IPState").text);

        // READY alone does not start a two-player match.
        Scenes.Click(GameObject.Find(Lobby + "UIGroup/準備完成"));
        // After READY only the right state turns READY. The local player's Charmov stays inactive,
        // so no match starts with one player.
        EngineHost.StepSeconds(3f);
        Assert.Equal("READY", Scenes.Get<Text>(Lobby + "Sync_HostPlayerMessage/R_IPAddress/R_IPState").text);
        Assert.Equal("作戰準備完成", Scenes.Get<Text>(Lobby + "Sync_SumState/Text").text);
        Assert.False(Program.LocalPlayer().Charmov.gameObject.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void JoiningTheTypedAddressConnectsToTheHostThere()
    {
        Scenes.Start();
        PassTitle();
        // The other player's game: a host on this machine, port 7777 (started in this process).
        GameObject other = new GameObject("OtherPlayersGame");
        other.SetActive(false);                                        // not the game's manager
        var host = other.AddComponent<NetworkManager>();
        host.networkAddress = "localhost";
        host.networkPort = 7777;
        host.playerPrefab = EngineHost.NewPrefab("OtherPlayer");
        host.playerPrefab.AddComponent<NetworkIdentity>();
        host.StartHost();

        Join("127.0.0.1");
        EngineHost.Step();
        // GameObject.Find skips inactive objects, so a null here means the 子UI_1 panel was hidden.
        Assert.False(GameObject.Find(Menu + "連線模式/子UI_1") != null);   // the address panel instead
        Button room = Scenes.Get<Button>(Menu + "連線模式/子UI_2_輸入IP/房間/加入");
        // The room's 加入 button stays non-interactable until RoomName holds an address, and becomes
        // interactable one Step after it does.
        Assert.False(room.interactable);                               // the room finder: none shown yet
        Scenes.Get<Text>(Menu + "連線模式/子UI_2_輸入IP/房間/RoomName").text = "127.0.0.1";
        EngineHost.Step();
        Assert.True(room.interactable);
        Assert.True(Scenes.Get<Animator>("MenuCanvas/ConnectState").enabled);
        Assert.True(Scenes.Get<Image>(Menu + "透明遮罩").enabled);
        Assert.True(EngineHost.StepUntil(() => Program.LocalPlayer() != null, 200));
        Assert.Equal("127.0.0.1", NetworkManager.singleton.networkAddress);
        Assert.Equal(7777, NetworkManager.singleton.networkPort);
        Assert.Equal(1, EngineHost.LoadedLevel);
        // The connection stays up past the 10 s limit, so level 1 stays loaded.
        EngineHost.StepSeconds(11f);                                   // connected: no time-out
        Assert.Equal(1, EngineHost.LoadedLevel);
        Assert.NotNull(Program.LocalPlayer());
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AJoinThatFindsNoHostGoesBackToTheMenuAfterTenSeconds()
    {
        Scenes.Start();
        PassTitle();
        GameObject canvas = GameObject.Find("MenuCanvas");
        Join("127.0.0.1");
        EngineHost.StepSeconds(11.5f);                                 // 2 s, StartClient, then 10 s
        // At 11.5 s the client is active but no player has been spawned, and the menu canvas still
        // exists.
        Assert.True(canvas != null);
        Assert.True(NetworkClient.active);
        Assert.Null(Program.LocalPlayer());
        // Unity's overloaded == treats a destroyed object as null. The reference held since before
        // the join therefore compares null once level 0 has been reloaded.
        EngineHost.StepSeconds(1f);
        Assert.True(canvas == null);                                   // level 0 loaded again
        Assert.Equal(0, EngineHost.LoadedLevel);
        // The reloaded menu skips the title, so its prompt text is disabled.
        Assert.False(Scenes.Get<Text>("MenuCanvas/請按任意鍵開始遊戲").enabled);
        Assert.Empty(EngineHost.Errors);
    }

    // ---- lobby ----
    [Fact]
    public void ReadyInTheLobbyStartsTheSinglePlayerMatch()
    {
        遊戲初始化 player = Scenes.StartSinglePlayer();
        EngineHost.StepSeconds(0.5f);
        // GameObject.Find returns null here because single player has no host message. The
        // character choice starts latched and the state reads as preparing.
        Assert.False(GameObject.Find(Lobby + "Sync_HostPlayerMessage") != null);   // single player
        Assert.True(Trigger(Lobby + "UIGroup/選擇角色").lach);
        Text state = Scenes.Get<Text>(Lobby + "Sync_SumState/Text");
        Assert.Equal("作戰準備中.......", state.text);
        // In single player the local player's name ends with ♥ and the local address.
        Assert.EndsWith("♥127.0.0.1", player.name);

        Scenes.Click(GameObject.Find(Lobby + "UIGroup/準備完成"));
        // Two Steps after READY the character-choice latch is released and the state and bottom
        // picture switch to ready.
        EngineHost.Step(2);
        Assert.False(Trigger(Lobby + "UIGroup/選擇角色").lach);
        Assert.Equal("作戰準備完成", state.text);
        Assert.Equal("準備完成", Scenes.Get<Image>(Lobby + "RightMessage/ButtomPic").sprite.name);
        EngineHost.StepSeconds(1.5f);
        // At 1.5 s the character is still inactive. It becomes active within 60 more steps, with
        // the camera on and the lobby UI gone.
        Assert.False(player.Charmov.gameObject.activeSelf);           // still fading to black
        Assert.True(EngineHost.StepUntil(() => player.Charmov.gameObject.activeInHierarchy, 60));
        Assert.True(player.主角Cam.activeSelf);
        Assert.False(GameObject.Find(Lobby + "UIGroup") != null);
        Assert.True(GameObject.Find("BGMPlayer") != null && GameObject.Find("Map") != null);
        Assert.True(GameObject.Find("GameUI/遊戲中UI") != null);
        // Once the match starts, the SoundPlayer's AudioListener is off.
        Assert.False(Scenes.Get<AudioListener>("SoundPlayer").enabled);
        EngineHost.StepSeconds(1f);
        GameObject lobby = GameObject.FindGameObjectWithTag("選角介面");
        // A second after the match starts, the lobby's 選擇角色 and CursorCtrl are disabled and the
        // black UI image is off.
        Assert.False(lobby.GetComponent<選擇角色>().enabled);
        Assert.False(lobby.GetComponent<CursorCtrl>().enabled);
        Assert.False(Scenes.Get<Image>("GameUI/黑頻UI").enabled);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AnotherPlayersCopyInTheLobbyDoesNotKeepItScanning()
    {
        遊戲初始化 player = Scenes.StartSinglePlayer();
        Object.Instantiate(Scenes.PlayerPrefab);                      // not local: its animator stays untagged
        EngineHost.StepSeconds(0.5f);
        Assert.EndsWith("♥127.0.0.1", player.name);
        // The local player is renamed after its name got the ♥ suffix. It still being "P1" 0.5 s
        // later shows that nothing renamed it again, even with the extra copy present.
        player.name = "P1";
        EngineHost.StepSeconds(0.5f);
        Assert.Equal("P1", player.name);                               // the scan ended once the local player was found
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void APlayerSpawnedBeforeTheLobbyIsShownFindsItLater()
    {
        // The lobby is deactivated before the copy is spawned, and FindGameObjectWithTag does not
        // return inactive objects. The copy can only get the lobby after it is shown again.
        Scenes.StartSinglePlayer();
        EngineHost.StepSeconds(0.5f);
        GameObject lobby = GameObject.FindGameObjectWithTag("選角介面");
        lobby.SetActive(false);
        UI_SyncMessage copy = Object.Instantiate(Scenes.PlayerPrefab).GetComponent<UI_SyncMessage>();
        EngineHost.Step();
        lobby.SetActive(true);
        EngineHost.StepSeconds(0.2f);
        // Within 0.2 s of reactivation, the copy's 選角介面 field holds that same lobby object.
        Assert.Same(lobby, copy.選角介面);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheDemoBuildStartsSinglePlayerAtOnce()
    {
        // The demo build sets both the DemoVer and 單機 flags. A local player appears within 10
        // steps on port 5555, and play starts with 選擇角色 disabled.
        Scenes.StartDemo();
        EngineHost.Step();
        Assert.True(NetWorkManager_Custom.DemoVer);
        Assert.True(NetWorkManager_Custom.單機);
        Assert.True(EngineHost.StepUntil(() => Program.LocalPlayer() != null, 10));
        Assert.Equal(5555, NetworkManager.singleton.networkPort);
        Assert.True(EngineHost.StepUntil(() => Program.LocalPlayer().Charmov.gameObject.activeInHierarchy, 30));
        Assert.True(Program.LocalPlayer().主角Cam.activeSelf);
        Assert.False(GameObject.FindGameObjectWithTag("選角介面").GetComponent<選擇角色>().enabled);
        EngineHost.StepSeconds(1f);
        Assert.Empty(EngineHost.Errors);
    }

    // ---- leaving ----
    [Fact]
    public void LeavingFromThePauseMenuStopsTheHostAndTheMenuWorksAgain()
    {
        遊戲初始化 player = Scenes.StartMatch();
        // Every object with these tags, plus every object carrying a NetworkIdentity, is collected
        // before leaving. Each one must be destroyed after one Step.
        string[] tags = { "怪物_惡鯊", "MonSterCount_1_開始地區", "MonSterCount_2_懸崖地區", "MonSterCount_3_停車廠區域", "MonSterCount_4_廣場區域" };
        GameObject[] doomed = tags.SelectMany(GameObject.FindGameObjectsWithTag)
            .Concat(Object.FindObjectsOfType<NetworkIdentity>().Select(i => i.gameObject)).ToArray();
        Assert.Contains(player.gameObject, doomed);

        // Cancel pauses the game, and the exit button slides to x = -652.59.
        EngineHost.TapButton("Cancel");                                // pause: the exit button comes on screen
        EngineHost.Step();
        Assert.Equal(-652.59f, GameObject.Find("GameUI/離開").transform.localPosition.x, 2);
        // The click stops the server at once, before any Step runs.
        Scenes.Click(GameObject.Find("GameUI/離開"));
        Assert.False(NetworkServer.active);
        EngineHost.Step();
        Assert.All(doomed, g => Assert.True(g == null));
        Assert.Equal(0, EngineHost.LoadedLevel);
        Assert.False(遊戲初始化.Pusing);                               // the next game starts unpaused,
        Assert.Equal(0, GameStartSetting.MonSterCount_4_Count);         // with no monsters counted yet
        EngineHost.StepSeconds(1f);
        // Back in level 0, neither the title prompt nor the transparent mask is shown after 1 s.
        Assert.False(Scenes.Get<Text>("MenuCanvas/請按任意鍵開始遊戲").enabled);   // no title again
        Assert.False(Scenes.Get<Image>(Menu + "透明遮罩").enabled);

        // The new menu's buttons are wired to the manager again: single player, then 離開遊戲 in the lobby.
        Scenes.Click(GameObject.Find(Menu + "單人模式"));
        Assert.True(EngineHost.StepUntil(() => Program.LocalPlayer() != null, 120));
        EngineHost.StepSeconds(0.5f);
        Scenes.Click(GameObject.Find(Lobby + "UIGroup/離開遊戲"));
        EngineHost.Step();
        Assert.Equal(0, EngineHost.LoadedLevel);
        Assert.False(NetworkServer.active);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Player"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void QuitInTheMenuFadesToBlackThenQuits()
    {
        // 離開遊戲 in the menu first fades to black. The quit request only arrives about a second
        // later.
        Scenes.Start();
        PassTitle();
        Scenes.Click(GameObject.Find(Menu + "離開遊戲"));
        EngineHost.Step(2);
        Assert.True(Scenes.Get<Image>("MenuCanvas/黑頻").enabled);
        Assert.False(Scenes.Get<Animator>("MenuCanvas/黑頻").GetBool("黑頻sw"));
        Assert.False(EngineHost.QuitRequested);
        EngineHost.StepSeconds(1f);
        Assert.True(EngineHost.QuitRequested);
    }
}
