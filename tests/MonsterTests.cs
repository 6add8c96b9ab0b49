/*
 * Tests monster behaviour in a running match with xUnit facts. Each fact starts a scene through
 * Scenes, finds monsters with Monsters or Named, and builds state behaviours with State<T>. It
 * pushes those behaviours into an animator with EngineHost.EnterState or ExitState, moves time
 * forward with Step or StepSeconds, and then checks components, animator parameters, spawned
 * objects and static counters. Several facts read or set static values shared across the game,
 * such as the rhythm multiplier, the area monster count and the hit counter. Most facts end by
 * asserting that EngineHost.Errors is empty.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

public class MonsterTests
{
    /// <summary>
    /// Scans every active Transform, because FindObjectsOfType skips inactive objects, and keeps
    /// those whose name matches exactly. Spawned copies therefore need their "(Clone)" suffix in
    /// the name.
    /// </summary>
    static GameObject[] Named(string name)
    {
        return Object.FindObjectsOfType<Transform>().Where(t => t.name == name).Select(t => t.gameObject).ToArray();
    }

    /// <summary>
    /// Picks the objects tagged with the species that carry the given area string. Every object
    /// with that tag must have a GameSetAbleTag, or the lambda throws.
    /// </summary>
    static GameObject[] Monsters(string species, string area)
    {
        return GameObject.FindGameObjectsWithTag(species).Where(m => m.GetComponent<GameSetAbleTag>().strTag == area).ToArray();
    }

    /// <summary>
    /// Follows one fish from its first hit to its removal. HP falls 1000 → 900 → 700 → at most 0,
    /// the HP bars and damage numbers follow, and the area count drops from 3 to 2 once it
    /// dissolves.
    /// </summary>
    [Fact]
    public void PlayerAttackLowersHpAndKillsTheMonster()
    {
        遊戲初始化 player = Scenes.StartMatch();
        Animator pa = player.主角anim;
        GameObject fish = Monsters(Scenes.翻刃魚, Scenes.Area1)[0];
        var hp = fish.GetComponent<怪物HP>();
        Animator ai = fish.transform.GetChild(0).GetComponent<Animator>();
        // Puts the fish 2 units straight ahead of the player, inside the attack reach. The last
        // fact shows that 3.5 units ahead or 2 units behind gets no hit.
        fish.transform.position = pa.transform.position + pa.transform.forward * 2;
        // A multiplier of 1 keeps each hit at its base of 100, so the later HP values are plain
        // sums.
        節奏系統_變小anim.combo加成倍率 = 1;
        // Stores the hit counter before the test so that it can be compared relative to this
        // value, whatever earlier activity left in it.
        int battle = MajorityBattleBGMCtrl.counterBeHitMonSterCount;
        EngineHost.Step();
        Assert.Equal(1000, hp.HpValue);

        var attack = EngineHost.EnterState(pa, ScriptableObject.CreateInstance<攻擊判定開或關>());
        EngineHost.Step(2);
        // One base hit of 100 takes 1000 down to 900. The main bar then reads 900 / 1000 = 0.9.
        Assert.Equal(900, hp.HpValue);
        Assert.Equal(0.9f, hp.HpImage.fillAmount, 3);
        Image trail = fish.GetComponentInChildren<UI_ImageChangeLerp>().GetComponent<Image>();
        // The trail image lags behind the main bar. Two steps after the hit it is still between
        // 0.95 and 0.999, not yet at 0.9.
        Assert.InRange(trail.fillAmount, 0.95f, 0.999f);
        Assert.Equal(battle + 1, MajorityBattleBGMCtrl.counterBeHitMonSterCount);
        數字特效 number = Assert.Single(Object.FindObjectsOfType<數字特效>());   // the damage, spawned above the monster
        Assert.Equal(100, number.數字);
        // A non-zero netId shows the damage number was spawned over the network rather than only
        // created locally.
        Assert.True(number.GetComponent<NetworkIdentity>().netId.Value > 0);
        Assert.True(number.transform.position.y > fish.transform.position.y);

        // combo step 3: two more hits at 0.1 s and 0.3 s
        pa.SetFloat("comboState", 3);
        // 0.4 s covers both hit times, 0.1 s and 0.3 s.
        EngineHost.StepSeconds(0.4f);
        // 900 − 2 × 100 = 700.
        Assert.Equal(700, hp.HpValue);
        pa.SetFloat("comboState", 0);
        // Ends the first attack state so that the EnterState below begins a fresh one.
        EngineHost.ExitState(pa, attack);

        // a full rhythm bonus: the next hit, on coming back into range, takes the rest
        節奏系統_變小anim.combo加成倍率 = 8;
        fish.transform.position += new Vector3(0, 0, 10);
        EngineHost.Step();
        fish.transform.position -= new Vector3(0, 0, 10);
        EngineHost.EnterState(pa, ScriptableObject.CreateInstance<攻擊判定開或關>());
        EngineHost.Step(2);
        Assert.True(hp.HpValue <= 0);
        // One number for each hit: three base hits of 100 and the boosted 800, sorted so their
        // spawn order does not matter.
        Assert.Equal(new[] { 100, 100, 100, 800 }, Object.FindObjectsOfType<數字特效>().Select(n => n.數字).OrderBy(n => n));
        Assert.Equal(0, hp.HpImage.fillAmount);
        Assert.True(ai.GetBool("已死亡"));
        // The counter goes back to its stored baseline once the fish dies, so a dead monster no
        // longer counts as a hit one.
        Assert.Equal(battle, MajorityBattleBGMCtrl.counterBeHitMonSterCount);

        // the death state: dissolve, then the monster is gone and the area counts one fewer
        var dissolve = ScriptableObject.CreateInstance<Setshader>();
        // The dissolve delays are 0.5 s and 1 s. The checks below place the removal between 2.4 s
        // and 2.6 s after entering the death states.
        dissolve.startlate = 0.5f; dissolve.waitlate = 1f;
        EngineHost.EnterState(ai, dissolve);
        EngineHost.EnterState(ai, ScriptableObject.CreateInstance<WenDieDestory>());
        Assert.All(ai.GetComponent<Renderer>().materials, m => Assert.Equal(Scenes.DissolveShader, m.shader));
        // Area 1 starts with three fish, as the wave test also shows, and the dying fish still
        // counts here.
        Assert.Equal(3, GameStartSetting.MonSterCount_1_Count);
        EngineHost.StepSeconds(2.4f);
        Assert.True(fish != null);
        // By 2.4 s the trail has caught up with the empty main bar, reading 0 to 0.01.
        Assert.InRange(trail.fillAmount, 0f, 0.01f);
        EngineHost.StepSeconds(0.2f);
        Assert.True(fish == null);
        EngineHost.StepSeconds(0.8f);
        // The area count falls from 3 to 2 only after a further 0.8 s, not at the moment the
        // object is destroyed.
        Assert.Equal(2, GameStartSetting.MonSterCount_1_Count);
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// Builds a new behaviour instance and lets the caller set its fields before it is entered.
    /// Passing no action leaves the defaults.
    /// </summary>
    static T State<T>(System.Action<T> set = null) where T : StateMachineBehaviour
    {
        T s = ScriptableObject.CreateInstance<T>();
        if (set != null) set(s);
        return s;
    }

    /// <summary>
    /// Vector3 is a struct, so zeroing y changes only the local copies. The result is the
    /// horizontal distance: for example (0,5,3) and (4,0,0) give 5.
    /// </summary>
    static float Flat(Vector3 a, Vector3 b) { a.y = b.y = 0; return Vector3.Distance(a, b); }

    /// <summary>
    /// Checks the parameter relays, the spray countdown, movement and turning states, and how a
    /// host position sync leaves AI movement alone.
    /// </summary>
    [Fact]
    public void AiStatesRelayParametersMoveTurnAndTimeTheSpray()
    {
        遊戲初始化 player = Scenes.StartMatch();
        Transform target = player.Charmov.transform;

        // parameter relays, on the poison anemone
        GameObject anemone = Monsters(Scenes.圓毒葵, Scenes.Area2)[0];
        Animator ai = anemone.transform.GetChild(0).GetComponent<Animator>();
        // Each relay names a parameter and carries a value of one kind. The bool relay needs
        // isBool, and the float relay leaves it unset.
        EngineHost.EnterState(ai, State<SyncSetAnim>(s => { s.ParName = "攻擊冷卻開關"; s.isBool = true; s.bool參數 = true; }));
        EngineHost.EnterState(ai, State<SyncSetAnim>(s => { s.ParName = "距離"; s.Float參數 = 2.5f; }));
        EngineHost.EnterState(ai, State<SyncSetInteger>(s => { s.ParName = "攻擊模式"; s.int參數 = 2; }));
        EngineHost.EnterState(ai, State<SyncSetTrigger>(s => s.ParName = "吼叫"));
        Assert.True(ai.GetBool("攻擊冷卻開關"));
        Assert.Equal(2.5f, ai.GetFloat("距離"));
        Assert.Equal(2, ai.GetInteger("攻擊模式"));
        Assert.True(ai.GetBool("吼叫"));
        ai.SetBool("已死亡", true);
        // Resets every parameter except those listed. 已死亡 stays true while the cooldown bool and
        // the distance float go back to defaults.
        EngineHost.EnterState(ai, State<SyncResetAllParametets>(s => s.IgronParameters = new[] { "已死亡" }));
        Assert.False(ai.GetBool("攻擊冷卻開關"));
        Assert.Equal(0f, ai.GetFloat("距離"));
        Assert.True(ai.GetBool("已死亡"));

        // the spray delay counts down to 0 while its state runs
        ai.SetFloat("噴發Time", 0.5f);
        EngineHost.EnterState(ai, State<圓毒葵Updating噴發延遲>());
        EngineHost.StepSeconds(0.25f);
        Assert.InRange(ai.GetFloat("噴發Time"), 0.2f, 0.3f);
        EngineHost.StepSeconds(0.4f);
        Assert.Equal(0f, ai.GetFloat("噴發Time"));

        // movement, on a fish: charge forward, turn to the player, back away from the player
        GameObject fish = Monsters(Scenes.翻刃魚, Scenes.Area1)[0];
        Animator fai = fish.transform.GetChild(0).GetComponent<Animator>();
        Vector3 start = fish.transform.position, fwd = fish.transform.forward;
        // The arrays hold one entry for each move. One move with a 0.2 s delay, then 0.5 s at
        // speed 4, covers 4 × 0.5 = 2 units along the fish's forward.
        EngineHost.EnterState(fai, State<useAnimState前進>(s => { s.speed = new[] { 4f }; s.mvTime = new[] { 0.5f }; s.startdelay = new[] { 0.2f }; }));
        EngineHost.StepSeconds(0.15f);
        // At 0.15 s the delay has not run out, so the fish has not moved at all.
        Assert.Equal(start, fish.transform.position);
        EngineHost.StepSeconds(0.65f);
        Assert.InRange(Vector3.Distance(start, fish.transform.position), 1.9f, 2.1f);
        // The path stays within 1° of the starting forward direction, so the charge is a straight
        // line.
        Assert.InRange(Vector3.Angle(fwd, fish.transform.position - start), 0f, 1f);

        // After the 0.1 s start and 0.5 s turn, 0.7 s leaves the fish facing the player within 1°
        // on the flat plane.
        EngineHost.EnterState(fai, State<惡鯊_轉彎sc>(s => { s.startTime = 0.1f; s.delayTime = 0.5f; }));
        EngineHost.StepSeconds(0.7f);
        Vector3 toPlayer = target.position - fish.transform.position; toPlayer.y = 0;
        Assert.InRange(Vector3.Angle(fish.transform.forward, toPlayer), 0f, 1f);

        float before = Flat(fish.transform.position, target.position);
        // Two moves of 0.5 s each at speed −3 along the direction to the player, with no random
        // forward. The fish moves 2 × 3 × 0.5 = 3 units away, which the 1.2 s step covers.
        EngineHost.EnterState(fai, State<useAnimState前進>(s =>
        {
            s.移動模組 = useAnimState前進.移動型別.主角方向; s.dontRandomFwd = true;
            s.speed = new[] { -3f, -3f }; s.mvTime = new[] { 0.5f, 0.5f }; s.startdelay = new[] { 0f, 0f }; s.移動次數 = 2;
        }));
        EngineHost.StepSeconds(1.2f);
        Assert.InRange(Flat(fish.transform.position, target.position) - before, 2.9f, 3.1f);
        // the host's position sync keeps it where the AI put it
        Vector3 end = fish.transform.position;
        EngineHost.StepSeconds(0.5f);
        Assert.Equal(end, fish.transform.position);
        // a charge left before its delay moves nothing
        var charge = State<useAnimState前進>(s => { s.speed = new[] { 4f }; s.mvTime = new[] { 0.5f }; s.startdelay = new[] { 0.2f }; });
        EngineHost.EnterState(fai, charge);
        // Leaving the state right after entering it, before the 0.2 s delay ends, means no move
        // runs even after 0.8 s.
        EngineHost.ExitState(fai, charge);
        EngineHost.StepSeconds(0.8f);
        Assert.Equal(end, fish.transform.position);
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>What the physics engine does: a trigger message only from a collider that is on.</summary>
    static bool Touch(GameObject hitBox, Collider other)
    {
        // Returns whether the message was sent, so a false result shows the hit box was off at
        // that moment.
        if (!hitBox.GetComponent<Collider>().enabled) return false;
        EngineHost.Send(hitBox, "OnTriggerEnter", other);
        return true;
    }

    /// <summary>
    /// Checks the bite window of the shark's hit boxes, the one-hit rule, the damage, the pushback
    /// and the sparks, and then a guarded bite.
    /// </summary>
    [Fact]
    public void SharkHitBoxHurtsThePlayerOrIsGuarded()
    {
        遊戲初始化 player = Scenes.StartMatch();
        Collider body = player.Charmov.GetComponent<CapsuleCollider>();
        Image hpBar = player.GetComponent<Player_Sync_Value>().Hp;
        GameObject boss = GameObject.Find("惡鯊頭目");
        // the shark bites from just in front of the player, facing it
        boss.transform.position = player.Charmov.transform.position + new Vector3(0, 0, 3);
        boss.transform.rotation = Quaternion.Euler(0, 180, 0);
        Animator ai = boss.transform.GetChild(0).GetComponent<Animator>();
        GameObject[] boxes = ai.GetComponentsInChildren<惡鯊攻擊判定>().Select(b => b.gameObject).ToArray();
        // Each call builds a new behaviour with a 0.2 s delay and a 0.5 s window, so every swing
        // starts with its own timing.
        System.Func<us惡鯊攻擊判定時機> swing = () => State<us惡鯊攻擊判定時機>(s => { s.startdelay = new[] { 0.2f }; s.mvTime = new[] { 0.5f }; });

        EngineHost.EnterState(ai, swing());
        // Before the 0.2 s delay, the box collider is off and no message is sent.
        Assert.False(Touch(boxes[0], body));
        EngineHost.StepSeconds(0.25f);
        Vector3 at = player.Charmov.transform.position;
        Assert.True(Touch(boxes[0], body));
        // one hit a swing: every hit box of the shark is off until the next window
        Assert.False(Touch(boxes[1], body));
        // An unguarded bite takes the bar from full to 0.95, so 5% of the HP.
        Assert.Equal(0.95f, hpBar.fillAmount, 3);
        Assert.Single(Object.FindObjectsOfType<ParticleSystem>().Where(p => p.name == "eff3(Clone)"));
        EngineHost.StepSeconds(0.3f);
        // pushed back the way the shark faces
        Assert.True(at.z - player.Charmov.transform.position.z > 0.3f);
        EngineHost.StepSeconds(0.3f);
        // At 0.85 s the 0.2–0.7 s window is over. Every box has its collider off and its OneHit
        // flag cleared, ready for the next swing.
        Assert.All(boxes, b => Assert.False(b.GetComponent<Collider>().enabled || b.GetComponent<惡鯊攻擊判定>().OneHit));
        // a swing left before its window opens opens nothing
        var left = swing();
        EngineHost.EnterState(ai, left);
        EngineHost.ExitState(ai, left);
        EngineHost.StepSeconds(0.3f);
        Assert.False(Touch(boxes[0], body));

        // guarding: a little HP, sparks, and the shark is told it was blocked
        EngineHost.TapMouse(0);
        EngineHost.StepSeconds(1f);
        // Shift is held after the click and the 1 s wait, and the guard state is read from the
        // player's animator on the next step.
        EngineHost.SetKey(KeyCode.LeftShift, true);
        EngineHost.Step();
        Assert.True(player.主角anim.GetBool("防禦"));
        // The shark's guard check flag is set before the swing, and 被防禦 is read back afterwards.
        ai.SetBool("判定被防禦", true);
        EngineHost.EnterState(ai, swing());
        EngineHost.StepSeconds(0.25f);
        Assert.True(Touch(boxes[1], body));
        // A guarded bite costs only 0.95 − 0.945 = 0.005 of the bar, a tenth of the unguarded
        // 0.05.
        Assert.Equal(0.945f, hpBar.fillAmount, 3);
        Assert.True(ai.GetBool("被防禦"));
        Assert.Single(Object.FindObjectsOfType<ParticleSystem>().Where(p => p.name == "eff4(Clone)"));
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// Follows the boss entrance from its trigger to the camera, animation stages, horn glow,
    /// summons, lightning and the healer's orb.
    /// </summary>
    [Fact]
    public void BossEntranceSummonsHornLightningAndHealerOrb()
    {
        遊戲初始化 player = Scenes.StartMatch();
        Transform playerMove = player.Charmov.transform;
        GameObject boss = GameObject.Find("惡鯊頭目");
        Animator root = boss.GetComponent<Animator>(), ai = boss.transform.GetChild(0).GetComponent<Animator>();
        var tool = boss.GetComponent<惡鯊_BOSSNetTool>();

        // entering the trigger: camera point 3, then the entrance animation in two steps
        EngineHost.Send(GameObject.Find("BOSS登場/BossTrigger"), "OnTriggerEnter", player.Charmov.GetComponent<Collider>());
        EngineHost.Step();
        Assert.True(劇情Manager.sc.運鏡點[3].運鏡CKAbouts.運鏡開關 && 劇情Manager.sc.運鏡點[3].運鏡CKAbouts.開始運鏡);
        // The boss's root animator stays off for at least 3.4 s and is on by 3.6 s. The entrance
        // stage then moves 0 → 1 → 2 over the next 4.75 s.
        EngineHost.StepSeconds(3.4f);
        Assert.False(root.enabled);
        EngineHost.StepSeconds(0.2f);
        Assert.True(root.enabled);
        Assert.Equal(0, ai.GetInteger("登場State"));
        EngineHost.StepSeconds(2.75f);
        Assert.Equal(1, ai.GetInteger("登場State"));
        EngineHost.StepSeconds(2f);
        Assert.Equal(2, ai.GetInteger("登場State"));

        // the horn glows for the skill (its animator paused so the triggers it is given stay readable)
        Animator horn = tool.惡鯊頭目skillAbout.角;
        horn.enabled = false;
        // The horn gets the skill trigger after the 0.2 s start, so it is set at 0.25 s. End
        // follows after the 1 s wait, so it is set by 1.25 s.
        EngineHost.EnterState(ai, State<惡鯊頭目_設定角特效>(s => { s.startlate = 0.2f; s.eqlate = 1f; s.技能種類select = 技能種類.召喚; }));
        EngineHost.StepSeconds(0.25f);
        Assert.True(horn.GetBool("召喚"));
        Assert.False(horn.GetBool("End"));
        EngineHost.StepSeconds(1f);
        Assert.True(horn.GetBool("End"));

        // summoning: a melee shark and a healer at the two summon points, spawned on the host
        EngineHost.EnterState(ai, State<惡鯊_召喚withAnim>());
        EngineHost.Step();
        Assert.Single(Named("特效3(Clone)"));
        // effect delay 0.5 s, 0.2 s, then the spawn delay, waited and passed on again (2 × 0.42 s)
        EngineHost.StepSeconds(1.4f);
        Assert.Empty(Named("惡鯊_近戰(Clone)"));
        EngineHost.StepSeconds(0.4f);
        // Single throws unless exactly one clone of each kind exists, so duplicate spawns fail
        // here.
        GameObject melee = Named("惡鯊_近戰(Clone)").Single(), healer = Named("惡鯊_補師(Clone)").Single();
        Assert.Equal(tool.惡鯊頭目skillAbout.spawnPoints[0].position, melee.transform.position);
        Assert.Equal(tool.惡鯊頭目skillAbout.spawnPoints[1].position, healer.transform.position);
        Assert.True(melee.GetComponent<NetworkIdentity>().netId.Value > 0 && healer.GetComponent<NetworkIdentity>().netId.Value > 0);
        Assert.Equal(2, Named("特效2(Clone)").Length);

        // lightning on the player: at a fifth of its HP the boss strikes four times
        boss.GetComponent<怪物HP>().HpValue = 6000;
        // One step lets the lowered HP be seen before the lightning state reads it.
        EngineHost.Step();
        EngineHost.EnterState(ai, State<Spawn閃電inAnim>());
        EngineHost.StepSeconds(2.5f);
        GameObject[] bolts = Named("閃電(Clone)");
        Assert.Equal(4, bolts.Length);
        // All four bolts appear 4 units straight above the player's move transform.
        Assert.All(bolts, b => Assert.Equal(playerMove.position + new Vector3(0, 4, 0), b.transform.position));

        // the healer's orb flies to the wounded minion and heals it
        var meleeHp = melee.GetComponent<怪物HP>();
        // The minion starts wounded at 4000, so the heal shows as a rise to 9000, a gain of 5000.
        meleeHp.HpValue = 4000;
        Animator healerAi = healer.transform.GetChild(0).GetComponent<Animator>();
        // Clears earlier sounds so the heal sound check only sees sounds from this point on.
        ComponentHost.ClearSounds();
        EngineHost.EnterState(healerAi, State<NetSpawnObjInAnim>(s => s.startlate = 0.3f));
        EngineHost.StepSeconds(0.35f);
        GameObject orb = Named("回復球(Clone)").Single();
        Transform hornAt = healer.GetComponent<惡鯊_BOSSNetTool>().惡鯊頭目skillAbout.角.transform;
        // The orb appears 1 unit ahead of the healer's horn, 0.3 s after the state begins.
        Assert.Equal(hornAt.position + hornAt.forward, orb.transform.position);
        // it fades in on the way, and turns opaque once nearly solid
        Material orbMat = orb.GetComponent<Renderer>().material;
        // At 0.35 s the orb is only partly faded in, with alpha between 0.35 and 0.5.
        Assert.InRange(orbMat.color.a, 0.35f, 0.5f);
        EngineHost.StepSeconds(1.8f);
        Assert.True(orb != null);
        Assert.True(orbMat.color.a >= 0.95f && orbMat.GetInt("_ZWrite") == 1);
        // Steps up to 600 times until the orb is destroyed on arrival, and fails if it never
        // arrives.
        Assert.True(EngineHost.StepUntil(() => orb == null, 600));
        EngineHost.Step();
        Assert.Equal(9000, meleeHp.HpValue);
        Assert.Contains(ComponentHost.Sounds, p => p.Clip == melee.GetComponent<惡鯊登場設定>().回復sd);
        Assert.Single(Named("特效4(Clone)"));
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// Checks that the hidden shark stays hidden and without HP or attack until the last fish of
    /// area 3 is gone, and that the local camera then follows its entrance.
    /// </summary>
    [Fact]
    public void HiddenSharkEntersWhenItsAreaIsDownToIt()
    {
        遊戲初始化 player = Scenes.StartMatch();
        GameObject shark = GameObject.Find("惡鯊");
        Animator ai = shark.transform.GetChild(0).GetComponent<Animator>();
        FollowTransform camTarget = player.主角Cam.GetComponent<SmoothFolow>().target.GetComponent<FollowTransform>();
        Assert.False(ai.GetComponent<Renderer>().enabled);
        Assert.False(shark.GetComponent<怪物HP>().enabled || shark.GetComponent<攻擊判定Ver2>().enabled);

        // one of the area's two fish falls: still hidden
        GameObject[] fish = Monsters(Scenes.翻刃魚, Scenes.Area3);
        // Removing one of the area's two fish leaves one alive, so the shark stays hidden.
        Object.Destroy(fish[0]);
        EngineHost.StepSeconds(0.5f);
        Assert.False(ai.GetComponent<Renderer>().enabled);

        // the last one falls: shown, and the local camera turns to it
        Object.Destroy(fish[1]);
        EngineHost.Step(2);
        Assert.True(惡鯊登場設定.登場ing);
        Assert.True(ai.GetComponent<Renderer>().enabled && shark.GetComponent<怪物HP>().enabled);
        // The local camera's follow target moves to the shark's entrance camera child.
        Assert.Equal(shark.transform.FindChild("登場鏡頭target"), camTarget.target);
        // the entrance animation holds 登場ing while it plays
        EngineHost.EnterState(ai, State<SyncSetAnim>(s => { s.ParName = "登場ing"; s.isBool = true; s.bool參數 = true; }));
        EngineHost.StepSeconds(2f);
        Assert.True(shark.GetComponent<Animator>().enabled);
        Assert.True(ai.GetBool("登場"));
        EngineHost.EnterState(ai, State<SyncSetAnim>(s => { s.ParName = "登場ing"; s.isBool = true; s.bool參數 = false; }));
        // After the entrance, the shark navigates with its NavMeshAgent instead of its root
        // animator. The camera goes back to the player and keeps the shark as its auto-follow
        // target.
        EngineHost.StepSeconds(7f);
        Assert.True(shark.GetComponent<惡鯊登場設定>().登場完畢);
        Assert.False(惡鯊登場設定.登場ing);
        Assert.True(shark.GetComponent<NavMeshAgent>().enabled);
        Assert.False(shark.GetComponent<Animator>().enabled);
        Assert.Equal(player.Charmov.transform, camTarget.target);
        Assert.Equal(shark.transform, player.Charmov.鏡頭自動跟隨相關.autoFollowTmp);
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// Builds n short silent clips named by index: 441 samples of one channel at 44100 Hz, so 0.01
    /// s each.
    /// </summary>
    static AudioClip[] Clips(string name, int n)
    {
        return Enumerable.Range(0, n).Select(i => AudioClip.Create(name + i, 441, 1, 44100, false)).ToArray();
    }

    /// <summary>
    /// Checks the timing and conditions of the boss's roar, ground wave, sound wave, bite, claw and
    /// vomit states.
    /// </summary>
    [Fact]
    public void SharkAttackStatesRoarWaveBiteClawAndVomit()
    {
        Scenes.StartMatch();
        Transform ai = GameObject.Find("惡鯊頭目").transform.GetChild(0);
        Animator anim = ai.GetComponent<Animator>();
        System.Func<string, ParticleSystem> ps = n => ai.FindChild(n).GetComponent<ParticleSystem>();
        AudioSource voice = ai.GetComponent<AudioSource>();
        // Starts from an empty sound list so each check counts only sounds from this test.
        ComponentHost.ClearSounds();

        // roar: a cry 2 s on, unless the shark is running by then
        var roar = State<惡鯊吼叫>(s => s.aud = Clips("吼", 6));
        EngineHost.EnterState(anim, roar);
        // The cry comes at 2 s: nothing at 1.9 s, and exactly one by 2.1 s, drawn from the six
        // given clips.
        EngineHost.StepSeconds(1.9f);
        Assert.Empty(ComponentHost.Sounds.Where(p => p.Source == voice));
        EngineHost.StepSeconds(0.2f);
        Assert.Contains(ComponentHost.Sounds.Single(p => p.Source == voice).Clip, roar.aud);
        anim.SetBool("跑步", true);
        // Entering again while 跑步 is true gives no second cry, so the count stays at one.
        EngineHost.EnterState(anim, roar);
        EngineHost.StepSeconds(2.1f);
        Assert.Single(ComponentHost.Sounds.Where(p => p.Source == voice));
        anim.SetBool("跑步", false);

        // ground wave after its delay, with the camera blur
        EngineHost.EnterState(anim, State<地波產生WithAnim>(s => { s.startlate = 0.3f; s.use模糊 = true; }));
        // Nothing plays at 0.25 s, and by 0.35 s the wave plays after its 0.3 s delay. The camera
        // blur is set to the same 0.3.
        EngineHost.StepSeconds(0.25f);
        Assert.False(ps("地波").isPlaying);
        EngineHost.StepSeconds(0.1f);
        Assert.True(ps("地波").isPlaying);
        Assert.Equal(0.3f, 鏡頭腳本控制.sc.模糊量);

        // sound wave (roar kind) and bite (bite kind: the jaw's 咬, cleared by the bite state)
        EngineHost.EnterState(anim, State<吼叫音波>(s => s.startdelay = new[] { 0.1f }));
        EngineHost.StepSeconds(0.15f);
        // The default kind plays the sound wave particles and sets 噴, which is cleared by 2.65 s.
        Assert.True(ps("音波").isPlaying && ai.FindChild("音波").GetComponent<Animator>().GetBool("噴"));
        EngineHost.StepSeconds(2.5f);
        Assert.False(ai.FindChild("音波").GetComponent<Animator>().GetBool("噴"));
        Animator jaw = ai.FindChild("嘴").GetComponent<Animator>();
        EngineHost.EnterState(anim, State<吼叫音波>(s => { s.產生類型 = 吼叫音波.嘴產生類型.咬; s.startdelay = new[] { 0.1f }; }));
        EngineHost.StepSeconds(0.15f);
        Assert.True(jaw.GetBool("咬"));
        // The jaw's own bite state clears 咬 one step later.
        EngineHost.EnterState(jaw, State<惡鯊_咬>());
        EngineHost.Step();
        Assert.False(jaw.GetBool("咬"));

        // two claw swipes, each with its particles and a swipe sound; none once the shark is dead
        ComponentHost.ClearSounds();
        // Two swipes at 0.1 s and 0.2 s, each playing its own particle child and one clip out of
        // the three.
        var claw = State<惡鯊_爪擊Particle>(s => { s.aud = Clips("爪", 3); s.startdelay = new[] { 0.1f, 0.2f }; s.移動次數 = 2; });
        EngineHost.EnterState(anim, claw);
        EngineHost.StepSeconds(0.15f);
        Assert.True(ps("爪擊/爪擊0").isPlaying);
        Assert.False(ps("爪擊/爪擊1").isPlaying);
        EngineHost.StepSeconds(0.2f);
        Assert.True(ps("爪擊/爪擊1").isPlaying);
        // The two swipes play the first two clips in order, and the third is unused.
        Assert.Equal(claw.aud.Take(2), ComponentHost.Sounds.Select(p => p.Clip));
        anim.SetBool("已死亡", true);
        EngineHost.EnterState(anim, claw);
        EngineHost.StepSeconds(0.4f);
        // With 已死亡 set, the claw state plays no more sounds, so the count stays at 2.
        Assert.Equal(2, ComponentHost.Sounds.Count);
        anim.SetBool("已死亡", false);

        // vomit after its delay
        EngineHost.EnterState(anim, State<惡鯊_嘔吐產生腳本>(s => s.startlateTime = 0.4f));
        // The 0.4 s delay: nothing at 0.35 s, and both vomit particles play by 0.45 s.
        EngineHost.StepSeconds(0.35f);
        Assert.False(ps("嘔吐/嘔吐0").isPlaying);
        EngineHost.StepSeconds(0.1f);
        Assert.True(ps("嘔吐/嘔吐0").isPlaying && ps("嘔吐/嘔吐1").isPlaying);
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// Single player: the area 1 spawner fills during the first second, and later areas wake one at
    /// a time as the area before them empties.
    /// </summary>
    [Fact]
    public void WavesSpawnOnTheHostAndWakeAreaByArea()
    {
        Scenes.StartSinglePlayer();
        GameObject spawner = GameObject.Find("延遲新增物件_1_開始地區");
        // The spawner itself is untagged, so tag lookups find only the fish it creates, not the
        // spawner.
        Assert.Equal("Untagged", spawner.tag);
        Assert.Equal(0, spawner.transform.childCount);
        EngineHost.StepSeconds(1f);
        Assert.Equal(3, spawner.transform.childCount);
        for (int i = 0; i < 3; i++)
        {
            Transform fish = spawner.transform.GetChild(i);
            Assert.Equal(Scenes.翻刃魚, fish.tag);
            Assert.Equal(Scenes.Area1, fish.GetComponent<GameSetAbleTag>().strTag);
            Assert.True(fish.GetComponent<NetworkIdentity>().netId.Value > 0);
            Assert.True(fish.GetComponent<NavMeshAgent>().enabled);
            // Each fish lands within 5 horizontal units of the spawner.
            Assert.InRange(Flat(fish.position, spawner.transform.position), 0f, 5f);
        }

        // area 2 sleeps while area 1 has monsters, and wakes once area 1 is clear
        EngineHost.StepSeconds(1f);
        GameObject[] area2 = Monsters(Scenes.圓毒葵, Scenes.Area2);
        Assert.Equal(2, area2.Length);
        // While area 1 has fish, every area 2 monster has its AI, HP, renderer and trail image
        // turned off.
        Assert.All(area2, m => Assert.False(m.GetComponent<傷害顯示And怪物AI>().enabled || m.GetComponent<怪物HP>().enabled
            || m.GetComponentInChildren<Renderer>().enabled || m.GetComponentInChildren<UI_ImageChangeLerp>().enabled));
        Assert.True(Monsters(Scenes.翻刃魚, Scenes.Area1)[0].GetComponent<怪物HP>().enabled);
        // A disabled script is added to the first monster's list of children, to check that waking
        // also turns on listed objects.
        var part = new GameObject("部位").AddComponent<UseTimeCounter>();   // a part's script, off while asleep
        part.enabled = false;
        area2[0].GetComponent<FPS優化_啟動區域化>().childs = new[] { part.gameObject };
        foreach (GameObject m in Monsters(Scenes.翻刃魚, Scenes.Area1)) Object.Destroy(m);
        // After every area 1 fish is destroyed, 1.3 s brings the area count to 0 and wakes area 2.
        EngineHost.StepSeconds(1.3f);
        Assert.Equal(0, GameStartSetting.MonSterCount_1_Count);
        Assert.All(area2, m => Assert.True(m.GetComponent<傷害顯示And怪物AI>().enabled && m.GetComponent<攻擊判定Ver2>().enabled
            && m.GetComponentInChildren<Renderer>().enabled && m.GetComponentInChildren<UI_ImageChangeLerp>().enabled));
        Assert.True(part.enabled);
        // area 3 still waits for area 2
        Assert.False(Monsters(Scenes.翻刃魚, Scenes.Area3)[0].GetComponent<怪物HP>().enabled);
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// HP stays at 1000 with the fish 2 units behind, 3.5 units ahead, or 2 units ahead during
    /// combo step 4. Combo step 1 then lands one hit of 100 times the current rhythm multiplier.
    /// </summary>
    [Fact]
    public void NoHitBehindOutOfReachOrInAComboFinisher()
    {
        遊戲初始化 player = Scenes.StartMatch();
        Transform pa = player.主角anim.transform;
        var hp = Monsters(Scenes.翻刃魚, Scenes.Area1)[0].GetComponent<怪物HP>();
        EngineHost.EnterState(player.主角anim, State<攻擊判定開或關>());
        // Two steps are taken at each spot so that a hit would have had time to register.
        foreach (Vector3 at in new[] { -pa.forward * 2, pa.forward * 3.5f })
        {
            hp.transform.position = pa.position + at;
            EngineHost.Step(2);
        }
        player.主角anim.SetFloat("comboState", 4);
        hp.transform.position = pa.position + pa.forward * 2;
        EngineHost.Step(2);
        Assert.Equal(1000, hp.HpValue);
        player.主角anim.SetFloat("comboState", 1);
        EngineHost.Step(2);
        // The multiplier is read when the assertion runs. With it at 1, HP would be 900, and with
        // the 8 left by the first fact, 200.
        Assert.Equal(1000 - 100 * 節奏系統_變小anim.combo加成倍率, hp.HpValue);
    }
}
