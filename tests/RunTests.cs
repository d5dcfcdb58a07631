/*
 * Drives whole runs of InGameScene through Session: each test launches with chosen prefs, goes
 * through the intro into a run, and steps frames with wait, touch, hit, press and call commands.
 * It then reads the result from UI components, active objects, stored prefs, Global fields and
 * counted output lines. Tests that pause first freeze the per-second HP drain so a hit or heal can
 * be checked to three decimals. Global, the prefs and the plug-in logs are reset by each new
 * Session, and tests run one at a time, so no state carries over between tests.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Adbrix = IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix;

// A run in InGameScene, from its setup to its end.
public class RunTests
{
    /// <summary>
    /// Current value of HealthBar1 or HealthBar2; n is 1 for the first character and 2 for the
    /// second.
    /// </summary>
    static float Hp(Session s, int n) { return s.Get<Slider>("HealthBar" + n).value; }

    /// <summary>
    /// Names of the active direct children of parent, in transform order; each stage is expected to
    /// show exactly one background and one stage object.
    /// </summary>
    static string[] Shown(Session s, string parent)
    {
        // Only activeSelf is checked, so a child counts as shown even if the parent itself is
        // inactive.
        return s.Obj(parent).transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.gameObject.name).ToArray();
    }

    // ---- run setup

    [Theory]
    [InlineData("1", "Easy", "stage_easy", "BackGround1", "EasyStage", "STAGE 1")]
    [InlineData("2", "Normal", "stage_Nomal", "BackGround2", "NormalStage", "STAGE 2")]
    [InlineData("3", "Hard", "stage_hard", "BackGround3", "HardStage", "STAGE 3")]
    [InlineData("4", "Hell", "stage_hell", "BackGround4", "HellStage", "STAGE 3")]
    public void RunSetupFollowsTheStage(string stage, string label, string sprite, string background, string stageObj, string music)
    {
        // The stage number is the only pref set, so all differences between the four cases come
        // from u_stage_select; stage 4 reuses the stage 3 music and also shows HellTxt.
        Session s = Session.InGame("u_stage_select " + stage);
        // The stage label and its sprite appear in three panels (run HUD, result panel, pause
        // panel), and all three must agree.
        foreach (string path in new[] { "Sub_GUI/StageTxt", "Final_GUI/Canvas/stageTxt", "Pause_GUI/Canvas/stageTxt" })
            Assert.Equal(label, s.Get<Text>(path).text);
        foreach (string path in new[] { "Sub_GUI/StageBg", "Final_GUI/Canvas/stageBg", "Pause_GUI/Canvas/stageBg" })
            Assert.Equal(sprite, s.Get<Image>(path).sprite.name);
        Assert.Equal(stage == "4", s.Obj("Sub_GUI/HellTxt").activeSelf);
        Assert.Equal(new[] { background }, Shown(s, "StageBG"));
        Assert.Equal(new[] { stageObj }, Shown(s, "StageObj"));
        AudioSource bgm = s.Get<AudioSource>("Bgm");
        Assert.Equal(music, bgm.clip.name);
        Assert.True(bgm.isPlaying);
    }

    /// <summary>
    /// The duo case sets the second character to 2 at level 5; the expected numbers (max 70 and
    /// 110, fill scale 1.28, background scale 1.22) are pinned values, not derived here.
    /// </summary>
    [Fact]
    public void HpBarsFollowTheCharactersLevelsAndASoloRunHidesTheSecond()
    {
        Session duo = Session.InGame("u_char02_sel 2", "u_char02_lv 5");
        Assert.Equal(70f, duo.Get<Slider>("HealthBar1").maxValue);
        Assert.Equal(110f, duo.Get<Slider>("HealthBar2").maxValue);
        Assert.Equal(110f, Hp(duo, 2));
        Assert.Equal(1.28f, duo.Obj("HealthBar2/Fill Area").transform.localScale.x, 3);
        Assert.Equal(1.22f, duo.Obj("HealthBar2/Background").transform.localScale.x, 3);
        Assert.Equal("HpChar02", duo.Get<Image>("rect2/Char02").sprite.name);
        Assert.True(duo.Get<Canvas>("Hp2").enabled);

        // With no second character chosen, the Hp2 canvas is disabled and the first bar keeps its
        // unscaled width of 1.
        Session solo = Session.InGame();
        Assert.False(solo.Get<Canvas>("Hp2").enabled);
        Assert.Equal(1f, solo.Obj("HealthBar1/Fill Area").transform.localScale.x);
    }

    /// <summary>
    /// A silver coin is worth 10 gold and an active coin item doubles it to 20; the item is shown
    /// only when one is owned.
    /// </summary>
    [Theory]
    [InlineData("1", "20", true, "0")]
    [InlineData("0", "10", false, "0")]
    public void CoinItemIsSpentAndDoublesCoinGold(string items, string gold, bool shown, string left)
    {
        Session s = Session.InGame("u_item02 " + items).Do("touch SilverCoin", "wait 0.05");
        Assert.Equal(shown, s.Obj("Item_Coin").activeSelf);
        Assert.Equal(shown, s.Obj("Final_GUI/Canvas/Coinx2").activeSelf);
        Assert.Equal(gold, s.Get<Text>("GoldTxt").text);
        // Replay is what writes the item count back, so u_item02 drops from 1 to 0 only after it;
        // with none owned it stays 0.
        s.Do("call Player Replay");
        Assert.Equal(left, s.Pref("u_item02"));
    }

    // ---- run loop

    [Fact]
    public void RunLoopDrainsHpGrowsScoreAndMeterAndBlinksTheHandle()
    {
        // The first character starts at max HP 70; over 5 s it loses about 1 HP per second, and
        // the meter grows about 10 m per second.
        Session s = Session.InGame();
        float hp = Hp(s, 1);
        s.Do("wait 5");
        Assert.InRange(hp - Hp(s, 1), 4.5f, 5.6f);
        Assert.InRange(float.Parse(s.Get<Text>("MeterTxt").text.TrimEnd('M')), 45f, 55f);

        // Samples the handle six times 0.1 s apart; seeing both states proves it blinks rather
        // than staying on or off.
        bool[] handle = Enumerable.Range(0, 6).Select(i => { s.Do("wait 0.1"); return s.Obj("Handle1").activeSelf; }).ToArray();
        Assert.Contains(true, handle);
        Assert.Contains(false, handle);

        // By now about 21.6 s have run. The pattern allows 1,000 to 1,090 in steps of 10, written
        // with a thousands separator.
        s.Do("wait 16");
        string score = s.Get<Text>("ScoreTxt").text;
        Assert.Matches(@"^1,0\d0$", score);
    }

    [Fact]
    public void TheRestingPartnerIsHealedEveryTenSeconds()
    {
        // The first character is hurt by a hurdle at 2 s and swapped out at 3 s, so it rests from
        // then on.
        Session s = Session.InGame("u_char02_sel 2", "u_char01_up 3", "u_item01 1").Do("wait 2", "touch hurdle01", "wait 1", "press TagBtn");
        float resting = Hp(s, 1);
        // No heal arrives by 9 s of run time; by 10.2 s exactly one heal of 6 has arrived, so the
        // heal lands on the ten-second mark of the run, not ten seconds after the swap.
        s.Do("wait 6");
        Assert.Equal(resting, Hp(s, 1));
        s.Do("wait 1.2");
        Assert.Equal(resting + 6f, Hp(s, 1), 3);
    }

    [Fact]
    public void AnEmptyFirstCharacterPassesPlayToTheSecondAndBothEmptyEndTheRun()
    {
        // Trace: 70 minus about 2 drain minus 50 from the hurdle leaves about 18, and about 2 more
        // drain leaves about 16, so the second hurdle empties the first character.
        Session s = Session.InGame("u_char02_sel 3").Do("wait 2", "touch hurdle01", "wait 2", "touch hurdle01", "wait 0.2");
        Assert.Equal(0f, Hp(s, 1));
        Assert.Equal("Char03_Ingame", s.Get<Animator>("Player").runtimeAnimatorController.name);
        // A sortingOrder of -1 marks the bar of the character in play, as the tag test also shows
        // for Hp2.
        Assert.Equal(-1, s.Get<Canvas>("Hp2").sortingOrder);
        Assert.False(s.Obj("FinishGUI").activeSelf);

        // Two more hurdles empty the second character. With both at 0, the run ends as game over
        // and time stops.
        s.Do("wait 2", "touch hurdle01", "wait 2", "touch hurdle01", "wait 0.2");
        Assert.True(s.Obj("FinishGUI/gameover").activeSelf);
        Assert.False(s.Obj("FinishGUI/clear").activeSelf);
        Assert.Equal(0f, Time.timeScale);
    }

    // ---- controls

    [Fact]
    public void JumpThrustsWithTheGasEffectAndTheJetSoundOncePerHold()
    {
        // Holding jump for 1 s keeps the gas effect on and the upward speed at exactly 1.5, yet
        // the jet sound plays only once.
        Session s = Session.InGame().Do("call GB JumpDown", "wait 1");
        Assert.True(s.Obj("Player/GasEffect").activeSelf);
        Assert.Equal(1.5f, s.Get<Rigidbody2D>("Player").velocity.y);
        Assert.Equal(1, s.Count("play Jet"));

        // Releasing turns the effect off, and a new press plays the sound again, giving the second
        // logged play.
        s.Do("call GB JumpUp", "wait 0.1");
        Assert.False(s.Obj("Player/GasEffect").activeSelf);
        s.Do("call GB JumpDown", "wait 0.1");
        Assert.Equal(2, s.Count("play Jet"));
    }

    [Fact]
    public void AttackSetsTheTriggerAndThrowsAShurikenATenthOfASecondLater()
    {
        // The shuriken clone must not exist 0.02 s after the press, only once 0.1 s more has
        // passed, and then exactly one exists.
        Session s = Session.InGame().Do("call GB2 GasDown", "wait 0.02", "call GB2 GasUp");
        Assert.Contains("attack", s.Get<Animator>("Player").Triggers());
        Assert.DoesNotContain(Engine.objects, o => o.name == "Shuriken(Clone)");
        s.Do("wait 0.1");
        Assert.Single(Engine.objects, o => o.name == "Shuriken(Clone)");
    }

    // ---- hits and pickups

    [Theory]
    [InlineData("hit Obstacle", 20, "D_FireDemage", 1f)]
    [InlineData("hit Roof_Top", 20, "D_FireDemage", 1.7f)]
    [InlineData("hit Roof_Bottom", 20, "D_FireDemage", 1f)]
    [InlineData("touch Obstacle2", 20, "H_FireSkull", 1f)]
    [InlineData("touch Obstacle3", 20, "H_FireSkull", 1f)]
    [InlineData("touch hurdle01", 50, "D_FireDemage", 1f)]
    public void HitsTakeHpByTagShowTheDamageSpriteAndStun(string command, float damage, string sprite, float y)
    {
        // Level 3 and a 2 s wait pass the start-of-run flicker; the pause sets time scale to 0, so
        // neither drain nor movement blurs the checks.
        Session s = Session.InGame("u_char01_lv 3").Do("wait 2", "call Player Pause");
        s.Get<Rigidbody2D>("Player").velocity = new Vector2(0, 0);
        // A fixed position lets the test check that only Roof_Top moves the player, to y 1.7,
        // while all other hits leave it at (-2, 1.3).
        s.Obj("Player").transform.position = new Vector3(-2, 1.3f, 0);
        float hp = Hp(s, 1);
        // Hit commands stand for collisions and touch commands for triggers; obstacles cost 20 and
        // hurdle01 costs 50.
        s.Do(command);
        Assert.Equal(hp - damage, Hp(s, 1), 3);
        Assert.Equal(sprite, s.Get<SpriteRenderer>("Player").sprite.name);
        Assert.Equal(command.StartsWith("hit Roof") ? new Vector3(-2, y, 0).ToString() : "(-2, 1.3, 0)", s.Obj("Player").transform.position.ToString());
        Assert.True(Global.ingame_damage);
        Assert.False(s.Get<Animator>("Player").enabled);

        // 0.45 s after unpausing, the stun is over: the damage flag is cleared, the animator is
        // back on and gravity is 1 again.
        s.Do("call Player UnPause", "wait 0.45");
        Assert.False(Global.ingame_damage);
        Assert.True(s.Get<Animator>("Player").enabled);
        Assert.Equal(1f, s.Get<Rigidbody2D>("Player").gravityScale);
    }

    [Fact]
    public void HitsAreIgnoredDuringTheFlickerAndCollisionsInBonusMode()
    {
        // Right after the run starts, a hit leaves HP between 69.5 and 70, so it was ignored
        // during the opening flicker.
        Session s = Session.InGame().Do("call Player Pause", "hit Obstacle");
        Assert.InRange(Hp(s, 1), 69.5f, 70f);

        s.Do("call Player UnPause", "wait 2", "call Player Pause");
        float hp = Hp(s, 1);
        s.Do("hit Obstacle");
        Assert.Equal(hp - 20, Hp(s, 1), 3);
        // 0.5 s after a counted hit, the flicker from that hit still blocks the next trigger hit.
        s.Do("call Player UnPause", "wait 0.5", "call Player Pause");
        hp = Hp(s, 1);
        s.Do("touch Obstacle2");
        Assert.Equal(hp, Hp(s, 1));

        // After StartLine, bonus mode ignores collision hits but still counts trigger hits such as
        // Obstacle3.
        s.Do("call Player UnPause", "touch StartLine", "wait 2", "call Player Pause");
        hp = Hp(s, 1);
        s.Do("hit Obstacle", "hit Roof_Top");
        Assert.Equal(hp, Hp(s, 1));
        s.Do("touch Obstacle3");
        Assert.Equal(hp - 20, Hp(s, 1), 3);
    }

    [Fact]
    public void PickupsAddGoldAndScoreAndItemsHealUpToTheBarsMax()
    {
        Session s = Session.InGame().Do("wait 2", "call Player Pause");
        // Silver is 10 and gold is 20 (three gold coins give 60 in the clear test), so the big
        // coin gives 60 − 10 − 20 = 30.
        s.Do("touch SilverCoin", "touch GoldCoin", "touch BigCoin", "wait 0.02");
        Assert.Equal("60", s.Get<Text>("GoldTxt").text);
        // The picked big coin shows its effect sprite with its animator turned off, so that sprite
        // stays in place.
        Assert.Equal("A_GoldCoinEffect", Engine.objects.Last(o => o.tag == "BigCoin").GetComponent<SpriteRenderer>().sprite.name);
        Assert.False(Engine.objects.Last(o => o.tag == "BigCoin").GetComponent<Animator>().enabled);

        int score = int.Parse(s.Get<Text>("ScoreTxt").text.Replace(",", ""));
        // A red gem and Eat03 together add 700 to the score.
        s.Do("touch GemRedR", "touch Eat03", "wait 0.02");
        Assert.Equal(score + 700, int.Parse(s.Get<Text>("ScoreTxt").text.Replace(",", "")));
        Assert.Equal("D_RedJemEffect", Engine.objects.Last(o => o.tag == "GemRedR").GetComponent<SpriteRenderer>().sprite.name);

        // The hurdle makes room below the max, so the +40 heal can be seen in full; Item01 then
        // fills HP to the bar's max of 70 and no further.
        s.Do("touch hurdle01");
        float hurt = Hp(s, 1);
        s.Do("touch Item_40");
        Assert.Equal(hurt + 40, Hp(s, 1), 3);
        Assert.False(Engine.objects.Last(o => o.tag == "Item_40").activeSelf);
        s.Do("touch Item01");
        Assert.Equal(70f, Hp(s, 1));
    }

    // ---- character swap

    [Fact]
    public void TagSwapsWithAnItemAndLocksTheButtonForThreeSeconds()
    {
        // The swap spends one of the two items, puts the second character in play and swaps the
        // two HP frames' positions and sorting orders.
        Session s = Session.InGame("u_char02_sel 2", "u_item01 2").Do("wait 1", "press TagBtn", "wait 0.05");
        Assert.Equal("1", s.Get<Text>("ItemCount").text);
        Assert.Equal("Char02_Ingame", s.Get<Animator>("Player").runtimeAnimatorController.name);
        Assert.Equal("(-276, 183, 0)", s.Obj("rect1").transform.localPosition.ToString());
        Assert.Equal("(-300, 200, 0)", s.Obj("rect2").transform.localPosition.ToString());
        Assert.Equal(-2, s.Get<Canvas>("Hp1").sortingOrder);
        Assert.Equal(-1, s.Get<Canvas>("Hp2").sortingOrder);
        Assert.True(s.Obj("BackBG1").activeSelf);
        Assert.False(s.Obj("BackBG2").activeSelf);
        Assert.False(s.Get<Button>("TagBtn").interactable);

        // A press 1 s into the lock only logs that the button is not interactable; it spends no
        // item and makes no swap.
        s.Do("wait 1", "press TagBtn");
        Assert.Equal(1, s.Count("TagBtn is not interactable"));
        Assert.Equal("1", s.Get<Text>("ItemCount").text);
        Assert.Equal("Char02_Ingame", s.Get<Animator>("Player").runtimeAnimatorController.name);

        // 3 s after the first swap the button is enabled again, and the second swap spends the
        // last item and brings back the first character.
        s.Do("wait 2");
        Assert.True(s.Get<Button>("TagBtn").interactable);
        s.Do("press TagBtn", "wait 0.05");
        Assert.Equal("0", s.Get<Text>("ItemCount").text);
        Assert.Equal("(-300, 200, 0)", s.Obj("rect1").transform.localPosition.ToString());
        Assert.Equal("Char01_Ingame", s.Get<Animator>("Player").runtimeAnimatorController.name);
    }

    /// <summary>
    /// Either case alone blocks the swap: with no second character (sel 0) the items are kept, and
    /// with no items nothing can be spent.
    /// </summary>
    [Theory]
    [InlineData("u_char02_sel 0", "u_item01 2", "2")]
    [InlineData("u_char02_sel 2", "u_item01 0", "0")]
    public void TagDoesNothingWithOneCharacterOrNoItems(string second, string items, string left)
    {
        Session s = Session.InGame(second, items).Do("wait 1", "press TagBtn", "wait 0.05");
        Assert.Equal(left, s.Get<Text>("ItemCount").text);
        Assert.Equal("Char01_Ingame", s.Get<Animator>("Player").runtimeAnimatorController.name);
        Assert.True(s.Get<Button>("TagBtn").interactable);
    }

    // ---- fever

    [Fact]
    public void StartLineRunsTheFeverCutInThenTheBonusRunWithoutDrain()
    {
        // StartLine swaps the background, the stage object, the effect, the music and the cut-in
        // art, and sets bonus_stage to "1" at once.
        Session s = Session.InGame().Do("wait 1", "touch StartLine", "wait 0.05");
        Assert.Equal(new[] { "BackGroundB" }, Shown(s, "StageBG"));
        Assert.Equal(new[] { "BonusStage" }, Shown(s, "StageObj"));
        Assert.True(s.Obj("Player/FeverEffect").activeSelf);
        Assert.Equal("BONUS_STAGE", s.Get<AudioSource>("Bgm").clip.name);
        Assert.True(s.Obj("FeverGUI").activeSelf);
        Assert.Equal("cut-in_01", s.Get<Image>("FeverGUI/Char").sprite.name);
        Assert.Equal("1", Global.bonus_stage);

        // After 1 s the cut-in pieces sit at their pinned places; by 2.5 s the cut-in is over,
        // bonus_stage is "0" and HP has not dropped over the last 1.5 s.
        s.Do("wait 1");
        Assert.Equal(280f, s.Obj("FeverGUI/Cut").transform.localPosition.x);
        Assert.Equal(120f, s.Obj("FeverGUI/Fever").transform.localPosition.y, 3);
        float hp = Hp(s, 1);
        s.Do("wait 1.5");
        Assert.Equal("0", Global.bonus_stage);
        Assert.False(s.Obj("FeverGUI").activeSelf);
        Assert.Equal(hp, Hp(s, 1));
    }

    [Fact]
    public void HellFinishLineBringsBackTheHellStage()
    {
        // On stage 4, FinishLine after the bonus run sets bonus_stage to "N2" and returns to the
        // hell stage instead of ending the run.
        Session s = Session.InGame("u_stage_select 4").Do("wait 1", "touch StartLine", "wait 3", "touch FinishLine", "wait 0.05");
        Assert.Equal("N2", Global.bonus_stage);
        Assert.Equal(new[] { "BackGround4" }, Shown(s, "StageBG"));
        Assert.Equal(new[] { "HellStage" }, Shown(s, "StageObj"));
        Assert.False(s.Obj("Player/FeverEffect").activeSelf);
        Assert.Equal("STAGE 3", s.Get<AudioSource>("Bgm").clip.name);
        // Two plays of the stage music: once at setup and once on return from the bonus run.
        Assert.Equal(2, s.Count("play STAGE 3"));
        Assert.False(s.Obj("FinishGUI").activeSelf);
        float hp = Hp(s, 1);
        s.Do("wait 1");
        Assert.True(Hp(s, 1) < hp);
    }

    // ---- run end

    [Fact]
    public void StageClearShowsResultsSavesRecordsThenTheAdThenTheResultPanel()
    {
        // The run ends 2 s in after three gold coins, so the gold earned is 60 and the play time
        // is 2.
        Session s = Session.InGame().Do("wait 2", "touch GoldCoin", "touch GoldCoin", "touch GoldCoin", "touch FinishLine");
        string score = Global.myrecord_score;
        Assert.True(s.Obj("FinishGUI/clear").activeSelf);
        Assert.False(s.Obj("FinishGUI/gameover").activeSelf);
        // The score is shown with thousands separators and must match the stored best score, since
        // this first run sets a new record.
        Assert.Equal(string.Format("{0:#,###}", int.Parse(score)), s.Get<Text>("Final_GUI/Canvas/score").text);
        Assert.Equal("60", s.Get<Text>("Final_GUI/Canvas/CoinTxt").text);
        Assert.Equal("UI_grade_d", s.Get<Image>("Final_GUI/Canvas/grade").sprite.name);
        Assert.True(s.Obj("Final_GUI/Canvas/newrecord").activeSelf);
        Assert.Equal(1, s.Count("play NewRecord"));
        Assert.Equal(score, s.Pref("myrecord_score"));
        Assert.Equal("1", s.Pref("myrecord_play"));
        Assert.Equal("60", s.Pref("myrecord_gold"));
        Assert.Equal("2", s.Pref("myrecord_playtime"));
        // Starting gold is 2000 on a new device, so 2000 + 60 = 2060; clearing stage 1 unlocks
        // stage 2.
        Assert.Equal("2060", s.Pref("u_gold"));
        Assert.Equal(score, s.Pref("u_score"));
        Assert.Equal("2", s.Pref("u_stage_unlock"));
        Assert.Equal("1", s.Pref("IGA_PlayGame1"));
        // Both plug-in logs must record the first easy play.
        Assert.Contains("firstTimeExperience Play_easy1", Adbrix.sent);
        Assert.Equal(new[] { "easy_play" }, granmonster.EventManager.completed);

        // The result panel stays hidden at 2.4 s and appears by 2.55 s, after the ad has shown and
        // closed and the finish screen has gone.
        s.Do("wait 2.4");
        Assert.False(s.Obj("Final_GUI").activeSelf);
        s.Do("wait 0.15");
        Assert.False(s.Obj("FinishGUI").activeSelf);
        Assert.True(s.Obj("Final_GUI").activeSelf);
        Assert.Equal("1", s.Pref("IGA_AD_Banner"));
        Assert.Contains("retention AD_banner_full1", Adbrix.sent);
        Assert.Contains("interstitial YOUR_ADMOB_INTERSTITIAL_UNIT_ID shown and closed", s.Output.ToString());
    }

    /// <summary>
    /// Each blue gem adds to the score; 80, 160, 240 and 320 gems mark the lowest counts for grades
    /// c, b, a and s, and 79 stays at d.
    /// </summary>
    [Theory]
    [InlineData(79, "UI_grade_d")]
    [InlineData(80, "UI_grade_c")]
    [InlineData(160, "UI_grade_b")]
    [InlineData(240, "UI_grade_a")]
    [InlineData(320, "UI_grade_s")]
    public void GradeFollowsTheScore(int gems, string grade)
    {
        Session s = Session.InGame();
        for (int i = 0; i < gems; i++) s.Do("touch GemBlueR");
        s.Do("touch FinishLine");
        Assert.Equal(grade, s.Get<Image>("Final_GUI/Canvas/grade").sprite.name);
    }

    /// <summary>
    /// Unlock rises by one only when the stage cleared equals the highest unlocked; clearing stage
    /// 1 while 3 is unlocked leaves it at 3.
    /// </summary>
    [Theory]
    [InlineData("1", "1", "2")]
    [InlineData("1", "3", "3")]
    [InlineData("3", "3", "4")]
    public void ClearingUnlocksTheNextStageOnlyFromTheHighestUnlocked(string stage, string unlocked, string after)
    {
        Session s = Session.InGame("u_stage_select " + stage, "u_stage_unlock " + unlocked).Do("wait 0.5", "touch FinishLine");
        Assert.Equal(after, s.Pref("u_stage_unlock"));
        Assert.Equal(after, Global.u_stage_unlock);
    }

    [Fact]
    public void LosingBothCharactersEndsTheRunOnceWhicheverFrameTheLastHitLandsOn()
    {
        // Health ticks every sixth frame, so one of these six runs ends on a frame with a tick.
        for (int frame = 0; frame < 6; frame++)
        {
            // Each pass delays the last hit by frame/60 s, from 0 to 5 frames, so one pass lands
            // on a tick frame; one gold coin gives 2000 + 20 = 2020.
            Session s = Session.InGame("u_char02_sel 2").Do("wait 2", "touch GoldCoin", "touch hurdle01", "wait 2",
                "touch hurdle01", "wait 2", "touch hurdle01", "wait " + (2 + frame / 60f), "touch hurdle01", "wait 0.5");
            // Gold, the play count, the first-play pref and the retention event must each be
            // recorded exactly once, whatever the frame.
            Assert.True(s.Obj("FinishGUI/gameover").activeSelf);
            Assert.Equal("2020", s.Pref("u_gold"));
            Assert.Equal("1", s.Pref("myrecord_play"));
            Assert.Equal("1", s.Pref("IGA_PlayGame1"));
            Assert.Equal(1, Adbrix.sent.Count(e => e == "retention Play_easy1"));
        }
    }

    [Fact]
    public void AStoredBestScoreWithADecimalPartIsReadAtTheRunsEnd()
    {
        // A stored best of 120.5 must be read without failing; a 0.5 s run does not beat it, so no
        // new record is shown and the stored text is kept.
        Session s = Session.InGame("myrecord_score 120.5").Do("wait 0.5", "touch FinishLine");
        Assert.True(s.Obj("FinishGUI").activeSelf);
        Assert.False(s.Obj("Final_GUI/Canvas/newrecord").activeSelf);
        Assert.Equal("120.5", s.Pref("myrecord_score"));
    }

    [Fact]
    public void TheResultPanelOpensDirectlyWhenNoAdHasFilled()
    {
        // The constructor sets Fills back to true, so the flag is cleared only after construction
        // and before the run scene loads.
        Session s = new Session("wait 4");
        GoogleMobileAds.Api.InterstitialAd.Fills = false;
        // Without an ad, the result panel still appears at the same 2.4 to 2.55 s point, and the
        // banner pref is 0.
        s.Do("load InGameScene", "wait 1", "touch FinishLine", "wait 2.4");
        Assert.False(s.Obj("Final_GUI").activeSelf);
        s.Do("wait 0.15");
        Assert.True(s.Obj("Final_GUI").activeSelf);
        Assert.Equal("0", s.Pref("IGA_AD_Banner"));
        Assert.DoesNotContain("shown and closed", s.Output.ToString());
    }

    // ---- pause and leave

    [Fact]
    public void PauseStopsTimeAndTheBackKeyToggles()
    {
        // While paused, time scale is 0 and the meter text does not change over a wait.
        Session s = Session.InGame().Do("wait 1", "call Player Pause");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(s.Obj("Pause_GUI").activeSelf);
        string meter = s.Get<Text>("MeterTxt").text;
        s.Do("wait 1");
        Assert.Equal(meter, s.Get<Text>("MeterTxt").text);

        s.Do("call Player UnPause");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(s.Obj("Pause_GUI").activeSelf);

        // The Escape key opens and closes the same pause panel as the Player calls.
        s.Do("key Escape");
        Assert.True(s.Obj("Pause_GUI").activeSelf);
        s.Do("key Escape");
        Assert.False(s.Obj("Pause_GUI").activeSelf);
        Assert.Equal(1f, Time.timeScale);

        // Once the run is finished, Escape no longer opens the pause panel and time stays stopped.
        s.Do("touch FinishLine", "key Escape", "key Escape", "wait 1");
        Assert.False(s.Obj("Pause_GUI").activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("1", s.Pref("IGA_PlayGame1"));
    }

    [Fact]
    public void ReplayAndLobbySaveTheItems()
    {
        // The swap spends one of two items; Replay saves the count of 1, loads the scene again and
        // restores time scale to 1.
        Session s = Session.InGame("u_char02_sel 2", "u_item01 2").Do("wait 1", "press TagBtn", "call Player Pause", "call Player Replay", "wait 0.1");
        Assert.Equal("1", s.Pref("u_item01"));
        Assert.Equal(2, s.Count("loaded InGameScene"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("1", s.Get<Text>("ItemCount").text);

        // The 4 s wait passes the 3 s tag lock, so the second swap spends the last item; MainGo
        // saves 0 and asks for the lobby scene.
        s.Do("wait 4", "press TagBtn", "call Player MainGo", "wait 0.1");
        Assert.Equal("0", s.Pref("u_item01"));
        Assert.Equal(1, s.Count("LobbyScene was asked for: it is not part of this program"));
    }
}
