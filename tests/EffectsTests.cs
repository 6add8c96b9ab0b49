// Sound and music, effects and camera feedback, the debug overlay and memory watchdog, pad
// rumble and the editor set-up scripts, each run in the level scene (example/Scenes.Effects.cs) from
// what the engine calls.
using System;
using System.Linq;
using Microsoft.Win32;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CinematicEffects;
using UnityStandIn;
using XftWeapon;
using XInputDotNetPure;
using Xunit;

public class EffectsTests
{
    /// <summary>
    /// Counts every sound recorded so far whose clip has this name, skipping entries with no clip,
    /// so asserts compare against totals that grow over a test.
    /// </summary>
    static int Played(string clip) { return ComponentHost.Sounds.Count(s => s.Clip != null && s.Clip.name == clip); }

    /// <summary>
    /// 4410 samples, mono, at 44100 Hz make a 0.1 s clip; the tests recognise it only by its name.
    /// </summary>
    static AudioClip NewClip(string name) { return AudioClip.Create(name, 4410, 1, 44100, false); }

    /// <summary>What a settings scrollbar's value-changed event does: moves the bar and calls its handler.</summary>
    static void SetVolume(string bar, float value)
    {
        // The Scrollbar and the manager script sit on the same object at this path under GameUI,
        // so the value is in place before the handler is called.
        Transform t = GameObject.Find("GameUI").transform.FindChild("設定選單/Label_音量大小/" + bar + "/Scrollbar");
        t.GetComponent<Scrollbar>().value = value;
        SoundAndMusicManager m = t.GetComponent<SoundAndMusicManager>();
        // Any bar name other than 背景音 calls 設定效果音.
        if (bar == "背景音") m.設定背景音(); else m.設定效果音();
    }

