/*
 * Checks the menu's daily features: sign-in, the streak, the time check, tasks, daily tasks, ad
 * gifts and the reward tip. Each test starts from a save written as JSON, mostly through
 * Returning, which dates GIFTDATA to now and sets the language. The tests then press buttons or
 * call handlers and read coins and flags from the shown text and the saved prefs. Gift timings are
 * written relative to DateTime.Now, so some expectations depend on the time of day.
 */
using Xunit;

public class DailyTests
{
    /// <summary>
    /// The extra fields are pasted into the JSON as they are, so callers pass them with their own
    /// quotes and commas. GIFTDATA is DateTime.Now written as a string.
    /// </summary>
    static Session Returning(string prefs) => new Session(data: Session.Saved("{\"chushihua\": 1, \"LANGUAGE\": \"ENGLISH\", \"GIFTDATA\": \"" + DateTime.Now + "\", " + prefs + "}"));

    [Fact]
    public void SignInGrantsTodaysRewardOnce()
    {
        var game = Returning("\"MYCOIN\": 0, \"GETGIFTCOUNT\": 5");
        // The red mark shows on the main window's sign-in button before anything is claimed.
        Assert.Equal("Red sprite=red", game.Show("Canvas/MainWindow/SignAdd/Red"));
        // Day 1 pays 500 once: the top coins and the reward tip both show 500 and AddSignNum
        // becomes 1. A second press is refused, as the log shows.
        game.Do("call MainUIManager.ClickWindow Canvas/SignAddWindow", "press Canvas/SignAddWindow/Items/Day1");
        Assert.Equal("Coin text=\"500\"", game.Show("Canvas/Top/Coin"));
        Assert.Equal("Count text=\"500\"", game.Show("Canvas/GetCoinTip(Clone)/Count"));
        Assert.Equal("1", game.Prefs()["AddSignNum"]);
        Assert.Contains("can't be pressed", game.Do("press Canvas/SignAddWindow/Items/Day1"));
        game.Do("quit");

        // A new Session on the quit game's data reopens the same save on the same day: Day 2 stays
        // locked and the coins stay at 500.
        var again = new Session(data: game.Data);
        again.Do("call MainUIManager.ClickWindow Canvas/SignAddWindow", "press Canvas/SignAddWindow/Items/Day2");
        Assert.Equal("Locked sprite=locked", again.Show("Canvas/SignAddWindow/Items/Day2/Locked"));
        Assert.Equal("Coin text=\"500\"", again.Show("Canvas/Top/Coin"));
    }

    [Fact]
    public void AFullStreakStartsAgainOnlyOnTheNextDay()
    {
        // The streak is saved as 7 days and dated now, so today's Day 1 is not claimable and pays
        // nothing.
        var game = Returning("\"MYCOIN\": 0, \"ContinueSignNum\": 7, \"ContinueSignData\": \"" + DateTime.Now + "\"");
        game.Do("call MainUIManager.ClickWindow Canvas/SignContinueWindow");
        game.Do("press Canvas/SignContinueWindow/Items/Day1");
        Assert.Equal("Claimable (off) sprite=claimable", game.Show("Canvas/SignContinueWindow/Items/Day1/Claimable"));
        Assert.Equal("Coin text=\"0\"", game.Show("Canvas/Top/Coin"));
    }

    [Fact]
    public void WithoutTheTimeServerSignInStaysShut()
    {
        // The variable sends the host that the time is asked from elsewhere, so no time arrives.
        // Environment variables are process-wide, so finally clears it for other tests.
        Environment.SetEnvironmentVariable("UNITY_WWW_HOSTS", "www.hko.gov.hk=127.0.0.1:9");
        try
        {
            var game = Returning("\"MYCOIN\": 0");
            // Without a time the streak button is disabled, and a press on Day 1 pays nothing.
            Assert.Equal("SignContinue button(disabled)", game.Show("Canvas/MainWindow/SignContinue"));
            game.Do("call MainUIManager.ClickWindow Canvas/SignContinueWindow", "press Canvas/SignContinueWindow/Items/Day1");
            Assert.Equal("Coin text=\"0\"", game.Show("Canvas/Top/Coin"));
        }
        finally { Environment.SetEnvironmentVariable("UNITY_WWW_HOSTS", null); }
    }

