// The example host: starts the game as the Unity player would, passes the title, clicks single
// player and steps frames until the local player stands in the level.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityStandIn;

public static class Program
{
    public static int Main()
    {
        EngineHost.QuietLog = true;
        Scenes.Start();
        return Run() ? 0 : 1;
    }

    /// <summary>Title → single player → the local player spawned in the level → READY → leaving from the
    /// pause menu, printing each step; true when the local player was spawned.</summary>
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
        EngineHost.StepSeconds(1f);
        EngineHost.TapButton("Cancel");
        EngineHost.Step();
        Scenes.Click(GameObject.Find("GameUI/離開"));
        EngineHost.StepSeconds(1f);
        GameObject title = GameObject.Find("MenuCanvas/請按任意鍵開始遊戲");
        Console.WriteLine("Paused and left: host " + (NetworkServer.active ? "running" : "stopped") + ", level " + EngineHost.LoadedLevel
            + (title != null && !title.GetComponent<UnityEngine.UI.Text>().enabled ? ", menu without the title" : ""));
        // Each distinct error once, with where it was raised and how often.
        foreach (var e in EngineHost.Errors.GroupBy(x => string.Join(" ", x.Split('\n').Take(2).Select(l => l.Trim()))))
            Console.WriteLine("engine error" + (e.Count() > 1 ? " (x" + e.Count() + ")" : "") + ": " + e.Key);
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
