// The player prefab, as the network manager's playerPrefab: P-root (tag Player)
// → 主角Camera, 攝影機追蹤_target, P-move (tag PlayerTarget, inactive until the match starts)
// → P-body → P-anim (the player's Animator).
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityStandardAssets.CinematicEffects;
using UnityStandardAssets.ImageEffects;
using UnityStandIn;
using XftWeapon;

public static partial class Scenes
{
    /// <summary>
    /// Creates a named prefab that carries a ParticleSystem. The effect arrays below use one of
    /// these per index: comboEff0 to comboEff4, lateEff0 to lateEff3, and eff0 to eff5.
    /// </summary>
    static GameObject Effect(string name)
    {
        GameObject e = EngineHost.NewPrefab(name);
        e.AddComponent<ParticleSystem>();
        return e;
    }

    /// <summary>
    /// Builds the prefab that Start stores in PlayerPrefab and that BuildMenu gives the network
    /// manager as playerPrefab. The hierarchy is assembled first and the script components are
    /// added afterwards, so every object and component they are handed already exists.
    /// </summary>
    static GameObject BuildPlayerPrefab()
    {
        GameObject root = EngineHost.NewPrefab("Player");
        root.tag = "Player";
        root.AddComponent<NetworkIdentity>();

        GameObject cam = Obj(root, "主角Camera", typeof(Camera), typeof(AudioListener), typeof(GlobalFog), typeof(CameraMotionBlur));
        cam.GetComponent<CameraMotionBlur>().enabled = false;
        GameObject camTarget = Obj(root, "攝影機追蹤_target", typeof(FollowTransform));
        var follow = cam.AddComponent<SmoothFolow>();
        follow.target = camTarget.transform;
        cam.AddComponent<鏡頭腳本控制>();
        cam.AddComponent<CamEpForRect>();
        // The camera starts inactive. StartMatch steps until 主角Cam is active in the hierarchy,
        // taking that as the sign that the match has begun.
        cam.SetActive(false);

        GameObject move = Obj(root, "P-move", typeof(CharacterController), typeof(CapsuleCollider));
        move.tag = "PlayerTarget";
        move.GetComponent<CapsuleCollider>().isTrigger = true;
        // Camera chain: SmoothFolow on the camera follows camTarget, and camTarget's
        // FollowTransform copies P-move's position. Moving P-move therefore moves the view.
        camTarget.GetComponent<FollowTransform>().target = move.transform;
        camTarget.GetComponent<FollowTransform>().position_Follow = true;
        GameObject body = Obj(move, "P-body", typeof(CapsuleCollider));
        // P-anim is P-body's child(0): hit boxes, pickups and the water test the PlayerAnimator tag there.
        GameObject anim = Obj(body, "P-anim", typeof(Animator), typeof(UseTimeCounter), typeof(AudioSource));
        Obj(body, "ShadowTag");
        Obj(anim, "產生跑步Eff", typeof(ParticleSystem), typeof(產生跑步eff));
        GameObject dower = Obj(anim, "Dower");
        Obj(anim, "4combo石頭產生點", typeof(ParticleSystem), typeof(產生石頭));
        GameObject weapon = Obj(anim, "Weapon", typeof(Animator));
        weapon.GetComponent<Animator>().AddParameter("槍模式", AnimatorControllerParameterType.Bool);
        GameObject glow = Obj(weapon, "刀發亮", typeof(Animator));
        glow.GetComponent<Animator>().AddParameter("拔刀", AnimatorControllerParameterType.Bool);
        // The character's skinned mesh, whose afterimages Add殘影效果 leaves.
        GameObject skin = Obj(anim, "Body", typeof(SkinnedMeshRenderer));
        // A three-vertex mesh gives the SkinnedMeshRenderer a sharedMesh with actual vertices
        // rather than an empty one.
        var bodyMesh = new Mesh();
        bodyMesh.vertices = new[] { Vector3.zero, Vector3.up, Vector3.right };
        skin.GetComponent<SkinnedMeshRenderer>().sharedMesh = bodyMesh;
        skin.GetComponent<SkinnedMeshRenderer>().material = new Material(Shader.Find("Standard"));
        skin.AddComponent<Add殘影效果>();
        GameObject trail = Obj(weapon, "刀軌", typeof(TrailRenderer));
        Obj(trail, "軌1", typeof(TrailRenderer));
        Obj(trail, "軌2", typeof(TrailRenderer));
        GameObject newTrail = Obj(weapon, "新刀軌", typeof(XWeaponTrail));
        newTrail.GetComponent<XWeaponTrail>().enabled = false;

        GameObject ui = UI(move, "Cav主角UI相關", typeof(Canvas));
        GameObject hpAbout = UI(ui, "HP About");
        GameObject hp = UI(hpAbout, "HP", typeof(Image));
        GameObject mpAbout = UI(ui, "MP About");
        GameObject mp = UI(mpAbout, "MP", typeof(Image));
        Obj(move, "人物combo成功Eff", typeof(ParticleSystem));
        Obj(move, "FollowTag", typeof(AudioSource));
        Obj(move, "AtkPoint").tag = "AtkPoint";

        var charMove = move.AddComponent<CharMove>();
        charMove.主角Cam = cam.GetComponent<Camera>();
        charMove.攝影機追蹤Targect = camTarget;
        charMove.主角_Anim = anim.GetComponent<Animator>();
        charMove.smoothfw = follow;
        move.AddComponent<comboEff>();
        move.AddComponent<AudioListener>();
        // P-move stays inactive until the match starts, and with it the body, the animator, the
        // effects and the player UI beneath it. StartMatch waits for Charmov's object to become
        // active.
        move.SetActive(false);

        // The parameters of the player's animator controller.
        Animator animator = anim.GetComponent<Animator>();
        // The controller's parameters are created by name: four Float, eighteen Bool and one
        // Trigger.
        foreach (string f in new[] { "速度", "combo", "comboState", "comboClickWaitTime" })
            animator.AddParameter(f, AnimatorControllerParameterType.Float);
        foreach (string b in new[] { "拔刀", "在拔收刀", "防禦", "防禦被打", "被打", "被打等待起身", "死亡ing", "死亡等待起身", "翻滾", "翻滾ing",
                                     "轉轉", "跳1開關", "跳2開關", "跳攻1", "Skill2集氣ing", "Skill3集氣ing", "Skill2集氣Up", "鏡頭跟隨ing" })
            animator.AddParameter(b, AnimatorControllerParameterType.Bool);
        animator.AddParameter("被打僵", AnimatorControllerParameterType.Trigger);
        var animScript = anim.AddComponent<主角_Animator>();
        animScript.Mp = mp.GetComponent<Image>();
        animScript.鐮刀軌跡 = trail.transform;
        animScript.武器_Anim = weapon.GetComponent<Animator>();

        // 遊戲初始化 sits on the root and is the component that StartSinglePlayer and StartMatch return
        // through Program.LocalPlayer. It is given the animator, CharMove and camera built above.
        var init = root.AddComponent<遊戲初始化>();
        init.主角anim = anim.GetComponent<Animator>();
        init.Charmov = charMove;
        init.主角Cam = cam;
        init.解謎ing = Obj(root, "解謎ing");
        init.解謎ing.SetActive(false);
        init.comboEffs = Enumerable.Range(0, 5).Select(i => Effect("comboEff" + i)).ToArray();
        init.火焰軌跡 = Obj(weapon, "火焰軌跡", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        // emission is a module struct that writes through to its particle system. Disabling it on
        // this local copy still switches off the fire trail's emission.
        var fire = init.火焰軌跡.emission;
        fire.enabled = false;   // lit only by FireTrailEmission states
        init.集氣法陣 = Obj(root, "集氣法陣", typeof(ParticleSystem));
        init.集氣法陣.SetActive(false);

        var value = root.AddComponent<Player_Sync_Value>();
        value.Hp = hp.GetComponent<Image>();
        value.Mp = mp.GetComponent<Image>();
        value.Helperenable = new[] { trail, trail };
        value.lateEffPlayObj = Enumerable.Range(0, 4).Select(i => Effect("lateEff" + i)).ToArray();
        var sound = root.AddComponent<Player_Sync_Sound_or_Other>();
        sound.source = root.AddComponent<AudioSource>();
        sound.Knife發亮 = glow.GetComponent<Animator>();
        // Creates twenty-four mono clips of 4410 samples at 44100 Hz, each 0.1 s long, named
        // playerSd0 to playerSd23.
        sound.clip = Enumerable.Range(0, 24).Select(i => AudioClip.Create("playerSd" + i, 4410, 1, 44100, false)).ToArray();
        var enable = root.AddComponent<Player_Sync_Enable>();
        enable.effObjs = Enumerable.Range(0, 6).Select(i => Effect("eff" + i)).ToArray();
        enable.新刀軌 = newTrail.GetComponent<XWeaponTrail>();
        root.AddComponent<Player_Sync_障壁>();
        root.AddComponent<UI_SyncMessage>();
        var pos = root.AddComponent<Pllayer_Sync_Position>();
        // The field names follow the array index. Index 0 fills myTransform, index 1 fills
        // myTransform1, and so on up to index 8, where newTrail goes into myTransform8. Reordering
        // this array changes which transform each field receives.
        Transform[] points = { move.transform, body.transform, anim.transform, camTarget.transform, cam.transform, weapon.transform, trail.transform, dower.transform, newTrail.transform };
        for (int i = 0; i < points.Length; i++) SetPrivate(pos, i == 0 ? "myTransform" : "myTransform" + i, points[i]);
        SetPrivate(pos, "刀軌", trail.GetComponent<TrailRenderer>());
        // camera feedback: rumble on the root, shake on the camera target, low-HP vignette on the camera
        root.AddComponent<XboxForceFeedbacck>();
        camTarget.AddComponent<震動>();
        var feedback = cam.AddComponent<CameraHpValueFeedbackEffectCtrl>();
        // LensAberrations is added to the camera and handed to the HP feedback effect as sc, with
        // the HP bar image as its HPValue.
        feedback.sc = cam.AddComponent<LensAberrations>();
        feedback.HPValue = hp.GetComponent<Image>();
        return root;
    }

    /// <summary>Sets a [SerializeField] private field, as the inspector does.</summary>
    public static void SetPrivate(object target, string field, object value)
    {
        // Looks up the field on the target's runtime type. With Instance, NonPublic and Public it
        // finds public fields and private fields declared on that type, but not private fields of
        // base classes. An unknown name makes GetField return null, so SetValue then throws
        // NullReferenceException. A value of the wrong type makes SetValue throw
        // ArgumentException.
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).SetValue(target, value);
    }
}
