/*
 * Loads single scenes outside a run and checks each script through the objects and output it
 * leaves: player movement and health, a tap leading to the lobby, the thrown shuriken, the login
 * scene, and a monster pool. The login test starts a local server on a free port and passes the
 * port through an environment variable. The pool test reads the buttons the scene draws.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// PlayerMove, SceneMove, Shuriken, Login against the login server stand-in, and the
// monster pool in Main.
public class SmallScriptTests
{
    [Fact]
    public void PlayerMovesWithTheAxisAndLosesHealthEachTick()
    {
        // A horizontal axis of 1 for 1 s carries the player to about x 10, and health is logged as
        // it drops from 1.
        Session s = new Session("load PlayerMove", "axis Horizontal 1", "wait 1");
        Assert.InRange(s.Obj("Player").transform.position.x, 9.8f, 10.2f);
        string log = s.Output.ToString();
        Assert.Contains("HP 1", log);
        Assert.Contains("HP 0.9", log);

        // By 1.5 s health is 0 and game over is logged. Movement stops at once, so x stays near
        // 10.
        s.Do("axis Horizontal 0", "wait 0.5");
        Assert.Equal(0f, s.Get<Slider>("HealthBar").value);
        Assert.Contains("게임오버", s.Output.ToString());
        Assert.InRange(s.Obj("Player").transform.position.x, 9.8f, 10.2f);
        Assert.True(s.Obj("GameOverText").activeSelf);

        // Input after game over moves nothing, and game over is logged only once.
        s.Do("axis Horizontal 1", "wait 1");
        Assert.Equal(1, s.Count("게임오버"));
        Assert.InRange(s.Obj("Player").transform.position.x, 9.8f, 10.2f);
    }

    [Fact]
    public void SceneMoveAsksForTheLobbyOnATap()
    {
        Session s = new Session("load SceneMove", "wait 1");
        Assert.DoesNotContain("LobbyScene", s.Output.ToString());
        s.Do("tap");
        Assert.Contains("LobbyScene was asked for", s.Output.ToString());
    }

    [Fact]
    public void ShurikenGrowsSpinsEasesOutAndIsDestroyedAtOneSecond()
    {
        // The shuriken is checked 0.12 s after release: it starts at scale 0.2 at (-2, 1.2).
        Session s = Session.InGame().Do("call GB2 GasDown", "wait 0.02", "call GB2 GasUp", "wait 0.12");
        Transform shuriken = s.Obj("Shuriken(Clone)").transform;
        Assert.Equal(0.2f, shuriken.localScale.x, 3);
        Assert.Equal("(-2, 1.2, 0)", shuriken.position.ToString());

        // It grows to full scale by about 0.32 s and has turned by then.
        s.Do("wait 0.1");
        Assert.InRange(shuriken.localScale.x, 0.6f, 0.99f);
        Assert.InRange(shuriken.position.x, -1.5f, 1f);
        s.Do("wait 0.1");
        Assert.Equal(1f, shuriken.localScale.x, 3);
        Assert.NotEqual(0f, shuriken.localEulerAngles.z);

        // It has eased to just short of x 2 by 0.92 s and is destroyed by 1.02 s.
        s.Do("wait 0.7");
        Assert.InRange(shuriken.position.x, 1.9f, 2f);
        // Unity's bool conversion on a GameObject is false once the object is destroyed.
        Assert.True(shuriken.gameObject);
        s.Do("wait 0.1");
        Assert.False(shuriken.gameObject);
        Assert.DoesNotContain(Engine.objects, o => o.name == "Shuriken(Clone)");
    }

    [Fact]
    public void LoginAnswersARightPairAWrongPassAndAnEmptyId()
    {
        // Binding to port 0 lets the system pick a free port; the probe is stopped so the server
        // can bind the same port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        LoginServer server = new LoginServer(port, System.IO.Path.Combine(System.AppContext.BaseDirectory, "accounts.txt"));
        server.Start();
        // The login script reads the port from this variable; the finally block clears it and
        // stops the server even if an assertion fails.
        System.Environment.SetEnvironmentVariable("LOGIN_PORT", port.ToString());
        try
        {
            Session s = new Session("load Login", "type IdInput admin", "type PassInput 1234", "call Login logtest", "wait 0.05");
            Assert.Equal("login ok: admin", s.Get<Text>("logText").text);
            s.Do("type PassInput 4321", "call Login logtest", "wait 0.05");
            Assert.Equal("login failed: wrong pass", s.Get<Text>("logText").text);
            // Typing with no text clears the id field, so the server answers that no id was given.
            s.Do("type IdInput", "call Login logtest", "wait 0.05");
            Assert.Equal("login failed: no id", s.Get<Text>("logText").text);
        }
        finally
        {
            System.Environment.SetEnvironmentVariable("LOGIN_PORT", null);
            server.Stop();
        }
    }

    [Fact]
    public void MonsterPoolHandsOutKeptMonstersBeforeMakingNewOnes()
    {
        // After two Generate clicks there are five monster objects, but only two are handed out
        // and shown as buttons.
        Session s = new Session("load Main", "click Generate", "click Generate");
        Assert.Equal(new[] { "monster1", "monster2", "monster3", "monster4", "monster5" },
            Engine.objects.Where(o => o.name.StartsWith("monster")).Select(o => o.name));
        Assert.Equal(new[] { "Generate", "monster1", "monster2" }, GUI.Buttons());

        // Clicking a monster's button hands it back to the pool.
        s.Do("click monster1");
        Assert.Equal(new[] { "Generate", "monster2" }, GUI.Buttons());
        // Five more requests hand out the kept monsters 3, 4, 5 and then the returned 1 before a
        // sixth monster is made.
        for (int i = 0; i < 5; i++) s.Do("click Generate");
        Assert.Equal(new[] { "Generate", "monster2", "monster3", "monster4", "monster5", "monster1", "monster6" }, GUI.Buttons());
    }
}
