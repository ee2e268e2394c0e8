/*
 * Drives endless mode through a Session, advancing the game by frame counts and reading the
 * PoolPool listing to see which enemies have been spawned. Endless() starts the mode from the menu
 * button, and Shown turns a "show" line into a visibility check. One test follows a run from the
 * first tap to the summary screen. The other checks that a pause holds the clock and that a
 * restart resets the elite and boss timers.
 */
using System.Text.RegularExpressions;
using Xunit;

public class EndlessTests
{
    /// <summary>Endless mode from the menu's endless button, as a player starts it.</summary>
    static Session Endless()
    {
        var game = new Session();
        game.Do("press Canvas/MainWindow/EndlessButton", "frames 1");
        return game;
    }

    /// <summary>
    /// A path counts as shown only when its first line neither starts with "error" nor contains
    /// "(off)", so both a missing object and an inactive one give false.
    /// </summary>
    static bool Shown(Session game, string path) => game.Show(path) is var s && !s.StartsWith("error") && !s.Contains("(off)");

    [Fact]
    public void WavesGroupsAnEliteAndABossComeUntilDeathOpensTheEndlessSummary()
    {
        var game = Endless();
        // Every command's output is appended to log, so a single check at the end finds an
        // exception printed at any point of the run.
        string log = game.Do("frames 30");
        // Before the first tap the Time text is empty; waves only begin after "tap".
        Assert.Equal("Time text=\"\"", game.Show("Canvas/Time"));
        log += game.Do("tap", "frames 700");
        string pool = game.Do("show PoolPool");
        Assert.Contains("a1_01001", pool);
        Assert.Matches("(Army|yunshi|Daodan)_\\d+001", pool);
        Assert.Contains("Medium_01001", pool);
        // the next elite reuses the first one's ship and still waits its full time at its stop
        log += game.Do("frames 560");
        Assert.Equal("m1_01001 at=(3,6)", game.Show("PoolPool/m1_01001"));
        log += game.Do("frames 340");
        // The boss is absent after these 340 frames and present after 100 more, which pins its
        // arrival between the two checks.
        Assert.DoesNotContain("Boss", game.Do("show PoolPool"));
        log += game.Do("frames 100");
        Assert.Matches("Boss\\w+001", game.Do("show PoolPool"));
        // The loop stops after 40 rounds of 100 frames, so a run that never dies fails at the
        // asserts below instead of hanging.
        for (int i = 0; i < 40 && !Shown(game, "Canvas/EndLessSummary(Clone)"); i++)
            log += game.Do("frames 100");
        Assert.DoesNotContain("Exception", log);
        // The first digit run of the in-game Score line must match both the summary's Score text
        // and the saved BESTSCORE.
        string score = Regex.Match(game.Show("Canvas/Score"), "\\d+").Value;
        Assert.Equal($"Score text=\"{score}\"", game.Show("Canvas/EndLessSummary(Clone)/Score"));
        Assert.Equal(score, game.Prefs()["BESTSCORE"]);
        game.Do("call Summary.ClickInMain", "frames 1");
        Assert.True(Shown(game, "Canvas/MainWindow"));
    }

    [Fact]
    public void ATapDoesNotEndAPauseAndRestartBeginsTheModeAfresh()
    {
        var game = Endless();
        game.Do("tap", "frames 700");
        Assert.Contains("m1_01001", game.Do("show PoolPool"));
        string time = game.Show("Canvas/Time");
        // The tap and 60 frames after ClickPause must leave the Time text unchanged, so a tap
        // alone does not resume play.
        game.Do("call GameUIManager.ClickPause", "tap", "frames 60");
        Assert.Equal(time, game.Show("Canvas/Time"));
        Assert.True(Shown(game, "Canvas/Pause(Clone)"));
        // restarted while an elite and the boss timer were running: both start over
        game.Do("call Pause.SetRestart", "frames 30");
        Assert.Equal("Time text=\"\"", game.Show("Canvas/Time"));
        // After the restart the elite appears again within 620 frames, and no boss appears in the
        // next 900, so both timers began from zero.
        game.Do("tap", "frames 620");
        Assert.Contains("Medium_01001", game.Do("show PoolPool"));
        game.Do("frames 900");
        Assert.DoesNotContain("Boss", game.Do("show PoolPool"));
    }
}
