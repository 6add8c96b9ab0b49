// The example host: starts the game as the Unity player would, passes the title, clicks single
// player and steps frames until the local player stands in the level.
using System;
using UnityEngine;
using UnityEngine.Networking;
using UnityStandIn;

public static class Program
{
    public static int Main()
    {
        Scenes.Start();
        Run();
        return LocalPlayer() != null ? 0 : 1;
    }

    /// <summary>Title → single player → the local player spawned in the level, printing each step.</summary>
    public static bool Run()
    {
        Console.WriteLine("Menu loaded: level " + EngineHost.LoadedLevel);
        EngineHost.StepSeconds(2.5f);
        EngineHost.TapKey(KeyCode.Space);
        EngineHost.StepSeconds(2f);
        Console.WriteLine("Title passed: " + MainMenuStart.isPostBack);
        Scenes.Click(GameObject.Find("MenuCanvas/UI1/單人模式"));
        Console.WriteLine("Single player clicked: " + NetWorkManager_Custom.單機);
        bool spawned = EngineHost.StepUntil(() => LocalPlayer() != null, 600);
        NetworkManager nm = NetworkManager.singleton;
        Console.WriteLine("Host: " + NetworkServer.active + " at " + nm.networkAddress + ":" + nm.networkPort + ", level " + EngineHost.LoadedLevel);
        遊戲初始化 player = LocalPlayer();
        Console.WriteLine(spawned ? "Local player spawned: " + player.name + ", animator tagged " + player.主角anim.tag : "No local player");
        Scenes.Click(GameObject.Find("GameUI/選角介面/UIGroup/準備完成"));
        bool started = EngineHost.StepUntil(() => player != null && player.Charmov.gameObject.activeInHierarchy, 600);
        Console.WriteLine(started ? "READY: match started, CharMove on" : "Match did not start");
        foreach (string e in EngineHost.Errors) Console.WriteLine("engine error: " + e.Split('\n')[0]);
        return spawned;
    }

    /// <summary>The spawned local player: its animator object is tagged PlayerAnimator (it stays inactive until the match starts).</summary>
    public static 遊戲初始化 LocalPlayer()
    {
        foreach (GameObject p in GameObject.FindGameObjectsWithTag("Player"))
        {
            var init = p.GetComponent<遊戲初始化>();
            if (init != null && init.isLocalPlayer && init.主角anim.tag == "PlayerAnimator") return init;
        }
        return null;
    }
}
