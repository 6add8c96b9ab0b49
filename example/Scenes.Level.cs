// Scene 1, the level: the GameUI canvas with the lobby (選角介面), the objects the
// scripts find by name, and the parts each area adds (the partial methods below, one file each).
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using UnityStandIn;

public static partial class Scenes
{
    static partial void LevelPlayerParts(GameObject gameUI);
    static partial void LevelMonsters(GameObject gameUI);
    static partial void LevelStory(GameObject gameUI);
    static partial void LevelEffects(GameObject gameUI);

    static void BuildLevel()
    {
        // GameUI is the root canvas. Program clicks GameUI/離開 and GameUI/選角介面/UIGroup/準備完成 by
        // these exact paths, so renaming any of these children breaks the run.
        GameObject gameUI = UI(null, "GameUI", typeof(Canvas));
        UI(gameUI, "離開", typeof(Image), typeof(Button));
        GameObject lobby = UI(gameUI, "選角介面");
        lobby.tag = "選角介面";
        GameObject group = UI(lobby, "UIGroup");
        MenuButton(group, "選擇角色", 3);
        MenuButton(group, "準備完成", 3);
        MenuButton(group, "離開遊戲", 3);
        MenuButton(group, "遊戲設定", 4, false);
        UI(group, "透明遮罩", typeof(Image));
        UI(lobby, "任務說明");
        // The host and guest panels get the same children: each address Text holds its own state
        // Text as a child.
        foreach (string side in new[] { "Sync_HostPlayerMessage", "Sync_GuestPlayerMessage" })
        {
            GameObject m = UI(lobby, side);
            UI(UI(m, "L_IPAddress", typeof(Text)), "L_IPState", typeof(Text));
            UI(UI(m, "R_IPAddress", typeof(Text)), "R_IPState", typeof(Text));
        }
        UI(UI(lobby, "Sync_SumState"), "Text", typeof(Text));
        UI(UI(lobby, "RightMessage"), "ButtomPic", typeof(Image));
        UI(gameUI, "右底");
        // This one Animator is handed to MainMenuStart and 開始選單Script below, and LevelPlayerParts
        // later finds 黑頻UI by name for the fall trigger.
        GameObject black = UI(gameUI, "黑頻UI", typeof(Image), typeof(Animator));
        UI(gameUI, "電影黑底", typeof(Image), typeof(Animator));
        GameObject inGame = UI(gameUI, "遊戲中UI");
        GameObject rhythm = UI(gameUI, "節奏系統相關");
        UI(rhythm, "擊打判定動畫點");
        UI(gameUI, "計時器", typeof(Text));
        UI(gameUI, "GamingMessage", typeof(Text));
        UI(gameUI, "AutoFollowCamModeUIForMonSter", typeof(Image), typeof(a_2DUItoCameraPosAndSizeMacher));
        GameObject back;
        GameObject settings = SettingsPanel(gameUI, 4, out back);

        var menu = gameUI.AddComponent<MainMenuStart>();
        menu.levellock = true;
        menu.UISd = Clips(5);
        menu.黑頻UI = black.GetComponent<Animator>();
        menu.設定選單 = settings;
        gameUI.AddComponent<開始選單Script>().黑頻 = black.GetComponent<Animator>();

        // BGMPlayer, Map, the in-game UI and the rhythm group start inactive and are handed to
        // 選擇角色. LevelEffects reaches BGMPlayer only through choose.BGMPlayer, so that assignment
        // must come before LevelEffects runs.
        GameObject bgm = Obj(null, "BGMPlayer", typeof(AudioSource));
        bgm.SetActive(false);
        GameObject map = Obj(null, "Map");
        map.SetActive(false);
        inGame.SetActive(false);
        rhythm.SetActive(false);
        GameObject previewCam = Obj(null, "投射人物Cam", typeof(Camera), typeof(CameraMotionBlur));
        GameObject followTag = Obj(null, "FollowTag", typeof(GUIText), typeof(Animator));
        var choose = lobby.AddComponent<選擇角色>();
        choose.BGMPlayer = bgm; choose.節奏系統 = rhythm; choose.Map = map; choose.遊戲中UI = inGame;
        choose.投射人物Cam = previewCam.AddComponent<SmoothFolow>();
        choose.FollowTag = followTag.GetComponent<GUIText>();
        choose.FinishSprite = Sprite.Create(new Texture2D(4, 4) { name = "準備完成" }, new Rect(0, 0, 4, 4), Vector2.zero);
        lobby.AddComponent<CursorCtrl>();

        Obj(null, "GameStartSetting", typeof(GameStartSetting));
        // LevelPlayerParts looks up UISkillSetup with GameObject.Find, so this object has to exist
        // before that call.
        GameObject skills = Obj(null, "UISkillSetup", typeof(Animator));
        skills.AddComponent<UISkillSetup>().AutoFwCamAbout = skills.GetComponent<Animator>();
        Obj(null, "SoundPlayer", typeof(AudioSource), typeof(AudioListener));
        Obj(null, "人物群組");
        // LevelEffects finds 場景 by name to parent the LOD meshes and set-up objects under it.
        Obj(null, "場景").layer = LayerMask.NameToLayer("場景");

        // The area parts run last because each one finds objects built above, such as 節奏系統相關,
        // 遊戲中UI and 選角介面, by name.
        LevelPlayerParts(gameUI);
        // BuildDamageNumber must precede LevelMonsters, because MonsterPrefab copies
        // DamageNumberPrefab into 攻擊判定Ver2.傷害數字. Called later, that field would stay null.
        BuildDamageNumber();
        LevelMonsters(gameUI);
        LevelStory(gameUI);
        LevelEffects(gameUI);
    }
}
