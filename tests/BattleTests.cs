/*
 * Drives level 1 through a Session, sending text commands and reading back the scene, the saved
 * prefs and the logs, to check stamina, steering, round order, auto fire, the skill bomb, pause,
 * death and revive, and the level summary. Most tests start from Level, which opens the level
 * window and loads play without tapping. Number and Shown parse the text that Show returns. Each
 * test builds its own Session, so no state passes from one test to the next.
 */
using System.Text.RegularExpressions;
using Xunit;

public class BattleTests
{
    /// <summary>Level 1 from the menu's level window, as a player starts it.</summary>
    static Session Level(string prefs = null)
    {
        // With no prefs the Session starts without saved data; otherwise Session.Saved turns the
        // JSON text into the save to start from.
        var game = new Session(data: prefs == null ? null : Session.Saved(prefs));
        // The single frame lets the level load, so callers begin on the level with play not yet
        // started by a tap.
        game.Do("call MainUIManager.ClickWindow 3", "call LevelsManager.PlayGame", "frames 1");
        return game;
    }

    /// <summary>
    /// Takes the first number after text=" and skips an X prefix: Need text="X2" gives 2 and Score
    /// text="1200" gives 1200. A text with no digits leaves the group empty, and int.Parse then
    /// throws.
    /// </summary>
    static int Number(string shown) => int.Parse(Regex.Match(shown, "text=\"X?(-?\\d+)").Groups[1].Value);

    /// <summary>
    /// Binds the shown text to s. A path counts as shown unless its text starts with error or
    /// contains (off), so Red (off) sprite=red gives false.
    /// </summary>
    static bool Shown(Session game, string path) => game.Show(path) is var s && !s.StartsWith("error") && !s.Contains("(off)");

    [Fact]
    public void PlayGameTakesStaminaAndLoadsTheLevel()
    {
        var game = new Session();
        game.Do("call MainUIManager.ClickWindow 3", "call LevelsManager.PlayGame");
        // The loading image is up before any frame runs, and the game objects appear only after
        // one frame.
        Assert.True(Shown(game, "LoadingManager/LoadingImage"));
        game.Do("frames 1");
        Assert.True(Shown(game, "GameManager"));
        // A fresh save shows 4 stamina left after one start, and Retry below leaves 3.
        Assert.Equal("4", game.Prefs()["Lifes"]);
    }

    [Fact]
    public void DragSteersTheHeroDuringPlayButNotDuringAPause()
    {
        var game = Level();
        // The tap starts play, and the drag of 300 pixels to the right over 30 frames moves the
        // hero to x 5. The same drag while paused must leave the hero there.
        game.Do("tap", "drag 540 600 840 600 30");
        Assert.Equal("Hero at=(5,-12)", game.Show("Hero"));
        game.Do("call GameUIManager.ClickPause", "drag 540 600 840 600 30");
        Assert.Equal("Hero at=(5,-12)", game.Show("Hero"));
    }

    [Fact]
    public void TapStartsPlayAndTheRoundsComeInOrder()
    {
        var game = Level();
        game.Do("frames 30");
        // Without a tap the clock stays blank and no round spawns, even after 30 frames.
        Assert.Equal("Time text=\"\"", game.Show("Canvas/Time"));
        Assert.False(Shown(game, "Round_01(Clone)"));
        game.Do("tap", "frames 30");
        Assert.False(Shown(game, "Canvas/Start/Touch"));
        Assert.Equal("Time text=\"1.03\"", game.Show("Canvas/Time"));
        Assert.True(Shown(game, "Round_01(Clone)") && Shown(game, "Army_01(Clone)"));
        Assert.False(Shown(game, "Round_02(Clone)"));
        // Round_02 must not be present 30 frames after the tap, and must be present 360 frames
        // later.
        game.Do("frames 360");
        Assert.True(Shown(game, "Round_02(Clone)"));
    }

    [Fact]
    public void AutoFireKillsEnemiesForScoreAndCoinsWhileEnemyFireHitsTheHero()
    {
        var game = Level();
        string log = game.Do("tap", "frames 400");
        Assert.True(Number(game.Show("Canvas/Score")) >= 1000);
        Assert.True(Number(game.Show("Canvas/Coin")) > 0);
        // HAVEDESTROYPLAN must reach 10, and the blood bar must show a fill below 1 (fill=0.x), so
        // enemy fire reached the hero.
        Assert.True(int.Parse(game.Prefs()["HAVEDESTROYPLAN"]) >= 10);
        Assert.Matches("Red sprite=bloodRed fill=0\\.\\d+", game.Show("Canvas/Blood/Red"));
        Assert.Contains("[Handheld] Vibrate", log);
        Assert.DoesNotContain("Exception", log);
        // The blast copy is present but switched off, and spark, hero missile and mark copies are
        // listed under PoolPool.
        string pool = game.Do("show PoolPool");
        Assert.Contains("blast04001 (off)", pool);
        Assert.Contains("Spark001", pool);
        Assert.Contains("HeroMissile001", pool);
        Assert.Contains("Mark001", pool);
    }

