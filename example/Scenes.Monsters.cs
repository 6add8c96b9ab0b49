// The monsters of the level: the monster prefab, the wave spawners of
// each area (延遲新增物件), the area-3 shark held back by 惡鯊登場設定, the shark boss with its entrance
// (BOSS登場, BossTrigger) and its summons (NetWorkPrefabSpawnManager prefabs 20..23), and the effect
// pool (Call_特效池). Battle music (MajorityBattleBGMCtrl) belongs to the sound scene file.
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityStandIn;

public static partial class Scenes
{
    public const string Area1 = "MonSterCount_1_開始地區";
    public const string Area2 = "MonSterCount_2_懸崖地區";
    public const string Area3 = "MonSterCount_3_停車廠區域";
    public const string Area4 = "MonSterCount_4_廣場區域";
    public const string 翻刃魚 = "怪物_翻刃魚";
    public const string 圓毒葵 = "怪物_圓毒葵";
    public const string 惡鯊 = "怪物_惡鯊";

    /// <summary>Where each area's wave stands: the player starts at the origin, and MoveTrigger1..3 take
    /// the players on to (0,0,200), (200,0,200) and the plaza at (200,0,0) (Scenes.AreaTargets).</summary>
    public static readonly Vector3[] AreaCentres =
    {
        new Vector3(0, 0, 30), new Vector3(20, 0, 215), new Vector3(200, 0, 170), new Vector3(200, 0, 15)
    };
    /// <summary>The boss waits at the back of the plaza, facing the way in.</summary>
    public static readonly Vector3 BossAt = new Vector3(200, 0, -25);

    /// <summary>The dissolve shader of a dying monster (怪物HP.effshader) and its normal one.</summary>
    public static Shader DissolveShader { get { return Shader.Find("Custom/Dissolve"); } }
    public static Shader MonsterShader { get { return Shader.Find("Standard"); } }

    /// <summary>
    /// A monster prefab: M-root tagged with its species → child(0) M-ai (the AI Animator) → its
    /// model; the HP bar; an object tagged with the area, which GameStartSetting counts. Sharks
    /// (怪物_惡鯊) carry 惡鯊登場設定 and their attack parts (hit boxes, claws, sound wave, ground
    /// wave, vomit); the others FPS優化_啟動區域化.
    /// </summary>
    public static GameObject MonsterPrefab(string speciesTag, string areaTag)
    {
        return MonsterPrefab(speciesTag, areaTag, false);
    }