    [Fact]
    public void TasksListProgressAndPayClaimableRowsOnce()
    {
        // HAVEDESTROYPLAN 7 shows as 7/50 on its row.
        var game = Returning("\"MYCOIN\": 0, \"MYDIAMOND\": 0, \"HAVEMATCH\": 1, \"HAVEDESTROYPLAN\": 7");
        Assert.Equal("Red sprite=red", game.Show("Canvas/MainWindow/AchieveButton/Red"));
        game.Do("call Achievement.ClickAchievWindow@Canvas/MainWindow/AchieveButton Canvas/AchieveWindow");
        string list = game.Do("show Canvas/AchieveWindow/List");
        Assert.Contains("Text text=\"7/50\"", list);
        Assert.Contains("Reward text=\"X100\"", list);
        // Only lines that start with two spaces and then missionItem count as rows, and 12 are
        // expected.
        var rows = list.Split('\n').Where(l => l.StartsWith("  missionItem")).ToList();
        Assert.Equal(12, rows.Count);
        // Pressing the first row pays its 100 coins, saves ISACHIEVEMENT0 as 1 and turns the red
        // mark off.
        game.Do("press Canvas/AchieveWindow/List/missionItem(Clone)");
        Assert.Equal("Coin text=\"100\"", game.Show("Canvas/Top/Coin"));
        Assert.Equal("1", game.Prefs()["ISACHIEVEMENT0"]);
        Assert.Equal("Red (off) sprite=red", game.Show("Canvas/MainWindow/AchieveButton/Red"));
        game.Do("call Achievement.ClickAchievWindow@Canvas/MainWindow/AchieveButton Canvas/AchieveWindow", "frames 1");
        // Once the window is reopened, the last line of the list must read Claimed.
        Assert.EndsWith("Text text=\"Claimed\"", game.Do("show Canvas/AchieveWindow/List").TrimEnd().Split('\n').Last().Trim());
    }

    [Fact]
    public void UpgradesAndStaminaCountAsTheirOwnDailyTasks()
    {
        var game = Returning("\"MYCOIN\": 1000, \"MYDIAMOND\": 25");
        // Upgrades once, waits 1800 frames, then buys stamina in the store's life row. Each of
        // these counts as its own daily task.
        game.Do("call MainUIManager.ClickWindow 2", "call UpgradeItem.ClickUpgrade", "frames 1800", "call MainUIManager.ClickStore 3",
            "press Canvas/Store(Clone)/LifeWindow/Row");
        var prefs = game.Prefs();
        Assert.Equal("1", prefs["DAYHAVEMAINGUN"]);
        // The upgrade date is saved as today's date string in the current culture.
        Assert.Equal(DateTime.Today.ToString(), prefs["HAVEMAINGUNDATE"]);
        Assert.Equal("1", prefs["DAYHAVELIFE"]);
        Assert.False(prefs.ContainsKey("DAYHAVEHEART"));
        game.Do("call Achievement.ClickAchievWindow@Canvas/MainWindow/DayTaskButton Canvas/DayTaskWindow", "frames 1");
        var list = game.Do("show Canvas/DayTaskWindow/List").Split('\n').Select(l => l.Trim()).ToList();
        // Three rows are ready to collect, none has an empty reward, and four pay diamonds.
        Assert.Equal(3, list.Count(l => l.StartsWith("Text text=\"Get\"")));
        Assert.DoesNotContain("Reward text=\"\"", list);
        Assert.Equal(4, list.Count(l => l == "Icon sprite=diamond"));
        game.Do("press Canvas/DayTaskWindow/List/missionItem(Clone)");
        // Claiming saves today's date under the first ISDAYACHIEVEMENT key.
        Assert.Equal(DateTime.Today.ToString(), game.Prefs().First(p => p.Key.StartsWith("ISDAYACHIEVEMENT")).Value);
    }

