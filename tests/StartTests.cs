/*
 * Runs the game from the title screen through the single-player button, then checks that a host
 * starts on localhost port 5555, level 1 loads and exactly one player spawns.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityStandIn;
using Xunit;

public class StartTests
{
    [Fact]
    public void TitleToSpawnedLocalPlayerInSinglePlayer()
    {
        Scenes.Start();
        EngineHost.StepSeconds(2.5f);
        EngineHost.TapKey(KeyCode.Space);
        EngineHost.StepSeconds(2f);
        Assert.True(MainMenuStart.isPostBack);

        Scenes.Click(GameObject.Find("MenuCanvas/UI1/單人模式"));
        // Allows up to 600 steps for the server start and level load, so a player that never
        // spawns fails here rather than at the later checks.
        Assert.True(EngineHost.StepUntil(() => Program.LocalPlayer() != null, 600));

        Assert.True(NetworkServer.active);
        Assert.Equal("localhost", NetworkManager.singleton.networkAddress);
        Assert.Equal(5555, NetworkManager.singleton.networkPort);
        Assert.Equal(1, EngineHost.LoadedLevel);
        Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
        Assert.Empty(EngineHost.Errors);
    }
}
