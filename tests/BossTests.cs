/*
 * Plays level 3 from a save where it is open, to check the boss, the fort, the missile warning,
 * the path flyers, the clouds and the camera, all through Session commands and the text they show.
 * Until advances frames in steps until a condition holds and fails if it never does. At and Slider
 * pull positions and the boss bar value out of the shown text. Pooled objects are found by their
 * numbered copy names under PoolPool.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

public class BossTests
{
    /// <summary>Level 3 (the boss level) from the menu's level window, on a save where it is open, play started.</summary>
    static Session Level3()
    {
        // In this save levels 1 and 2 are cleared, level 3 is open and there are 4 stars in all.
        // The closing tap starts play.
        var game = new Session(data: Session.Saved("{ \"chushihua\": 1, \"LEVEL1\": 2, \"LEVEL2\": 2, \"LEVEL3\": 1, \"ALLSTAR\": 4 }"));
        game.Do("call MainUIManager.ClickWindow 3", "call LevelsManager.PlayGame", "frames 1", "tap");
        return game;
    }

    static bool Shown(Session game, string path) => game.Show(path) is var s && !s.StartsWith("error") && !s.Contains("(off)");

    /// <summary>Runs frames a few at a time until the condition holds (at most max frames); returns the log.</summary>
    static string Until(Session game, Func<bool> done, int max = 1800, int step = 1)
    {
        string log = "";
        // done is checked before each run of step frames, so a condition that is already true
        // costs no frames. With max 450 and step 5 there are at most 90 runs.
        for (int n = 0; n < max && !done(); n += step) log += game.Do("frames " + step);
        // Fails the test if the limit ran out before the condition held.
        Assert.True(done());
        // The joined logs let callers look for a message printed along the way, as the fort test
        // does with FORT.
        return log;
    }

    static (float x, float y) At(string shown)
    {
        // Reads the two numbers of at=(x,y), either of which may be negative or have decimals.
        var m = Regex.Match(shown, @"at=\((-?[\d.]+),(-?[\d.]+)\)");
        Assert.True(m.Success, shown);
        // Both numbers are parsed with the invariant culture, so the dot reads as a decimal point
        // on any machine locale.
        return (float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// The pattern allows no minus sign. The tests expect this value to fall as the boss loses
    /// stages.
    /// </summary>
    static float Slider(Session game) => float.Parse(Regex.Match(game.Show("Canvas/BossBlood(Clone)/Bar"), "slider=([\\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture);

    [Fact]
    public void BossComesWithItsTipFillsDownItsBarThroughItsStagesAndItsDeathClearsTheLevel()
    {
        var game = Level3();
        // The boss tip comes first, with the warning sound on the loading manager. 76 frames later
        // the tip is gone and the bar shows with its blue part.
        Until(game, () => Shown(game, "Canvas/BossTip(Clone)"));
        Assert.Contains("sound=warning", game.Show("LoadingManager"));
        game.Do("frames 76");
        Assert.False(Shown(game, "Canvas/BossTip(Clone)"));
        Assert.True(Shown(game, "Canvas/BossBlood(Clone)/Bar/Blue"));
        Assert.Equal("Name text=\"要塞魔核\"", game.Show("Canvas/BossBlood(Clone)/Name"));
        // The first bar value is taken while stage 0 is the only stage shown. Stage 1 must bring
        // the bar below it.
        float blue = Slider(game);
        Assert.True(Shown(game, "PoolPool/BossLevel3001/Image/Stage0") && !Shown(game, "PoolPool/BossLevel3001/Image/Stage1"));

        // A step of 5 checks every fifth frame, so the stage change may be seen up to 4 frames
        // late.
        Until(game, () => Shown(game, "PoolPool/BossLevel3001/Image/Stage1"), step: 5);
        Assert.True(Slider(game) < blue && !Shown(game, "PoolPool/BossLevel3001/Image/Stage0"));
        game.Do("frames 60");
        Assert.Contains("Ring11001", game.Do("show PoolPool/BossLevel3001/Image/Stage1/Patterns"));
        // each muzzle keeps one copy of its gun through its Init and its Start
        Assert.Single(game.Do("show PoolPool/BossLevel3001/Image/Stage0/Gun").Split('\n'), l => l.Contains("BossGun01"));
        Assert.Single(game.Do("show PoolPool/BossLevel3001/Image/Stage1/L").Split('\n'), l => l.Contains("BossGun02"));
        Assert.Matches("(?m)^BossBullet01\\(Clone\\) at=", game.Do("show"));

        Until(game, () => Shown(game, "PoolPool/BossLevel3001/Image/Stage2"), step: 5);
        // By stage 2 the blue part is gone and the bar is below 0.6.
        Assert.False(Shown(game, "Canvas/BossBlood(Clone)/Bar/Blue"));
        Assert.True(Slider(game) < 0.6f && !Shown(game, "PoolPool/BossLevel3001/Image/Stage1"));

        // When the boss leaves the pool, blast parts and the boss blast follow within 5 frames and
        // the bar is removed. The save then records the boss and opens level 4.
        Until(game, () => !Shown(game, "PoolPool/BossLevel3001"));
        game.Do("frames 5");
        Assert.Contains("BossBlastPart(Clone)", game.Do("show"));
        Assert.True(Shown(game, "PoolPool/BossBlast001"));
        Assert.StartsWith("error", game.Show("Canvas/BossBlood(Clone)"));
        var prefs = game.Prefs();
        Assert.Equal(("1", "1", "2", "1"), (prefs["HAVEBOSS"], prefs["DAYHAVEBOSS"], prefs["LEVEL3"], prefs["LEVEL4"]));
        // 160 frames later the level is complete and the boss blast is switched off in the pool.
        // The summary then shows level 03.
        Assert.DoesNotContain("Exception", game.Do("frames 160"));
        Assert.True(Shown(game, "Canvas/Complete(Clone)"));
        Assert.False(Shown(game, "PoolPool/BossBlast001"));
        game.Do("tap", "frames 1");
        Assert.Equal("ID text=\"03\"", game.Show("Canvas/Summary(Clone)/ID"));
    }

    [Fact]
    public void FortComesAimsAndFiresItsTurretFallsToHeroBulletsAndLevelsWithoutFortsHaveNone()
    {
        var game = Level3();
        // The fort must appear within 450 frames, checked every 5, and FORT must be in the log of
        // those frames.
        Assert.Contains("FORT", Until(game, () => Shown(game, "PoolPool/fort01001"), 450, 5));
        game.Do("frames 1");
        // One frame after the fort spawns, its turret has a rotation of 270.
        Assert.Contains("rot=270", game.Show("PoolPool/fort01001/Base/Turret"));
        Until(game, () => Shown(game, "PoolPool/FortBullet001"), 150);
        // The turret must be gone within 150 frames, leaving a blast in the pool, while FortBorn
        // stays in the scene.
        Until(game, () => game.Show("PoolPool/fort01001/Base/Turret").StartsWith("error"), 150);
        Assert.Contains("blast_0001", game.Do("show PoolPool"));
        Assert.True(Shown(game, "FortBorn"));

        // Level 1 on a fresh save has no FortBorn at all.
        var level1 = new Session();
        level1.Do("call MainUIManager.ClickWindow 3", "call LevelsManager.PlayGame", "frames 1");
        Assert.StartsWith("error", level1.Show("FortBorn"));
    }

    [Fact]
    public void MissileWarningShowsItsMarkWithTheSoundThenFiresAndTheRoundCountsIt()
    {
        var game = Level3();
        // Only the first mark shows, with the warning sound, and no enemy missile exists yet.
        Until(game, () => Shown(game, "PoolPool/Missile001/Tip"));
        Assert.Contains("sound=warning", game.Show("LoadingManager"));
        Assert.False(Shown(game, "PoolPool/Missile002/Tip"));
        Assert.StartsWith("error", game.Show("PoolPool/EnemyMissile001"));
        game.Do("frames 50");
        Assert.False(Shown(game, "PoolPool/Missile001"));
        // 50 frames later the mark is gone and the missile is out at x -5.
        Assert.Equal(-5, At(game.Show("PoolPool/EnemyMissile001")).x);
        Assert.StartsWith("error", game.Show("Boss_01(Clone)"));
        // Boss_01 appears only after the missile has fired, within 120 frames, and no third mark
        // is ever shown.
        Until(game, () => Shown(game, "Boss_01(Clone)"), 120);
        Assert.False(Shown(game, "PoolPool/Missile003"));
    }

    [Fact]
    public void PathFlyersFollowATargetAlongTheirCircuitMirroredFromTheTop()
    {
        var game = Level3();
        Until(game, () => Shown(game, "PoolPool/Path_01001"));
        // P0 at (6,10) and P4 at (-16,8) are the circuit points' world positions as the scene
        // shows them.
        Assert.Equal((6f, 10f), At(game.Show("PoolPool/Path_01001/Circuit/P0")));
        Assert.Equal((-16f, 8f), At(game.Show("PoolPool/Path_01001/Circuit/P4")));
        game.Do("frames 45");
        var target = At(game.Show("PoolPool/Path_01001/Target"));
        var flyer = At(game.Show("PoolPool/a3_01001/Image"));
        Assert.NotEqual((6f, 10f), target);
        // The tracker moves the target only while the follower is within lookAhead of it. After 45
        // frames the target has left P0 and the flyer is within 3 units of it.
        Assert.True(Math.Sqrt(Math.Pow(target.x - flyer.x, 2) + Math.Pow(target.y - flyer.y, 2)) < 3, target + " " + flyer);
        game.Do("frames 30");
        var later = At(game.Show("PoolPool/a3_01001/Image"));
        // 30 frames later the flyer's y has fallen as it follows the path.
        Assert.True(later.y < flyer.y, flyer + " " + later);
    }

    [Fact]
    public void CloudsDriftBackToThePoolTheCameraKeepsToTheHeroAndTheBackgroundStopsOnPause()
    {
        var game = Level3();
        var cloud = At(game.Show("PoolPool/Cloud001"));
        game.Do("frames 30");
        // The clouds drift down by themselves, with y falling over 30 frames.
        Assert.True(At(game.Show("PoolPool/Cloud001")).y < cloud.y);
        game.Do("drag 540 600 240 600 30");
        // A drag of 300 pixels to the left puts the hero at x -5 and the camera rig at x -0.5, a
        // tenth of the hero's offset.
        Assert.Equal("Hero at=(-5,-12)", game.Show("Hero"));
        Assert.Equal("CameraRig at=(-0.5,0)", game.Show("CameraRig"));

        game.Do("call GameUIManager.ClickPause");
        // Pause turns the background animator off and holds the cloud in place. On resume,
        // Background shows without the animator flag.
        Assert.Equal("Background animator=off", game.Show("Background"));
        cloud = At(game.Show("PoolPool/Cloud001"));
        game.Do("frames 30");
        Assert.Equal(cloud, At(game.Show("PoolPool/Cloud001")));
        game.Do("call Pause.ClickCloseWindow");
        Assert.Equal("Background", game.Show("Background"));

        // Within 1800 frames, checked every 10, the cloud drifts to y -30 or below and is switched
        // off back in the pool.
        Until(game, () => game.Show("PoolPool/Cloud001").Contains("(off)"), 1800, 10);
        Assert.True(At(game.Show("PoolPool/Cloud001")).y <= -30);
    }
}