    [Fact]
    public void AdGiftsPayOncePerGiftAndComeBackWithTheCountdown()
    {
        var game = Returning("\"MYCOIN\": 0, \"GETGIFTCOUNT\": 1");
        // With one gift left, watching the ad pays 300, shown on top and in the tip, and the count
        // drops to 0/5.
        game.Do("frames 3", "call GiftAddCounter.ClickGift", "call WatchADTip.ClickWatchAD", "frames 2");
        Assert.Equal("Coin text=\"300\"", game.Show("Canvas/Top/Coin"));
        Assert.Equal("Count text=\"300\"", game.Show("Canvas/GetCoinTip(Clone)/Count"));
        Assert.Equal("Count text=\"0/5\"", game.Show("Canvas/MainWindow/Gift/Count"));
        game.Do("call GetCoinTip.ClickCloseWiondow");
        Assert.Equal("GetCoinTip(Clone) (off)", game.Show("Canvas/GetCoinTip(Clone)"));
        // With no gifts left, a second watch pays nothing and the watch window stays open. 18000
        // frames after it closes, one gift has come back.
        game.Do("call GiftAddCounter.ClickGift", "call WatchADTip.ClickWatchAD", "frames 2");
        Assert.Equal("Coin text=\"300\"", game.Show("Canvas/Top/Coin"));
        Assert.Equal("WatchADTip(Clone)", game.Show("Canvas/WatchADTip(Clone)"));
        game.Do("call WatchADTip.ClickCloseWindow", "frames 18000");
        Assert.Equal("Count text=\"1/5\"", game.Show("Canvas/MainWindow/Gift/Count"));

        // Away 650 s pays one gift and leaves 50 s counted; 590 s away, the countdown's gift restarts the wait.
        // (Within 700 s after midnight those saves are from yesterday, and a new day refills to 5 instead.)
        if (DateTime.Now.TimeOfDay.TotalSeconds < 700) return;
        // Writes a save with count gifts and GIFTDATA that many seconds in the past.
        Session Away(int count, int seconds) => new Session(data: Session.Saved("{\"chushihua\": 1, \"LANGUAGE\": \"ENGLISH\", \"GETGIFTCOUNT\": "
            + count + ", \"GIFTDATA\": \"" + DateTime.Now.AddSeconds(-seconds) + "\"}"));
        var away = Away(1, 650);
        away.Do("frames 3");
        // From 1 gift, 650 s away gives 2/5 at once. From 3 gifts, 590 s away plus 900 frames
        // gives 4/5.
        Assert.Equal("Count text=\"2/5\"", away.Show("Canvas/MainWindow/Gift/Count"));
        away = Away(3, 590);
        away.Do("frames 900");
        Assert.Equal("Count text=\"4/5\"", away.Show("Canvas/MainWindow/Gift/Count"));
    }

    [Fact]
    public void ANewDayRefillsTheGiftsAndFreesTheButton()
    {
        var game = new Session(data: Session.Saved("{\"chushihua\": 1, \"LANGUAGE\": \"ENGLISH\", \"MYCOIN\": 0, \"GETGIFTCOUNT\": 4, \"ISGIFT\": 1, \"GIFTDATA\": \""
            + DateTime.Now.AddDays(-1) + "\"}"));
        // GIFTDATA from yesterday refills 4 gifts to 5/5, and the Gift button is not disabled even
        // with ISGIFT set to 1.
        Assert.Equal("Count text=\"5/5\"", game.Show("Canvas/MainWindow/Gift/Count"));
        Assert.Equal("Gift", game.Show("Canvas/MainWindow/Gift"));
    }

    [Fact]
    public void RewardTipShowsEachNewAmount()
    {
        var game = Returning("\"MYCOIN\": 0, \"GETGIFTCOUNT\": 5");
        game.Do("call MainUIManager.ClickWindow Canvas/SignAddWindow", "press Canvas/SignAddWindow/Items/Day1", "call GetCoinTip.ClickCloseWiondow",
            "call GiftAddCounter.ClickGift", "call WatchADTip.ClickWatchAD", "frames 2");
        // The tip shows only the latest amount, 300, while the top shows the total, 500 + 300 =
        // 800.
        Assert.Equal("Count text=\"300\"", game.Show("Canvas/GetCoinTip(Clone)/Count"));
        Assert.Equal("Coin text=\"800\"", game.Show("Canvas/Top/Coin"));
    }
}
