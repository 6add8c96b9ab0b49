// Scene 1's sound, music, lights and effects: the battle music under the BGM player, the
// sound sources the volume settings drive, the server's 2-D sound helper, street lamps and flares,
// the skybox, the debug overlay with the scene's LOD objects, the cutscene camera, the editor set-up
// objects.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityStandIn;

public static partial class Scenes
{
    /// <summary>Effect prefabs of the level the states and spawners instantiate.</summary>
    public static GameObject HitEffectPrefab, HitCounterPrefab, DamageNumberPrefab;

    static AudioClip Clip(string name) { return AudioClip.Create(name, 44100, 1, 44100, false); }

    static Material StandardMaterial(string name) { return new Material(Shader.Find("Standard")) { name = name }; }

    static GameObject MeshObject(GameObject parent, string name, int vertices)
    {
        GameObject g = Obj(parent, name, typeof(MeshFilter), typeof(MeshRenderer));
        g.GetComponent<MeshFilter>().sharedMesh = new Mesh { name = name, vertices = new Vector3[vertices] };
        g.GetComponent<MeshRenderer>().sharedMaterial = StandardMaterial(name);
        return g;
    }

    static SoundAndMusicManager ClipSource(GameObject parent, string name, 配音種類 kind, bool localFade = false)
    {
        GameObject g = Obj(parent, name, typeof(AudioSource));
        AudioSource s = g.GetComponent<AudioSource>();
        s.clip = Clip(name); s.loop = true;
        if (localFade) { s.volume = 0; g.AddComponent<fadeLocalVolume>(); }
        var m = g.AddComponent<SoundAndMusicManager>();
        m.配音種類F = kind; m.管理種類F = 管理種類.Clip;
        return m;
    }

    /// <summary>The damage number the monsters' hits spawn (攻擊判定Ver2.傷害數字): built before the monsters.</summary>
    static void BuildDamageNumber()
    {
        DamageNumberPrefab = EngineHost.NewPrefab("傷害數字");
        DamageNumberPrefab.AddComponent<NetworkIdentity>();
        DamageNumberPrefab.AddComponent<數字特效>().TargetText = UI(DamageNumberPrefab, "Text", typeof(Text)).GetComponent<Text>();
    }