    [Fact]
    public void SkillBombSpendsAMissileAndBlastsThenDoesNothingWithNoneLeft()
    {
        // The save holds exactly one missile, so a single bomb uses it up.
        var game = Level("{ \"chushihua\": 1, \"LEVEL1\": 1, \"MISSILLECOUNT\": 1 }");
        game.Do("tap", "frames 60", "call GameUIManager.ClickSkill");
        Assert.True(Shown(game, "Skill(Clone)"));
        // One click spends the only missile at once, in the button, in its count and in the save,
        // before any frame runs.
        Assert.Equal("Skill sprite=skill button(disabled)", game.Show("Canvas/Skill"));
        Assert.Equal("Count text=\"0\"", game.Show("Canvas/Skill/Count"));
        Assert.Equal("0", game.Prefs()["MISSILLECOUNT"]);
        game.Do("frames 100");
        Assert.False(Shown(game, "Skill(Clone)"));
        Assert.Contains("blast06001", game.Do("show PoolPool"));
        // With no missile left, a click after the first bomb has ended spawns no new Skill.
        game.Do("frames 300", "call GameUIManager.ClickSkill");
        Assert.False(Shown(game, "Skill(Clone)"));
    }

    [Fact]
    public void PauseFreezesPlayAndTheCountdownResumesTheModeItWasPausedIn()
    {
        var game = Level();
        game.Do("call GameUIManager.ClickPause", "call Pause.SetVibrateEnable false");
        Assert.True(Shown(game, "Canvas/Pause(Clone)"));
        Assert.Equal("1", game.Prefs()["ISVIBRATE"]);
        game.Do("call Pause.ClickCloseWindow");
        Assert.False(Shown(game, "Canvas/Pause(Clone)"));
        Assert.True(Shown(game, "Canvas/321(Clone)"));
        game.Do("frames 110");
        Assert.False(Shown(game, "Canvas/321(Clone)"));
        // paused before the first tap, play resumes ready to start: the tap still starts the level
        game.Do("tap", "frames 60");
        Assert.True(Shown(game, "Round_01(Clone)"));
        Assert.Equal("Time text=\"2.03\"", game.Show("Canvas/Time"));
        // While paused, the clock stays at 2.03 for 60 frames and PoolPool is switched off.
        game.Do("call GameUIManager.ClickPause", "frames 60");
        Assert.Equal("Time text=\"2.03\"", game.Show("Canvas/Time"));
        Assert.Equal("PoolPool (off)", game.Show("PoolPool"));
        game.Do("call Pause.ClickCloseWindow", "frames 135");
        Assert.Equal("Time text=\"3.03\"", game.Show("Canvas/Time"));
        // Options opens the settings from the pause window. The language toggle there must run
        // without an exception and save ENGLISH.
        string options = game.Do("call GameUIManager.ClickPause", "call Pause.SetOptions", "call SettingManager.ClickLanguage true");
        Assert.DoesNotContain("Exception", options);
        Assert.Equal("ENGLISH", game.Prefs()["LANGUAGE"]);
        game.Do("call SettingManager.ClickBack", "call Pause.SetRestart");
        // Restart clears the clock back to blank, as it was before the first tap. Home then
        // returns to the main window after one frame.
        Assert.Equal("Time text=\"\"", game.Show("Canvas/Time"));
        game.Do("call GameUIManager.ClickPause", "call Pause.SetHome", "frames 1");
        Assert.True(Shown(game, "Canvas/MainWindow"));
    }

    // The gunship of level 1 keeps firing through the 3-2-1 countdown while the hero's guns wait, so pausing
    // and resuming under it gets the hero shot down.
    static void DieUnderTheGunship(Session game)
    {
        // Runs at most 8 cycles of pause, resume and 107 frames, 856 frames in all, and stops as
        // soon as the revive window is up.
        for (int i = 0; i < 8 && !Shown(game, "Canvas/Relife(Clone)"); i++)
            game.Do("call GameUIManager.ClickPause", "call Pause.ClickCloseWindow", "frames 107");
        Assert.True(Shown(game, "Canvas/Relife(Clone)"));
        // The revive window must be caught while its Time sprite is still n5 to n9.
        Assert.Matches("Time sprite=n[5-9]", game.Show("Canvas/Relife(Clone)/Time"));
    }