    /// <summary>The boss's entrance (BOSS登場) fires 登場 as a trigger; the other sharks' (惡鯊登場設定) hold it as a bool.</summary>
    static GameObject MonsterPrefab(string speciesTag, string areaTag, bool boss)
    {
        bool shark = speciesTag == 惡鯊;
        GameObject root = EngineHost.NewPrefab(speciesTag.Substring(3));
        root.tag = speciesTag;
        root.AddComponent<NetworkIdentity>();
        root.AddComponent<Animator>().enabled = false;
        root.AddComponent<NetworkAnimator>();
        root.AddComponent<NavMeshAgent>().enabled = false;
        root.AddComponent<AudioSource>();

        // child(0): the AI, whose Animator the state scripts run on
        GameObject ai = Obj(root, "AI", typeof(Animator), typeof(UseTimeCounter), typeof(AudioSource), typeof(SkinnedMeshRenderer));
        Obj(ai, "Model");
        ai.GetComponent<SkinnedMeshRenderer>().sharedMaterials = new[] { new Material(MonsterShader), new Material(MonsterShader) };
        Animator anim = ai.GetComponent<Animator>();
        foreach (string b in new[] { "登場ing", "已死亡", "被防禦", "判定被防禦", "僵直狀態", "跑步", "左轉", "右轉", "攻擊冷卻開關", "被打" })
            anim.AddParameter(b, AnimatorControllerParameterType.Bool);
        anim.AddParameter("登場", shark && !boss ? AnimatorControllerParameterType.Bool : AnimatorControllerParameterType.Trigger);
        anim.AddParameter("距離", AnimatorControllerParameterType.Float);
        anim.AddParameter("攻擊模式", AnimatorControllerParameterType.Int);
        anim.AddParameter("吼叫", AnimatorControllerParameterType.Trigger);
        if (speciesTag == 圓毒葵) anim.AddParameter("噴發Time", AnimatorControllerParameterType.Float);

        GameObject bar = UI(root, "HPBar", typeof(Canvas));
        GameObject trail = UI(bar, "HP緩降", typeof(Image));
        trail.GetComponent<Image>().fillAmount = 1;
        GameObject hpImage = UI(bar, "HP", typeof(Image));
        trail.AddComponent<UI_ImageChangeLerp>().target = hpImage.GetComponent<Image>();
        Obj(root, "區域").tag = areaTag;

        var hp = root.AddComponent<怪物HP>();
        hp.HpValue = shark ? 10000 : speciesTag == 圓毒葵 ? 1500 : 1000;
        hp.HpImage = hpImage.GetComponent<Image>();
        hp.effshader = DissolveShader;
        hp.nowShader = MonsterShader;
        hp.EffShaderAboutTexture = new 怪物HP.EffShaderAboutTextures { maskTexture = new Texture2D(4, 4), normalTexture = new Texture2D(4, 4) };
        root.AddComponent<傷害顯示And怪物AI>();
        var hit = root.AddComponent<攻擊判定Ver2>();
        hit.擊中距離 = shark ? 4 : 3;
        hit.傷害數字 = DamageNumberPrefab;
        var sound = root.AddComponent<SoundAndMusicManager>();
        sound.配音種類F = 配音種類.效果音;
        sound.管理種類F = 管理種類.Clip;
        sound.is怪物 = true;
        root.AddComponent<GameSetAbleTag>();
        root.AddComponent<MonSter_Sync_Position>();
        root.AddComponent<MonSter_Sync_Roation>();

        if (!shark)
        {
            root.AddComponent<FPS優化_啟動區域化>();
            return root;
        }

        anim.AddParameter("登場State", AnimatorControllerParameterType.Int);
        anim.AddParameter("咬", AnimatorControllerParameterType.Bool);
        // hit boxes, opened by us惡鯊攻擊判定時機
        for (int i = 0; i < 2; i++)
        {
            GameObject box = Obj(ai, "攻擊判定" + i, typeof(BoxCollider));
            box.GetComponent<BoxCollider>().isTrigger = true;
            box.GetComponent<BoxCollider>().enabled = false;
            var atk = box.AddComponent<惡鯊攻擊判定>();
            atk.id = 12 + i;
            atk.擊中Eff = Effect("擊中Eff");
            atk.擊中主角Eff = Effect("擊中主角Eff");
        }
        GameObject claws = Obj(ai, "爪擊");
        for (int i = 0; i < 3; i++) Obj(claws, "爪擊" + i, typeof(ParticleSystem));
        GameObject jaw = Obj(ai, "嘴", typeof(Animator));
        jaw.GetComponent<Animator>().AddParameter("咬", AnimatorControllerParameterType.Bool);
        GameObject wave = Obj(ai, "音波", typeof(ParticleSystem), typeof(Animator));
        wave.GetComponent<Animator>().AddParameter("噴", AnimatorControllerParameterType.Bool);
        var waves = ai.AddComponent<產生音波>();
        waves.音波 = wave.GetComponent<ParticleSystem>();
        waves.咬 = jaw.GetComponent<Animator>();
        Obj(ai, "地波", typeof(ParticleSystem), typeof(地波產生Sc));
        GameObject vomit = Obj(ai, "嘔吐", typeof(SharkVomitEffCtrlScript));
        for (int i = 0; i < 2; i++) Obj(vomit, "嘔吐" + i, typeof(ParticleSystem));

        Obj(root, "登場鏡頭target").transform.localPosition = new Vector3(0, 2, 6);
        var bx1 = Obj(root, "身體", typeof(BoxCollider)).GetComponent<BoxCollider>();
        var bx2 = Obj(root, "尾", typeof(BoxCollider)).GetComponent<BoxCollider>();
        var sp1 = Obj(root, "頭", typeof(SphereCollider)).GetComponent<SphereCollider>();
        var entrance = root.AddComponent<惡鯊登場設定>();
        entrance.bx1 = bx1; entrance.bx2 = bx2; entrance.sp1 = sp1;
        entrance.怪物標籤 = areaTag;
        entrance.回復sd = AudioClip.Create("回復sd", 4410, 1, 44100, false);
        return root;
    }

    /// <summary>The boss's (or healer's) horn and the tool its state scripts use to summon, glow and strike.</summary>
    static 惡鯊_BOSSNetTool AddHorn(GameObject shark, params Vector3[] spawnPoints)
    {
        GameObject horn = Obj(shark.transform.GetChild(0).gameObject, "角", typeof(Animator));
        horn.transform.localPosition = new Vector3(0, 2, 1);
        foreach (技能種類 s in System.Enum.GetValues(typeof(技能種類)))
            horn.GetComponent<Animator>().AddParameter(s.ToString(), AnimatorControllerParameterType.Trigger);
        horn.GetComponent<Animator>().AddParameter("End", AnimatorControllerParameterType.Trigger);
        var tool = shark.AddComponent<惡鯊_BOSSNetTool>();
        tool.惡鯊頭目skillAbout = new 惡鯊_BOSSNetTool.惡鯊頭目skillAbouts
        {
            角 = horn.GetComponent<Animator>(),
            spawnPoints = spawnPoints.Select((p, i) => { GameObject sp = Obj(shark, "召喚點" + i); sp.transform.localPosition = p; return sp.transform; }).ToArray(),
        };
        return tool;
    }

    /// <summary>A summoned shark: it skips the held-back entrance (igr) and fights at once.</summary>
    static GameObject MinionPrefab(惡鯊種類 kind)
    {
        GameObject minion = MonsterPrefab(惡鯊, Area4);
        minion.name = kind.ToString();
        var entrance = minion.GetComponent<惡鯊登場設定>();
        entrance.igr = true;
        entrance.惡鯊種類select = kind;
        if (kind == 惡鯊種類.惡鯊_補師) AddHorn(minion);
        return minion;
    }

