/*
 * Drives the game through Session, which takes text commands such as wait, tap, key, pref, load
 * and touch. It then checks stored prefs, Global fields, scene objects, the Adbrix events sent,
 * Social scores and the logged output. Each test builds its own Session, and later Do calls carry
 * on the same run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Adbrix = IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix;

// The intro screen, sign-in and the leaderboard, and Send on the tap button.
public class IntroTests
{
    [Fact]
    public void FirstLaunchSeedsTheProfileAndALaterLaunchLoadsItWithoutSeeding()
    {
        Session s = new Session();
        Assert.Equal("2000", s.Pref("u_gold"));
        Assert.Equal("N", s.Pref("first_login"));
        Assert.Equal("1", s.Pref("u_stage_select"));
        Assert.Equal("2000", Global.u_gold);

        s.Do("pref u_gold 5000", "pref u_item01 3", "load IntroScene");
        Assert.Equal("5000", Global.u_gold);
        Assert.Equal("3", s.Pref("u_item01"));
        Assert.Equal("3", Global.u_item01);
    }

    [Fact]
    public void LogoFadesAfterTheDelayThenBIEventsGoOnceAndTheTapPromptBlinks()
    {
        // At 2.4 seconds the fade is still opaque; by 3.0 it is partway, and by 3.8 it is done and
        // the BI events have gone.
        Session s = new Session("wait 2.4");
        Assert.Equal(1f, s.Get<Image>("Fade").color.a);
        Assert.True(s.Obj("BI_box").activeSelf);
        Assert.Empty(Adbrix.sent);

        s.Do("wait 0.6");
        float midFade = s.Get<Image>("Fade").color.a;
        Assert.InRange(midFade, 0.1f, 0.9f);

        s.Do("wait 0.8");
        Assert.True(s.Get<Image>("Fade").color.a <= 0.001f);
        Assert.False(s.Obj("BI_box").activeSelf);
        Assert.Equal(new[] { "firstTimeExperience BI", "retention BI" }, Adbrix.sent);

        List<bool> shown = new List<bool>();
        // Eight samples 0.25 seconds apart span two seconds, so seeing both states shows a blink,
        // and the unchanged count shows no event is sent twice.
        for (int i = 0; i < 8; i++)
        {
            s.Do("wait 0.25");
            shown.Add(s.Obj("TapBtn").activeSelf);
        }
        Assert.Contains(true, shown);
        Assert.Contains(false, shown);
        Assert.Equal(2, Adbrix.sent.Count);
    }

    [Fact]
    public void TapOpensTheLobbyOnlyAfterTheFade()
    {
        // Both taps fall before the fade ends, so neither may ask for the lobby.
        Session s = new Session("wait 1", "tap TapBtn", "wait 1.5", "tap TapBtn");
        Assert.DoesNotContain("LobbyScene was asked for", s.Output.ToString());

        s.Do("wait 1.2");
        while (!s.Obj("TapBtn").activeSelf) s.Do("wait 0.05");
        s.Do("tap TapBtn");
        Assert.Contains("LobbyScene was asked for", s.Output.ToString());
    }

    [Fact]
    public void BackKeyQuits()
    {
        Session s = new Session("wait 0.5", "key Escape");
        Assert.True(s.Host.Quit);
    }

    [Fact]
    public void SignInAtStartAndANewBestScoreReachesTheLeaderboard()
    {
        Session s = Session.InGame();
        Assert.True(Social.localUser.authenticated);
        Assert.Contains("GPGS LogIn success", s.Output.ToString());
        Assert.Empty(Social.scores);

        s.Do("wait 2", "touch FinishLine");
        Assert.Equal(long.Parse(Global.myrecord_score), Social.scores.Single().Value);
        Assert.True(Social.scores.Single().Value > 0);
    }
}