    [Fact]
    public void DeathRevivesWithDiamondsOrThroughTheAdAndOtherwiseEndsTheGame()
    {
        // One diamond pays for the first revive (X1) but not for the second, which asks X2.
        var game = Level("{ \"MYDIAMOND\": 1 }");
        game.Do("tap", "frames 392");
        DieUnderTheGunship(game);
        Assert.Equal("Need text=\"X1\"", game.Show("Canvas/Relife(Clone)/Coin/Need"));
        game.Do("call OVER.ClickCoin");
        Assert.Equal("0", game.Prefs()["MYDIAMOND"]);
        // After the revive the blood bar shows no fill value, unlike the fill=0.x seen during
        // play, and the countdown and a Skill come with it.
        Assert.Equal("Red sprite=bloodRed", game.Show("Canvas/Blood/Red"));
        Assert.True(Shown(game, "Canvas/321(Clone)") && Shown(game, "Skill(Clone)"));
        game.Do("frames 110", "call GameUIManager.ClickPause", "frames 60", "call Pause.ClickCloseWindow", "frames 107");

        DieUnderTheGunship(game);
        Assert.Equal("Need text=\"X2\"", game.Show("Canvas/Relife(Clone)/Coin/Need"));
        game.Do("call OVER.ClickCoin");
        // The second revive costs 2 with 0 held, so the no-diamond tip opens. Closing the tip
        // returns to the same revive window.
        Assert.True(Shown(game, "Canvas/NoDiamondTip(Clone)"));
        game.Do("call NoDiamondTip.DestroyWindow");
        Assert.True(Shown(game, "Canvas/Relife(Clone)"));
        // The ad path needs no diamonds. Two frames later the log shows the ad request for the
        // continue placement, and the bar is shown without fill, as after the paid revive.
        Assert.Contains("[TGSDK] ShowAd CONTINUE_PLACEMENT_ID", game.Do("call OVER.ClickContinue", "frames 2"));
        Assert.Equal("Red sprite=bloodRed", game.Show("Canvas/Blood/Red"));
        Assert.False(Shown(game, "Canvas/Relife(Clone)"));

        var lost = Level();
        lost.Do("tap", "frames 392");
        DieUnderTheGunship(lost);
        // With no diamonds and no choice made, the revive window closes within 300 frames and the
        // game-over summary appears.
        lost.Do("frames 300");
        Assert.False(Shown(lost, "Canvas/Relife(Clone)"));
        Assert.True(Shown(lost, "Canvas/GameOverSummary(Clone)"));
    }

    [Fact]
    public void LevelClearSavesLevelStarsAndCoinsAndTheSummaryButtonsWork()
    {
        var game = Level();
        // 720 frames after the tap are enough to clear level 1 with auto fire alone.
        Assert.DoesNotContain("Exception", game.Do("tap", "frames 720"));
        Assert.True(Shown(game, "Canvas/Complete(Clone)"));
        var prefs = game.Prefs();
        // Clearing the level saves LEVEL1 as 2 and adds LEVEL2 as 1.
        Assert.Equal(("2", "1"), (prefs["LEVEL1"], prefs["LEVEL2"]));
        // Score and coins are read from the play screen before the summary opens, to compare them
        // with the summary and the save.
        int score = Number(game.Show("Canvas/Score")), coins = Number(game.Show("Canvas/Coin"));
        game.Do("tap", "frames 1");
        Assert.Equal("Star1 sprite=starOn", game.Show("Canvas/Summary(Clone)/Star1"));
        Assert.Equal("Star2 sprite=starOff", game.Show("Canvas/Summary(Clone)/Star2"));
        Assert.Equal("Star3 sprite=starOn", game.Show("Canvas/Summary(Clone)/Star3"));
        Assert.Equal("ID text=\"01\"", game.Show("Canvas/Summary(Clone)/ID"));
        Assert.Equal(score, Number(game.Show("Canvas/Summary(Clone)/Score")));
        Assert.Equal(coins, Number(game.Show("Canvas/Summary(Clone)/Coin")));
        prefs = game.Prefs();
        // Stars 1 and 3 are earned and star 2 is not, so only 1STAR1 and 1STAR3 are saved and
        // ALLSTAR counts 2.
        Assert.Equal(("1", "1", "2"), (prefs["1STAR1"], prefs["1STAR3"], prefs["ALLSTAR"]));
        Assert.False(prefs.ContainsKey("1STAR2"));
        // MYCOIN is the fresh save's 500 plus the level's coins. For example, 40 coins give 540,
        // and the double-coin reward below makes it 580. BESTSCORE takes the score.
        Assert.Equal((500 + coins + "", score + ""), (prefs["MYCOIN"], prefs["BESTSCORE"]));

        game.Do("call Summary.ClickGetDoubleCoin", "frames 2");
        Assert.Equal(coins, Number(game.Show("Canvas/GetCoinTip(Clone)/Count")));
        Assert.False(Shown(game, "Canvas/Summary(Clone)/Double"));
        Assert.Equal(500 + 2 * coins + "", game.Prefs()["MYCOIN"]);

        game.Do("call Summary.ClickRetry");
        // Retry starts the level again at once, spending a second stamina point (4 to 3) and
        // clearing the clock.
        Assert.Equal("3", game.Prefs()["Lifes"]);
        Assert.Equal("Time text=\"\"", game.Show("Canvas/Time"));
        foreach (var (button, window) in new[] { ("ClickNext", "LevelWindow"), ("ClickInMain", "MainWindow"), ("ClickInUpgrade", "UpgradeWindow") })
        {
            var again = Level();
            // ClickCompleta reaches the complete screen without playing the level out. After 160
            // frames a tap opens the summary, as in the full clear, and each button must then lead
            // to its window.
            again.Do("tap", "call LoadingManager.ClickCompleta", "frames 160", "tap", "call Summary." + button, "frames 1");
            Assert.True(Shown(again, "Canvas/" + window));
        }
    }
}
