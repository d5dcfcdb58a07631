/*
 * Records each block clone with its spawn time while frames are stepped, then checks which kinds
 * appear, in what order, and how far apart. Runs use a character at level 10 so HP lasts through
 * the long waits. Some tests set Global fields between steps to change speed or start the bonus
 * sequence. The pooled spawner is checked by which of its pre-made clones are active.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The block spawner (ObjectManager1), the pooled spawner (ObjectManager) and the
// scrolling background (RoofScroll).
public class SpawnerTests
{
    /// <summary>
    /// Joins all digits in the name into one number: "HardBlock14" gives 14.
    /// </summary>
    static int Index(string name) { return int.Parse(new string(name.Where(char.IsDigit).ToArray())); }

    // The blocks of the first SECONDS of a run on STAGE, with a character whose HP lasts that long.
    static string[] Blocks(Session s, string stage, float seconds)
    {
        // Prefs are set on an existing session, then the intro is loaded again so they take effect
        // before the run scene loads.
        s.Do("pref u_char01_lv 10", "pref u_stage_select " + stage, "load IntroScene", "wait 4");
        return Session.Names(s.Spawns(seconds, "load InGameScene"));
    }

    /// <summary>
    /// Each name must start with kind, and its number must not be one of the numbers that only
    /// forced slots may use.
    /// </summary>
    static void AllFrom(string kind, IEnumerable<string> names, params int[] never)
    {
        foreach (string name in names)
        {
            Assert.StartsWith(kind, name);
            Assert.DoesNotContain(Index(name), never);
        }
    }

    [Fact]
    public void EasyStageSpawnsEightBlocksThenTheStartLineAndAfterTheCutInTheBonusRun()
    {
        Session s = new Session("pref u_char01_lv 10", "load IntroScene", "wait 4");
        // 72 s fits nine spawns about 8.7 s apart: eight blocks and then StartLine at about 69.6
        // s.
        var spawned = s.Spawns(72, "load InGameScene");
        string[] names = Session.Names(spawned);
        Assert.Equal(9, names.Length);
        AllFrom("EasyBlock", names.Take(8));
        // EasyBlock2 is the HP block: it comes exactly once, within the first five.
        Assert.Single(names, "EasyBlock2");
        Assert.Contains("EasyBlock2", names.Take(5));
        for (int i = 1; i < 9; i++)
            Assert.InRange(spawned[i].Value - spawned[i - 1].Value, 8.68f, 8.72f);
        Assert.Equal("StartLine", names[8]);
        Assert.Equal("(-492, -365.18, 0)", spawned[8].Key.transform.position.ToString());

        // The bonus run spawns four bonus blocks and then repeated FinishLines, every 4.5 s at a
        // speed bonus of 3.
        var bonus = s.Spawns(30, "touch StartLine");
        names = Session.Names(bonus);
        Assert.True(Global.game_speed_plus == 3f);
        Assert.All(names.Take(4), n => Assert.StartsWith("BonusBlock", n));
        Assert.All(names.Skip(4), n => Assert.Equal("FinishLine", n));
        Assert.True(names.Length >= 6);
        for (int i = 1; i < names.Length; i++)
            Assert.InRange(bonus[i].Value - bonus[i - 1].Value, 4.48f, 4.52f);
    }

    /// <summary>
    /// The three cases fit gap = 10.7 − 2 × speed: for 1.5, 10.7 − 3 = 7.7.
    /// </summary>
    [Theory]
    [InlineData(1f, 8.7f)]
    [InlineData(1.5f, 7.7f)]
    [InlineData(2f, 6.7f)]
    public void BlockGapFollowsTheGameSpeed(float speed, float gap)
    {
        Session s = new Session("wait 4");
        // game_speed is set after the constructor has reset it to 1 and before the run scene
        // loads.
        Global.game_speed = speed;
        var spawned = s.Spawns(10, "load InGameScene");
        Assert.Equal(2, spawned.Count);
        Assert.InRange(spawned[1].Value - spawned[0].Value, gap - 0.02f, gap + 0.02f);
    }

    [Fact]
    public void NothingSpawnsDuringTheStunAfterAHit()
    {
        Session s = new Session("wait 4");
        var spawned = s.Spawns(8.5f, "load InGameScene");
        // An unpaused hit at about 8.5 s pushes the second spawn from 8.7 s to about 8.91 s, so
        // spawning stops for about 0.2 s of stun.
        spawned.AddRange(s.Spawns(1, "hit Obstacle"));
        Assert.Equal(2, spawned.Count);
        Assert.InRange(spawned[1].Value - spawned[0].Value, 8.88f, 8.94f);
    }

    [Fact]
    public void NormalStageSpawnsTheHpBlockOnceByTheEleventh()
    {
        Session s = new Session();
        // 167 s gives 20 spawns: seven easy blocks, then twelve normal blocks, then StartLine.
        string[] names = Blocks(s, "2", 167);
        Assert.Equal(20, names.Length);
        AllFrom("EasyBlock", names.Take(7));
        AllFrom("NormalBlock", names.Skip(7).Take(12));
        // Exactly one HP block (EasyBlock2, NormalBlock0 or NormalBlock5) comes in the whole run,
        // and it comes by the eleventh spawn.
        Assert.Single(names.Take(11), n => n == "EasyBlock2" || n == "NormalBlock0" || n == "NormalBlock5");
        Assert.Single(names, n => n == "EasyBlock2" || n == "NormalBlock0" || n == "NormalBlock5");
        Assert.Equal("StartLine", names[19]);
    }

    [Fact]
    public void HardStageForcesItsHpBlocksAndShiftsTheRest()
    {
        Session s = new Session();
        string[] names = Blocks(s, "3", 184);
        Assert.Equal(22, names.Length);
        // Slot 5 must hold an HP block, and the other normal slots must avoid 0 and 5.
        AllFrom("NormalBlock", names.Take(9).Where((n, i) => i != 5), 0, 5);
        Assert.Contains(names[5], new[] { "NormalBlock0", "NormalBlock5" });
        // In the hard part, slots 11 and 17 are forced and every other slot must avoid 7, 14 and
        // 18.
        AllFrom("HardBlock", names.Skip(9).Take(12).Where((n, i) => i != 2 && i != 8), 7, 14, 18);
        Assert.Contains(names[11], new[] { "HardBlock7", "HardBlock14" });
        Assert.Contains(names[17], new[] { "HardBlock14", "HardBlock18" });
        Assert.Equal("StartLine", names[21]);
    }

    [Fact]
    public void HellStageClimbsItsTiersThenRunsTheBonusSlotAndTheForcedBlock()
    {
        Session s = new Session();
        // Stage 4 climbs three easy, three normal, four hard and five hell blocks; each tier
        // avoids its forced numbers, and then slot 15 holds HellBlock 17 to 20.
        string[] names = Blocks(s, "4", 140);
        Assert.Equal(17, names.Length);
        AllFrom("EasyBlock", names.Take(3), 2);
        AllFrom("NormalBlock", names.Skip(3).Take(3), 0, 5);
        AllFrom("HardBlock", names.Skip(6).Take(4), 7, 14, 18);
        AllFrom("HellBlock", names.Skip(10).Take(5), 0, 3, 6, 17, 18, 19, 20);
        Assert.InRange(Index(names[15]), 17, 20);
        Assert.Equal("StartLine", names[16]);

        // After the bonus run come FinishLine and then the forced EasyBlock2, and the speed bonus
        // falls back to 0.
        names = Session.Names(s.Spawns(35, "touch StartLine"));
        Assert.All(names.Take(4), n => Assert.StartsWith("BonusBlock", n));
        Assert.Equal(new[] { "FinishLine", "EasyBlock2" }, names.Skip(4).Take(2));
        Assert.Equal(0f, Global.game_speed_plus);
    }

    [Theory]
    [InlineData("1", 8)]
    [InlineData("2", 19)]
    [InlineData("3", 21)]
    [InlineData("4", 101)]
    public void PooledSpawnerMakesThePoolForTheStageAtStart(string stage, int count)
    {
        // Loads the pooled spawner straight after the intro, so its pool size depends only on the
        // stage pref.
        Session s = new Session("pref u_stage_select " + stage, "load IntroScene", "load ObjectManager");
        GameObject[] pool = Engine.objects.Where(o => o.name.EndsWith("(Clone)")).ToArray();
        Assert.Equal(count, pool.Length);
        // Only the first pooled clone starts active.
        Assert.Single(pool, o => o.activeSelf);
        Assert.Same(pool[0], pool.Single(o => o.activeSelf));
    }

    [Fact]
    public void PooledSpawnerActivatesTheNextBlockOnScheduleThenRunsTheBonusSequence()
    {
        Session s = new Session("load ObjectManager");
        GameObject[] pool = Engine.objects.Where(o => o.name.EndsWith("(Clone)")).ToArray();
        // The second clone turns on between 8.5 and 8.65 s, in step with the 8.7 s gap of the
        // block spawner.
        s.Do("wait 8.5");
        Assert.False(pool[1].activeSelf);
        s.Do("wait 0.15");
        Assert.True(pool[1].activeSelf);
        // Over 61 more seconds the rest turn on, and StartLine is the only new clone made.
        var start = s.Spawns(61);
        Assert.True(pool.All(o => o.activeSelf));
        Assert.Equal(new[] { "StartLine" }, Session.Names(start));

        // Setting bonus_stage to "0" by hand starts the bonus sequence, as the end of the cut-in
        // would.
        Global.bonus_stage = "0";
        string[] names = Session.Names(s.Spawns(25));
        Assert.All(names.Take(4), n => Assert.StartsWith("BonusBlock", n));
        Assert.All(names.Skip(4), n => Assert.Equal("FinishLine", n));
        Assert.Equal(3f, Global.game_speed_plus);
    }

    [Fact]
    public void PooledHellSpawnerTurnsToTheBonusSequenceWhenItsPoolIsUsedUp()
    {
        Session s = new Session("pref u_stage_select 4", "load IntroScene", "load ObjectManager");
        GameObject[] pool = Engine.objects.Where(o => o.name.EndsWith("(Clone)")).ToArray();
        Global.bonus_stage = "0";
        // With 101 clones the last one is still off at 1076 s; within 40 s more all are on and the
        // bonus sequence follows.
        s.Do("wait 1076");
        Assert.False(pool[100].activeSelf);
        string[] names = Session.Names(s.Spawns(40));
        Assert.True(pool.All(o => o.activeSelf));
        Assert.All(names.Take(5), n => Assert.StartsWith("BonusBlock", n));
        Assert.Equal(new[] { "FinishLine", "FinishLine" }, names.Skip(5));
    }

    [Fact]
    public void BackgroundTilesScrollAtTheRunsSpeedAndLoop()
    {
        Session s = Session.InGame("u_char01_lv 10").Do("wait 1");
        Transform tile1 = s.Obj("BackGround1/Roof1").transform, tile2 = s.Obj("BackGround1/Roof2").transform;
        // The tile moves 2 units in 2 s, 1 unit per second at the base speed.
        float x = tile1.position.x;
        s.Do("wait 2");
        Assert.InRange(x - tile1.position.x, 1.98f, 2.02f);

        // By 9.5 s the first tile has wrapped to the right, and both tiles stay 8.61 units apart.
        s.Do("wait 6.5");
        Assert.InRange(tile1.position.x, 7.5f, 8.61f);
        Assert.InRange(tile1.position.x - tile2.position.x, 8.6f, 8.62f);

        // In the bonus run the tile moves 2 units in 0.5 s, 4 units per second: the base speed of
        // 1 plus the bonus of 3.
        s.Do("wait 62", "touch StartLine", "wait 4");
        Assert.Equal(3f, Global.game_speed_plus);
        Transform bonusTile = s.Obj("BackGroundB/Roof2").transform;
        x = bonusTile.position.x;
        s.Do("wait 0.5");
        Assert.InRange(x - bonusTile.position.x, 1.98f, 2.02f);
    }
}