    static partial void LevelEffects(GameObject gameUI)
    {
        // ---- music: the BGM player (on at match start) plays the scene music; its child holds the battle tracks
        GameObject bgm = gameUI.transform.FindChild("選角介面").GetComponent<選擇角色>().BGMPlayer;
        AudioSource sceneMusic = bgm.GetComponent<AudioSource>();
        sceneMusic.clip = Clip("場景BGM"); sceneMusic.loop = true;
        GameObject battle = Obj(bgm, "MajorityBattleBGM");
        for (int i = 0; i < 3; i++)
        {
            AudioSource s = battle.AddComponent<AudioSource>();
            s.clip = Clip("戰鬥BGM" + i); s.loop = true;
        }
        battle.AddComponent<MajorityBattleBGMCtrl>();

        // ---- sound sources the volume settings drive
        GameObject sounds = Obj(null, "環境音");
        ClipSource(sounds, "海浪聲", 配音種類.效果音);
        ClipSource(sounds, "廣場音樂", 配音種類.背景音);
        ClipSource(sounds, "路燈電流聲", 配音種類.效果音, true);
        GameObject sd2D = Obj(null, "2DSoundHelp", typeof(NetworkIdentity), typeof(AudioSource), typeof(AudioSource));
        foreach (AudioSource s in sd2D.GetComponents<AudioSource>()) s.playOnAwake = false;
        SetPrivate(sd2D.AddComponent<a_2DSoundHelpSyncPlayer>(), "clips", new List<AudioClip> { Clip("任務更新"), Clip("任務完成") });
        // a switch box whose animator plays its speaker child (AudioElseAudioSource_Play)
        GameObject box = Obj(null, "配電箱", typeof(Animator), typeof(UseTimeCounter));
        Obj(box, "喇叭", typeof(AudioSource)).GetComponent<AudioSource>().playOnAwake = false;

        // ---- street lamps, flickering lamp, flare (far from the start until the camera comes near)
        GameObject lamp = Obj(null, "小路燈");
        lamp.tag = "路燈";
        lamp.transform.position = new Vector3(300, 0, 300);
        GameObject glow = MeshObject(lamp, "發亮", 24);
        Obj(glow, "Soptlight (4)", typeof(Light));
        Obj(lamp, "LightShafts", typeof(LightShafts));
        var lod = lamp.AddComponent<Tool_小路燈LightAndFlareLOD>();
        lod.FadeCurve = new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));

        GameObject flicker = MeshObject(null, "閃爍路燈", 24);
        flicker.transform.position = new Vector3(-300, 0, 300);
        var fl = flicker.AddComponent<路燈閃爍>();
        fl.lighting = Obj(flicker, "燈光", typeof(Light), typeof(LensFlare)).GetComponent<Light>();
        fl.ren = flicker.GetComponent<MeshRenderer>();
        fl.喳喳 = Obj(flicker, "喳喳", typeof(AudioSource));

        GameObject flare = Obj(null, "路燈光暈", typeof(Light), typeof(LensFlare), typeof(LensFlareSetFade));
        flare.transform.position = new Vector3(0, 0, 400);

        // ---- the in-game HP frame: its background follows the HP value below it, the head-up HP bar
        // the player's sync fills (Player_DownHP)
        GameObject hpBg = UI(gameUI.transform.FindChild("遊戲中UI").gameObject, "HP狀態", typeof(Image));
        UI(hpBg, "HPValue", typeof(Image)).tag = "Player_DownHP";
        var bg = hpBg.AddComponent<HpBgChanged>();
        bg.sprite = new[] { "HP_綠", "HP_黃", "HP_紅" }.Select(n => Sprite.Create(new Texture2D(4, 4) { name = n }, new Rect(0, 0, 4, 4), Vector2.zero)).ToArray();
        hpBg.GetComponent<Image>().sprite = bg.sprite[0];

        // ---- sky, ice, flipbooks
        RenderSettings.skybox = new Material(Shader.Find("Skybox/6 Sided")) { name = "海港Skybox" };
        Obj(null, "RotateSky", typeof(RotateSky));
        GameObject ice = Obj(null, "冰封區");
        MeshObject(ice, "冰柱1", 8); MeshObject(ice, "冰柱2", 8);
        SetPrivate(ice.AddComponent<SetIceInChildrensRender>(), "iceMt", new Material(Shader.Find("Particles/Additive")) { name = "冰" });
        GameObject hitMark = UI(gameUI, "on人物上_HitSystem");
        UI(hitMark, "圖", typeof(Image));
        hitMark.AddComponent<PlayImageAnimWithAssets>().ResourcesPath = "on人物上_HitSystem";
        GameObject water = MeshObject(null, "水面動畫", 4);
        water.AddComponent<PlayMaterialAnimWithAssets>().ResourcesPath = "on人物上_HitSystem";

        // ---- effect prefabs: hit spark with its sound, the combo counter
        HitEffectPrefab = EngineHost.NewPrefab("擊中火花");
        HitEffectPrefab.AddComponent<ParticleSystem>();
        AudioSource spark = HitEffectPrefab.AddComponent<AudioSource>();
        spark.clip = Clip("擊中音"); spark.playOnAwake = false;
        HitEffectPrefab.AddComponent<PlaySourceAudioClip>();
        HitCounterPrefab = EngineHost.NewPrefab("HitCounter");
        GameObject mo = UI(HitCounterPrefab, "mo");
        UI(mo, "State", typeof(Image));
        HitCounterPrefab.AddComponent<Hit數字控制>().CountArr = new[] { UI(mo, "個位", typeof(Image)), UI(mo, "十位", typeof(Image)) }
            .Select(g => g.GetComponent<Image>()).ToArray();

        // ---- a cutscene camera that shakes with 震動2 (and rumbles the pad)
        GameObject cutCam = Obj(null, "過場鏡頭", typeof(Camera), typeof(XboxForceFeedbacck));
        cutCam.transform.position = new Vector3(0, 12, -30);
        cutCam.AddComponent<震動2>();

        // ---- debug overlay and the scene's LOD objects it counts; the helper copier (editor only)
        GameObject scene = GameObject.Find("場景");
        MeshObject(scene, "倉庫", 1200).AddComponent<AutomaticLOD>();
        MeshObject(scene, "貨櫃", 800).AddComponent<AutomaticLOD>();
        GameObject debug = UI(null, "GameDetalMessage", typeof(Canvas), typeof(GameDetalMessage), typeof(CopyManagerEXEFile));
        UI(debug, "Text", typeof(Text));

        // ---- editor set-up objects: the tea house's built variant, vines, the reflection-camera cleaner
        GameObject piece = EngineHost.NewPrefab("素茶屋_新建");
        piece.AddComponent<MeshRenderer>();
        GameObject house = Obj(scene, "素茶屋 (1)");
        for (int i = 0; i < 3; i++)
        {
            Transform t = MeshObject(house, "素茶屋_舊" + i, 8).transform;
            t.localPosition = new Vector3(4 * i, 0, 0); t.localRotation = Quaternion.Euler(0, 30 * i, 0); t.localScale = Vector3.one * (1 + i);
        }
        house.AddComponent<SuChaBuiltChange>().prefab = piece;
        GameObject vines = Obj(scene, "藤蔓群");
        for (int i = 0; i < 4; i++) Obj(vines, "藤蔓" + i);
        vines.AddComponent<藤蔓隨機長度>();
        Obj(scene, "Water4AdvancedReflectionCamera_Main Camera");
        Obj(scene, "水面清理", typeof(ClearUnusingObj));
    }
}