    static GameObject NetPrefab(string name, params System.Type[] components)
    {
        GameObject p = EngineHost.NewPrefab(name);
        p.AddComponent<NetworkIdentity>();
        foreach (System.Type t in components) p.AddComponent(t);
        return p;
    }

    static GameObject Spawner(string areaTag, GameObject prefab, int count, Vector3 at)
    {
        GameObject s = Obj(null, "延遲新增物件_" + areaTag.Substring(13), typeof(NetworkIdentity));
        s.tag = areaTag;
        s.transform.position = at;
        var spawn = s.AddComponent<延遲新增物件>();
        SetPrivate(spawn, "Prefab", prefab);
        spawn.產生數 = count;
        spawn.lateTime = 1;
        return s;
    }

    static partial void LevelMonsters(GameObject gameUI)
    {
        // effect pool: 1 heal, 2 summon circle, 3 summon call, 4 healed
        GameObject pool = Obj(null, "Call_特效池", typeof(NetworkIdentity));
        pool.AddComponent<Call_特效池>().ParticleArray = Enumerable.Range(0, 6).Select(i => Effect("特效" + i)).ToArray();

        // the network prefabs the boss's states spawn
        GameObject spawnMgr = Obj(null, "NetWorkPrefabSpawnManager", typeof(NetworkIdentity));
        var prefabs = new GameObject[24];
        prefabs[20] = MinionPrefab(惡鯊種類.惡鯊_近戰);
        prefabs[21] = MinionPrefab(惡鯊種類.惡鯊_補師);
        GameObject orb = NetPrefab("回復球", typeof(ParticleSystem), typeof(Light), typeof(MeshRenderer));
        orb.AddComponent<SpawnHpUpEff>().惡登 = new System.Collections.Generic.List<惡鯊登場設定>();
        // the orb fades in (補血道具fading raises its light and alpha; SimpleFadeOutLine writes the
        // colour) from a transparent material, made opaque once nearly solid
        orb.GetComponent<Light>().range = 0.5f;
        var orbMat = new Material(MonsterShader);
        orbMat.SetInt("_SrcBlend", 5); orbMat.SetInt("_DstBlend", 10); orbMat.SetInt("_ZWrite", 0);
        orbMat.renderQueue = 3000;
        orb.GetComponent<MeshRenderer>().sharedMaterial = orbMat;
        var fadeLine = orb.AddComponent<SimpleFadeOutLine>();
        fadeLine.setColor = new Color(1f, 0.9f, 0.6f, 0.35f);
        var fading = orb.AddComponent<補血道具fading>();
        fading.point = orb.GetComponent<Light>();
        fading.ren = orb.GetComponent<MeshRenderer>();
        fading.simp = fadeLine;
        prefabs[22] = orb;
        prefabs[23] = NetPrefab("閃電", typeof(ParticleSystem), typeof(AudioSource));
        spawnMgr.AddComponent<NetWorkPrefabSpawnManager>().prefabs = prefabs;

        // the waves of each area
        Spawner(Area1, MonsterPrefab(翻刃魚, Area1), 3, AreaCentres[0]);
        Spawner(Area2, MonsterPrefab(圓毒葵, Area2), 2, AreaCentres[1]);
        Spawner(Area3, MonsterPrefab(翻刃魚, Area3), 2, AreaCentres[2]);
        // the plaza's wave, before the boss (廣場前障蔽 opens when only the boss is left)
        Spawner(Area4, MonsterPrefab(翻刃魚, Area4), 2, AreaCentres[3]);

        // the area-3 shark, hidden until its area is down to itself
        GameObject shark = (GameObject)Object.Instantiate(MonsterPrefab(惡鯊, Area3), AreaCentres[2] + new Vector3(6, 0, 6), Quaternion.Euler(0, 180, 0));
        shark.name = "惡鯊";

        // the boss in the plaza: shown by its own entrance (BOSS登場) when a player enters BossTrigger
        GameObject bossPrefab = MonsterPrefab(惡鯊, Area4, true);
        bossPrefab.GetComponent<怪物HP>().HpValue = 30000;
        bossPrefab.GetComponent<惡鯊登場設定>().igr = true;
        AddHorn(bossPrefab, new Vector3(-4, 0, 3), new Vector3(4, 0, 3));
        GameObject boss = (GameObject)Object.Instantiate(bossPrefab, BossAt, Quaternion.identity);
        boss.name = "惡鯊頭目";

        GameObject entrance = Obj(null, "BOSS登場", typeof(NetworkIdentity));
        var bossEntrance = entrance.AddComponent<BOSS登場>();
        SetPrivate(bossEntrance, "rootAnim", boss.GetComponent<Animator>());
        SetPrivate(bossEntrance, "childAnim", boss.transform.GetChild(0).GetComponent<Animator>());
        GameObject trigger = Obj(entrance, "BossTrigger", typeof(BoxCollider), typeof(BossTrigger));
        trigger.GetComponent<BoxCollider>().isTrigger = true;
        trigger.transform.position = new Vector3(200, 0, 5);
    }
}
