// The level's parts for the player: the rhythm ring of the combos, the skill HUD's slots,
// the lock-on marker's animator, the head-up HP/MP bars the player's sync fills,
// a fall trigger with its save point, a heal pickup and a water volume.
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

public static partial class Scenes
{
    static partial void LevelPlayerParts(GameObject gameUI)
    {
        // Rhythm ring (節奏系統Manager): a ring prefab that shrinks over the combo step's window.
        GameObject rhythm = gameUI.transform.FindChild("節奏系統相關").gameObject;
        GameObject ring = EngineHost.NewPrefab("combo節拍器");
        ring.AddComponent<RectTransform>().sizeDelta = new Vector2(500, 500);
        ring.AddComponent<Image>();
        var shrink = ring.AddComponent<節奏系統_變小anim>();
        shrink.Rate = 50;
        shrink.擊中 = AudioClip.Create("擊中", 4410, 1, 44100, false);
        shrink.Source = EngineHost.NewPrefab("擊中Sd");
        shrink.Source.AddComponent<AudioSource>();
        shrink.擊中eff = EngineHost.NewPrefab("擊中eff");
        shrink.擊中eff.AddComponent<RectTransform>();
        shrink.擊中eff.AddComponent<Image>();
        shrink.CharacterFollowEff = EngineHost.NewPrefab("CharacterFollowEff");
        shrink.CharacterFollowEff.AddComponent<RectTransform>();
        shrink.CharacterFollowEff.AddComponent<Image>();
        shrink.CharacterFollowEff.AddComponent<FollowCamSize>();
        var rhythmManager = rhythm.AddComponent<節奏系統Manager>();
        rhythmManager.母物件 = UI(rhythm, "圈圈");
        rhythmManager.combo節拍器 = ring;

        // Skill HUD (UISkillSetup): three skill slots and one action slot with its name and key.
        GameObject skills = GameObject.Find("UISkillSetup");
        skills.GetComponent<Animator>().AddParameter("SW", AnimatorControllerParameterType.Bool);
        var hud = skills.GetComponent<UISkillSetup>();
        for (int i = 0; i < hud.技能Slot.Length; i++)
        {
            hud.技能Slot[i] = UI(skills, "技能" + i, typeof(Image)).GetComponent<Image>();
            hud.技能Slot[i].color = hud.未使用Color;
        }
        GameObject act = UI(skills, "行動0", typeof(Image));
        hud.行動Slot[0] = act.GetComponent<Image>();
        hud.行動名稱[0] = UI(act, "名稱", typeof(Text)).GetComponent<Text>();
        hud.行動按鍵[0] = UI(act, "按鍵", typeof(Text)).GetComponent<Text>();
        hud.SetAct(0, "變形防禦", false, "RB 鍵");

        // The lock-on marker's animator (bool SW).
        GameObject marker = gameUI.transform.FindChild("AutoFollowCamModeUIForMonSter").gameObject;
        marker.AddComponent<Animator>().AddParameter("SW", AnimatorControllerParameterType.Bool);
        marker.GetComponent<Image>().enabled = false;

        // Head-up bars of the in-game UI, found by tag once the match shows them (Player_Sync_Value);
        // the HP one (Player_DownHP) is the HP frame's HPValue (Scenes.Effects.cs).
        GameObject inGame = gameUI.transform.FindChild("遊戲中UI").gameObject;
        GameObject head = UI(inGame, "頭像");
        UI(head, "Player_UpHP", typeof(Image)).tag = "Player_UpHP";
        UI(head, "Player_DownMP", typeof(Image)).tag = "Player_DownMP";

        // A fall trigger below the start area with its save point on the way.
        GameObject fall = Obj(null, "掉下Trigger", typeof(BoxCollider));
        fall.GetComponent<BoxCollider>().isTrigger = true;
        fall.transform.position = new Vector3(0, -20, 0);
        fall.AddComponent<辦定掉下Trigger>().黑頻 = gameUI.transform.FindChild("黑頻UI").GetComponent<Animator>();
        GameObject save = Obj(fall, "SavePoint", typeof(BoxCollider), typeof(ReLifeTriggerSavePoint));
        save.GetComponent<BoxCollider>().isTrigger = true;
        save.transform.position = new Vector3(0, 0, 10);

        // A heal pickup near the start (TriggerEnterFollow: it follows the player in and adds HP).
        GameObject heal = Obj(null, "補血道具", typeof(SphereCollider));
        heal.GetComponent<SphereCollider>().isTrigger = true;
        heal.transform.position = new Vector3(2, 1, 4);
        var pickup = heal.AddComponent<TriggerEnterFollow>();
        pickup.SdPlayer = EngineHost.NewPrefab("補血SdPlayer");
        pickup.SdPlayer.AddComponent<AudioSource>();
        pickup.補血音效 = new[] { AudioClip.Create("補血0", 4410, 1, 44100, false), AudioClip.Create("補血1", 4410, 1, 44100, false) };
        pickup.回血 = Effect("回血");

        // A pond: the water volume (Add水濺起) with its splash.
        GameObject pond = Obj(null, "水池", typeof(BoxCollider), typeof(Add水濺起));
        pond.GetComponent<BoxCollider>().isTrigger = true;
        pond.transform.position = new Vector3(-10, 0, 0);
        Obj(pond, "水花", typeof(ParticleSystem));
    }
}