    [Fact]
    public void VolumesBattleMusicAndStateSoundsFollowTheSettingsAndTheFight()
    {
        遊戲初始化 player = Scenes.StartMatch();
        AudioSource sea = Scenes.Get<AudioSource>("環境音/海浪聲"), square = Scenes.Get<AudioSource>("環境音/廣場音樂");
        AudioSource hum = Scenes.Get<AudioSource>("環境音/路燈電流聲");
        Assert.Equal(1f, sea.volume);                       // the first run's saved volumes

        SetVolume("背景音", 0.8f);
        SetVolume("特效音", 0.6f);
        // 2.1 s is ceil(2.1 × 60 − 0.0001) = 126 frames at the default 1/60 s step; the resync is
        // expected to have run within that.
        EngineHost.StepSeconds(2.1f);
        // The sea follows the effect bar and the square music follows the background bar; the
        // third argument is the number of decimal places compared.
        Assert.Equal(0.6f, sea.volume, 3);
        Assert.Equal(0.8f, square.volume, 3);
        Assert.Equal(0f, hum.volume);                       // a local fader keeps its own volume

        EngineHost.TapButton("Cancel");                     // paused: no resync
        EngineHost.Step();
        // The tapped Cancel is released after one frame but leaves 遊戲初始化.Pusing set, so the effect
        // volume changed next is not applied while it stays set.
        Assert.True(遊戲初始化.Pusing);
        SetVolume("特效音", 0.3f);
        EngineHost.StepSeconds(2.1f);
        Assert.Equal(0.6f, sea.volume, 3);
        // A second Cancel unpauses, and the next resync applies the 0.3 set during the pause.
        EngineHost.TapButton("Cancel");
        EngineHost.StepSeconds(2.1f);
        Assert.Equal(0.3f, sea.volume, 3);

        // battle music: in while a hit monster lives, out after
        AudioSource scene = GameObject.Find("BGMPlayer").GetComponent<AudioSource>();
        // One source per battle track; BattkeBGMType indexes this array, so the object must carry
        // at least three.
        AudioSource[] battle = GameObject.Find("BGMPlayer/MajorityBattleBGM").GetComponents<AudioSource>();
        Assert.Equal(0.8f, scene.volume, 3);
        Assert.All(battle, b => Assert.False(b.enabled));
        MajorityBattleBGMCtrl.counterBeHitMonSterCount++;    // as 傷害顯示And怪物AI counts a monster's first hit
        EngineHost.StepSeconds(0.5f);
        // The track is read back rather than forced, so the asserts hold for whichever of 0, 1 or
        // 2 was chosen.
        int track = MajorityBattleBGMCtrl.BattkeBGMType;
        Assert.InRange(track, 0, 2);
        Assert.Equal(0.8f, battle[track].volume, 2);
        Assert.True(battle[track].isPlaying);
        Assert.Single(battle, b => b.enabled);
        Assert.False(scene.enabled);
        // Records how many starts the scene music has so far; an unchanged count two seconds later
        // shows it was not restarted while the fight lasted.
        int sceneStarts = ComponentHost.Sounds.Count(s => s.Source == scene);
        EngineHost.StepSeconds(2f);
        Assert.Equal(sceneStarts, ComponentHost.Sounds.Count(s => s.Source == scene));  // the scene music stays out
        MajorityBattleBGMCtrl.counterBeHitMonSterCount--;
        EngineHost.StepSeconds(0.5f);
        // With the counter back at its earlier value, the type returns to −1 and the scene source
        // plays again at the background volume.
        Assert.Equal(-1, MajorityBattleBGMCtrl.BattkeBGMType);
        Assert.All(battle, b => Assert.False(b.enabled));
        Assert.Equal(0.8f, scene.volume, 2);
        Assert.True(scene.isPlaying);

        // the server's 2-D sound reaches the peers, taking turns over its sources
        a_2DSoundHelpSyncPlayer.sc.PlaySd(1);
        // Two requests for index 1 must give two 任務完成 sounds on different sources; the request for
        // 7 must add none to that count.
        a_2DSoundHelpSyncPlayer.sc.PlaySd(1);
        a_2DSoundHelpSyncPlayer.sc.PlaySd(7);
        var done = ComponentHost.Sounds.Where(s => s.Clip.name == "任務完成").ToList();
        Assert.Equal(2, done.Count);
        Assert.NotSame(done[0].Source, done[1].Source);

        // the state sounds
        Animator anim = player.主角anim;
        AudioSource animSource = anim.GetComponent<AudioSource>();
        // A looping state leaves its clip on the animator's own AudioSource and keeps it playing.
        EngineHost.EnterState<AtkSound>(anim, s => { s.aud = NewClip("揮刀"); s.Loop = true; });
        Assert.True(animSource.isPlaying && animSource.loop && animSource.clip.name == "揮刀");
        // A non-looping one is recorded as a played sound and leaves the source's clip null.
        EngineHost.EnterState<AtkSound>(anim, s => s.aud = NewClip("重擊"));
        Assert.Equal(1, Played("重擊"));
        Assert.Null(animSource.clip);
        EngineHost.EnterState<AudioAPlayInParent>(anim, s => s.aud = NewClip("腳步"));
        Assert.Same(player.Charmov.transform.FindChild("FollowTag").GetComponent<AudioSource>(), ComponentHost.Sounds.Last().Source);
        // ChildPath picks the child of the 配電箱 object whose source plays.
        EngineHost.EnterState<AudioElseAudioSource_Play>(GameObject.Find("配電箱").GetComponent<Animator>(), s => { s.Clip = NewClip("電流"); s.ChildPath = "喇叭"; });
        Assert.Equal("喇叭", ComponentHost.Sounds.Last().Source.name);
        // With delays of 0.1 s and 0.2 s, after 0.15 s (9 frames) only 吼1 has played, and by 0.35
        // s 吼2 has played too; no 震動輔助 flag is set.
        EngineHost.EnterState<陣列音效撥放>(anim, s => { s.撥放次數 = 2; s.startdelay = new[] { 0.1f, 0.2f }; s.aud = new[] { NewClip("吼1"), NewClip("吼2") }; s.震動輔助 = new bool[2]; });
        EngineHost.StepSeconds(0.15f);
        Assert.Equal(new[] { 1, 0 }, new[] { Played("吼1"), Played("吼2") });
        EngineHost.StepSeconds(0.2f);
        Assert.Equal(1, Played("吼2"));
        var sounds = EngineHost.EnterState<陣列音效撥放>(anim, s => { s.撥放次數 = 2; s.startdelay = new[] { 0.1f, 0.2f }; s.aud = new[] { NewClip("吼1"), NewClip("吼2") }; s.震動輔助 = new bool[2]; });
        EngineHost.StepSeconds(0.15f);
        EngineHost.ExitState(anim, sounds);                 // left before the second: nothing more plays
        EngineHost.StepSeconds(0.5f);
        // Running totals: the second entry adds one 吼1 and no 吼2.
        Assert.Equal(new[] { 2, 1 }, new[] { Played("吼1"), Played("吼2") });
        UnityEngine.Object.Instantiate(Scenes.HitEffectPrefab);   // a spawned effect plays its own clip at Start
        EngineHost.Step();
        Assert.Equal(1, Played("擊中音"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void VolumeResyncSkipsMonstersAndAreaMoves()
    {
        Scenes.StartMatch();
        AudioSource sea = Scenes.Get<AudioSource>("環境音/海浪聲");
        GameObject fish = UnityEngine.Object.Instantiate(Scenes.MonsterPrefab("怪物_翻刃魚", "MonSterCount_1_開始地區"));
        // Two frames let the spawned monster's Start run before its volume is read.
        EngineHost.Step(2);
        AudioSource monster = fish.GetComponent<AudioSource>();
        Assert.Equal(1f, monster.volume);                   // set once at Start
        SetVolume("特效音", 0.4f);
        MoveTrigger.isMoving = true;                        // moving between areas: no resync
        EngineHost.StepSeconds(2.1f);
        // Still 1 after 2.1 s, because the 0.4 effect volume is held back while
        // MoveTrigger.isMoving is true.
        Assert.Equal(1f, sea.volume);
        MoveTrigger.isMoving = false;
        EngineHost.StepSeconds(2.1f);
        Assert.Equal(0.4f, sea.volume, 3);
        Assert.Equal(1f, monster.volume);                   // never again on a monster
    }

    [Fact]
    public void ShakesHpFeedbackLampsAndStateEffectsRun()
    {
        遊戲初始化 player = Scenes.StartMatch();
        Animator anim = player.主角anim;
        Camera cam = player.主角Cam.GetComponent<Camera>();

        // 鏡頭晃動 shakes the camera target (震動) off the player and lets it come back
        Transform target = player.transform.FindChild("攝影機追蹤_target"), move = player.Charmov.transform;
        EngineHost.EnterState<鏡頭晃動>(anim, s => s.晃動時間 = 0.5f);
        float most = 0;
        // Thirty frames cover the 0.5 s 晃動時間; the largest offset is kept because a single frame
        // could fall near zero.
        for (int i = 0; i < 30; i++) { EngineHost.Step(); most = Mathf.Max(most, Vector3.Distance(target.position, move.position)); }
        Assert.True(most > 0.02f, "shake " + most);
        EngineHost.StepSeconds(1.5f);
        Assert.False(震動.晃動開關_static);
        Assert.True(Vector3.Distance(target.position, move.position) < 0.01f);

        // 被打震動: a second hit while the first shake runs still leaves the animator where it rests
        Vector3 rest = anim.transform.localPosition;
        // The same instance is entered, left after 3 frames and entered again, like a second hit
        // during the first shake. One second later the local position must equal the saved one
        // exactly.
        var hitShake = EngineHost.EnterState<被打震動>(anim);
        EngineHost.Step(3);
        EngineHost.ExitState(anim, hitShake);
        EngineHost.EnterState(anim, hitShake);
        EngineHost.StepSeconds(1f);
        Assert.Equal(rest, anim.transform.localPosition);

        // the sound array's shakes: the camera's rect (CamEpForRect) and the cutscene camera (震動2)
        Transform cut = GameObject.Find("過場鏡頭").transform;
        Vector3 cutHome = cut.localPosition;
        // One entry for each use震動ID, both with 震動輔助 set. After 0.2 s both the camera rect and the
        // 過場鏡頭 position have moved, and 0.5 s later both are back.
        EngineHost.EnterState<陣列音效撥放>(anim, s => { s.aud = new[] { NewClip("震1") }; s.震動輔助 = new[] { true }; s.use震動ID = 1; });
        EngineHost.EnterState<陣列音效撥放>(anim, s => { s.aud = new[] { NewClip("震0") }; s.震動輔助 = new[] { true }; s.use震動ID = 0; });
        EngineHost.StepSeconds(0.2f);
        // (0, 0, 1, 1) is the full-viewport rect.
        Assert.NotEqual(new Rect(0, 0, 1, 1), cam.rect);
        Assert.True(Vector3.Distance(cut.localPosition, cutHome) > 0.05f);
        EngineHost.StepSeconds(0.5f);
        Assert.Equal(new Rect(0, 0, 1, 1), cam.rect);
        Assert.Equal(cutHome, cut.localPosition);

        // the low-HP vignette and the HP frame follow the HP the shark's hits take (0.05 each)
        LensAberrations lens = cam.GetComponent<LensAberrations>();
        // One frame at full HP gives a vignette red of 21/255.
        EngineHost.Step();
        Assert.Equal(21f / 255f, lens.vignette.color.r, 4);
        Image hpFrame = GameObject.Find("GameUI/遊戲中UI/HP狀態").GetComponent<Image>();
        Collider body = player.Charmov.GetComponent<CapsuleCollider>();
        // Eleven hits take 0.55, so the expected red is (21 + 5 × 500 × 0.55) / 255 = 1396 / 255,
        // above 1; the frame sprite is then HP_黃.
        for (int i = 0; i < 11; i++) PlayerTests.SharkHits(body);
        Assert.Equal((21f + 5 * 500f * 0.55f) / 255f, lens.vignette.color.r, 2);
        Assert.Equal("HP_黃", hpFrame.sprite.texture.name);
        // Six more hits, 17 in all or 0.85 taken, turn the frame to HP_紅.
        for (int i = 0; i < 6; i++) PlayerTests.SharkHits(body);
        Assert.Equal("HP_紅", hpFrame.sprite.texture.name);

        // the lamp flare: brightness by the camera distance, its light off from 85 units
        GameObject flare = GameObject.Find("路燈光暈");
        // At 40 units the expected brightness is 20 / 40 × 2 = 1; waiting 1.1 s (66 frames) lets
        // the lamp script update before it is read.
        flare.transform.position = cam.transform.position + new Vector3(40, 0, 0);
        EngineHost.StepSeconds(1.1f);
        float d = Vector3.Distance(cam.transform.position, flare.transform.position);
        Assert.Equal(20f / d * 2f, flare.GetComponent<LensFlare>().brightness, 2);
        // 90 units is past the 85-unit limit, so the light must be off.
        flare.transform.position = cam.transform.position + new Vector3(90, 0, 0);
        EngineHost.StepSeconds(1.1f);
        Assert.False(flare.GetComponent<Light>().enabled);

        // the flickering lamp goes on and off
        Light flick = GameObject.Find("閃爍路燈/燈光").GetComponent<Light>();
        bool on = false, off = false;
        // Over up to 400 frames, on records a frame with both the light and its flare enabled, and
        // off counts a dark light only after that, so the loop needs on followed by off.
        for (int i = 0; i < 400 && !(on && off); i++) { EngineHost.Step(); on |= flick.enabled && flick.GetComponent<LensFlare>().enabled; off |= on && !flick.enabled; }
        Assert.True(on && off);

        // states: new blade trail, fire trail, particles at a child point, a particle array
        EngineHost.EnterState<新刀軌Play>(anim, s => s.SetAbout = new 新刀軌Play.設定參數 { setvalue = true, latetime = 0.2f });
        EngineHost.StepSeconds(0.1f);
        XWeaponTrail trail = anim.GetComponentInChildren<XWeaponTrail>(true);
        Assert.False(trail.enabled);
        EngineHost.StepSeconds(0.2f);
        Assert.True(trail.enabled);
        // The returned instance is the one the animator holds, so clearing open on it turns 火焰軌跡
        // emission off on the next frame.
        var fire = EngineHost.EnterState<FireTrailEmission>(anim, s => s.open = true);
        EngineHost.Step();
        fire.open = false;
        EngineHost.Step();
        Assert.False(player.火焰軌跡.emission.enabled);
        // Hit effects already in the scene, counted by their PlaySourceAudioClip; AddParticle
        // should add one and the array two.
        int before = UnityEngine.Object.FindObjectsOfType<PlaySourceAudioClip>().Length;
        EngineHost.EnterState<AddParticle>(anim, s => { s.particle = new[] { Scenes.HitEffectPrefab }; s.ChildPath = new[] { "Dower" }; s.UnSetParent = new[] { true }; });
        EngineHost.EnterState<陣列特效撥放>(anim, s => { s.撥放次數 = 2; s.startdelay = new[] { 0f, 0.2f }; s.par = new[] { Scenes.HitEffectPrefab, Scenes.HitEffectPrefab }; });
        EngineHost.StepSeconds(0.3f);
        var sparks = UnityEngine.Object.FindObjectsOfType<PlaySourceAudioClip>();
        Assert.Equal(before + 3, sparks.Length);
        // UnSetParent leaves every spawned effect without a parent, and one of them sits at the
        // Dower child's position.
        Assert.All(sparks, p => Assert.Null(p.transform.parent));
        Assert.Contains(sparks, p => p.transform.position == anim.transform.FindChild("Dower").position);
        // With delays of 0 s and 0.2 s, leaving after 0.1 s lets only the first spawn, so the
        // total becomes before + 4.
        var array = EngineHost.EnterState<陣列特效撥放>(anim, s => { s.撥放次數 = 2; s.startdelay = new[] { 0f, 0.2f }; s.par = new[] { Scenes.HitEffectPrefab, Scenes.HitEffectPrefab }; });
        EngineHost.StepSeconds(0.1f);
        EngineHost.ExitState(anim, array);                  // left before the second: nothing more spawns
        EngineHost.StepSeconds(0.5f);
        Assert.Equal(before + 4, UnityEngine.Object.FindObjectsOfType<PlaySourceAudioClip>().Length);

        // flipbooks, the ice layer, the sky
        Image hitMark = GameObject.Find("GameUI/on人物上_HitSystem/圖").GetComponent<Image>();
        Renderer water = GameObject.Find("水面動畫").GetComponent<Renderer>();
        var frames = new System.Collections.Generic.HashSet<string>();
        var textures = new System.Collections.Generic.HashSet<string>();
        // Over 12 frames the hit mark must show exactly the sprites 1 to 4, and the water must
        // cycle through four textures.
        for (int i = 0; i < 12; i++) { EngineHost.Step(); frames.Add(hitMark.sprite.name); textures.Add(water.material.mainTexture.name); }
        Assert.Equal(new[] { "1", "2", "3", "4" }, frames.OrderBy(f => f));
        Assert.Equal(4, textures.Count);
        EngineHost.Build(() =>                                // flipbooks whose path holds no frames
        {
            Scenes.UI(GameObject.Find("GameUI"), "空圖", typeof(Image)).AddComponent<PlayImageAnimWithAssets>().ResourcesPath = "無圖";
            Scenes.Obj(null, "空水面", typeof(MeshRenderer)).AddComponent<PlayMaterialAnimWithAssets>().ResourcesPath = "無圖";
        });
        // The final Errors check requires that these empty flipbooks raise nothing.
        EngineHost.Step(2);
        // Every MeshRenderer under 冰封區 must carry a second shared material named 冰.
        Assert.All(GameObject.Find("冰封區").GetComponentsInChildren<MeshRenderer>(), r => Assert.Equal("冰", r.sharedMaterials[1].name));
        float rot = RenderSettings.skybox.GetFloat("_Rotation");
        EngineHost.StepSeconds(1f);
        // _Rotation is expected to grow by 2 per second, compared to one decimal place.
        Assert.Equal(rot + 2f, RenderSettings.skybox.GetFloat("_Rotation"), 1);

        // the damage number counts up and drops at once; the combo counter shows HIT / FINISH digits
        GameObject number = UnityEngine.Object.Instantiate(Scenes.DamageNumberPrefab);
        number.GetComponent<數字特效>().數字 = 250;
        EngineHost.Step(3);
        Text numText = number.GetComponentInChildren<Text>();
        // Three frames in, the number has counted only part way; after 2 s it reads 250.
        Assert.InRange(int.Parse(numText.text), 1, 200);
        EngineHost.StepSeconds(2f);
        Assert.Equal("250", numText.text);
        // A lower target shows on the next frame instead of counting down.
        number.GetComponent<數字特效>().數字 = 10;
        EngineHost.Step();
        Assert.Equal("10", numText.text);
        GameObject counter = UnityEngine.Object.Instantiate(Scenes.HitCounterPrefab);
        var hits = counter.GetComponent<Hit數字控制>();
        // 47 gives Hit_7 then Hit_4, so the first image holds the ones digit; the tens image must
        // be enabled.
        hits.HitCount = 47;
        EngineHost.Step();
        Assert.Equal(new[] { "Hit_7", "Hit_4" }, hits.CountArr.Select(i => i.sprite.name));
        Assert.True(hits.CountArr[1].enabled);
        // HitFinished switches the digits to the Finish_ sprites and the State image under mo to
        // FINISH.
        hits.HitFinished = true;
        EngineHost.Step();
        Assert.Equal(new[] { "Finish_7", "Finish_4" }, hits.CountArr.Select(i => i.sprite.name));
        Assert.Equal("FINISH", counter.transform.FindChild("mo/State").GetComponent<Image>().sprite.name);
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// The registry key and value the overlay reads the memory figure from; HelperWritesMemory
    /// writes there and the finally block removes the value.
    /// </summary>
    const string MemoryKey = @"SOFTWARE\obvarel\IOR ver 0.0.0.5 Alpha x64", MemoryValue = "memory_h1468210564";

    /// <summary>What the memory helper program does: writes the used memory (KB) to its registry value.</summary>
    static void HelperWritesMemory(long kb)
    {
        // CreateSubKey opens the key or creates it, so the first write works too; the figure is
        // stored as a decimal string of kilobytes.
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(MemoryKey)) key.SetValue(MemoryValue, kb.ToString());
    }

    [Fact]
    public void DebugOverlayShowsLodFpsAndMemoryAndClearsGarbageOverTheLimit()
    {
        // The finally block removes the value even when an assert fails; DeleteValue with false
        // does not throw if it is already gone.
        try
        {
            Scenes.StartMatch();
            // Starting the match must record the opening of an .exe under the game's Resources
            // folder.
            Assert.Contains(EngineHost.OpenedUrls, u => u.StartsWith(Application.dataPath + "/Resources/") && u.EndsWith(".exe"));
            Text tx = Scenes.Get<Text>("GameDetalMessage/Text");
            Assert.Equal("", tx.text);

            HelperWritesMemory(2048000);
            // F12 turns the overlay on; 1.5 s later it shows the 60 FPS of the 1/60 s step and the
            // 2048000 KB just written.
            EngineHost.TapKey(KeyCode.F12);
            EngineHost.StepSeconds(1.5f);
            Assert.StartsWith("Vertex：2000 / 2000　　LOD-Rate： 100%\nFPS ：60   Memory Using ：2048000 KBytes.", tx.text);
            // A second F12 empties the text; 2048000 KB stays under the limit, so nothing is
            // unloaded.
            EngineHost.TapKey(KeyCode.F12);
            EngineHost.StepSeconds(1.5f);
            Assert.Equal("", tx.text);
            Assert.Equal(0, EngineHost.UnloadUnusedAssetsCalls);

            // 5000000 KB is over the limit, so one unload must happen on the next frame.
            HelperWritesMemory(5000000);
            EngineHost.Step();
            Assert.Equal(1, EngineHost.UnloadUnusedAssetsCalls);
            EngineHost.StepSeconds(15.5f);                 // 10 s, then every 5 s while still over
            Assert.Equal(2, EngineHost.UnloadUnusedAssetsCalls);
            HelperWritesMemory(1000);                      // the wait under way ends with one more, then it stops
            EngineHost.StepSeconds(5f);
            // The count taken here must stay the same over the next 10 s.
            int calls = EngineHost.UnloadUnusedAssetsCalls;
            EngineHost.StepSeconds(10f);
            Assert.Equal(calls, EngineHost.UnloadUnusedAssetsCalls);
            Assert.Empty(EngineHost.Errors);
        }
        finally
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(MemoryKey)) key.DeleteValue(MemoryValue, false);
        }
    }

    [Fact]
    public void ShakeRumblesTheFirstConnectedPadAndStopsIt()
    {
        遊戲初始化 player = Scenes.StartMatch();
        // Only pad Two is connected; the shake must rumble it and leave One at rest.
        GamePad.Connect(PlayerIndex.Two, true);
        EngineHost.StepSeconds(2.1f);                      // two polls: found and seen connected
        EngineHost.EnterState<鏡頭晃動>(player.主角anim, s => s.晃動時間 = 1.1f);
        EngineHost.Step(2);
        Assert.Equal((2f, 2f), GamePad.Vibration(PlayerIndex.Two));
        Assert.Equal((0f, 0f), GamePad.Vibration(PlayerIndex.One));
        // 1.05 s is 63 frames, 65 since the shake began; by then the rumble must be off.
        EngineHost.StepSeconds(1.05f);
        Assert.Equal((0f, 0f), GamePad.Vibration(PlayerIndex.Two));
    }

    [Fact]
    public void EditorSetUpScriptsDoTheirWorkWhenEnabled()
    {
        Scenes.StartMatch();
        Transform vines = GameObject.Find("場景/藤蔓群").transform;
        var strands = Enumerable.Range(0, vines.childCount).Select(i => vines.GetChild(i)).ToList();
        Assert.All(strands, v => { Assert.InRange(v.localScale.z, 0.4f, 1.2f); Assert.Equal(270f, v.localEulerAngles.x, 2); });
        Assert.True(strands.Select(v => v.localScale.z).Distinct().Count() > 1);

        Assert.Null(GameObject.Find("場景/Water4AdvancedReflectionCamera_Main Camera"));
        Scenes.Obj(null, "Water4AdvancedReflectionCamera_Cam2");   // the water makes another one
        GameObject cleaner = GameObject.Find("場景/水面清理");
        // Switching the cleaner off and on again must remove the camera made just before.
        cleaner.SetActive(false);
        cleaner.SetActive(true);
        Assert.Null(GameObject.Find("Water4AdvancedReflectionCamera_Cam2"));
        Assert.Empty(EngineHost.Errors);
    }
}
