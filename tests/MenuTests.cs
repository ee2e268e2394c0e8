/*
 * Exercises the main menu through a Session started on a save that Returning builds, so each test
 * begins with known coins, diamonds, stamina and upgrade state. The tests press buttons or call
 * handlers, then read the resulting texts, sprites and prefs. Several tests trace currency step by
 * step: an upgrade price is deducted, a countdown runs out over frames, and a diamond skip
 * finishes it early. Others check the shortage and stamina tips that lead to the store, the level
 * window's tiers and locks, and the debug buttons that rewrite the save.
 */
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Path of the main gun's upgrade item, whose texts and buttons several tests read or press.
    /// </summary>
    const string Upgrades = "Canvas/UpgradeWindow/MAINGUN";

    /// <summary>
    /// The extra members are appended after a comma, so prefs must hold at least one JSON member or
    /// the save is not valid JSON.
    /// </summary>
    static Session Returning(string prefs) => new Session(data: Session.Saved("{\"chushihua\": 1, \"LANGUAGE\": \"ENGLISH\", \"LEVEL1\": 1, " + prefs + "}"));

    [Fact]
    public void WindowsSwitchAndPanelsOpen()
    {
        var game = new Session();
        game.Do("call MainUIManager.ClickWindow 2");
        // The MainWindow line is located in the full tree dump by trimming indentation; after
        // ClickWindow 2 it reads as off and is followed by "...".
        Assert.Equal("MainWindow (off) ...", game.Do("show").Split('\n').Select(l => l.Trim()).First(l => l.StartsWith("MainWindow")));
        Assert.Equal("UpgradeWindow", game.Show("Canvas/UpgradeWindow"));
        game.Do("call MainUIManager.ClickWindow 3");
        Assert.Equal("UpgradeWindow (off)", game.Show("Canvas/UpgradeWindow"));
        Assert.Equal("LevelWindow", game.Show("Canvas/LevelWindow"));
        // ClickWindow and ClickCloseWindow also accept an object path in place of an index.
        game.Do("call MainUIManager.ClickWindow Canvas/AchieveWindow");
        Assert.Equal("AchieveWindow", game.Show("Canvas/AchieveWindow"));
        game.Do("call MainUIManager.ClickCloseWindow Canvas/AchieveWindow");
        Assert.Equal("AchieveWindow (off)", game.Show("Canvas/AchieveWindow"));
        game.Do("call MainUIManager.ClickCommand");
        Assert.StartsWith("ToBeContinuedTip(Clone)", game.Show("Canvas/ToBeContinuedTip(Clone)"));
        game.Do("call AutoDestroy.ClickDestroy");
        // ClickDestroy removes the tip outright, so show reports no object rather than "(off)".
        Assert.Contains("no object", game.Do("show Canvas/ToBeContinuedTip(Clone)"));
    }

    [Fact]
    public void UpgradeRunsDownItsCountdownThenChargesTheNextPrice()
    {
        var game = Returning("\"MYCOIN\": 1000, \"MYDIAMOND\": 5");
        game.Do("call MainUIManager.ClickWindow 2", "call UpgradeItem.ClickUpgrade");
        // The first upgrade costs 100: 1000 − 100 = 900 coins, and the item switches to its
        // Upgrading text.
        Assert.Equal("Coin text=\"900\"", game.Show("Canvas/Top/Coin"));
        Assert.Equal("DevelopText text=\"Upgrading\"", game.Show(Upgrades + "/DevelopText"));
        // 1800 frames run the countdown out; level 1 is saved under 1MAINGUN, the first bar fills
        // and the next price reads X220.
        game.Do("frames 1800");
        Assert.Equal("1", game.Prefs()["1MAINGUN"]);
        Assert.Equal("Bar0 sprite=bar", game.Show(Upgrades + "/Elements/Bar0"));
        Assert.Equal("NeedCoin text=\"X220\"", game.Show(Upgrades + "/NeedCoin"));
        game.Do("call UpgradeItem.ClickUpgrade", "frames 1");
        // The second upgrade charges that price: 900 − 220 = 680.
        Assert.Equal("Coin text=\"680\"", game.Show("Canvas/Top/Coin"));
        Assert.Equal("Text text=\"X2\"", game.Show(Upgrades + "/TimeUp/Text"));
        // TimeUp ends the countdown for the X2 diamond cost shown, raising the level to 2, leaving
        // 5 − 2 = 3 diamonds and hiding TimeUp.
        game.Do("press " + Upgrades + "/TimeUp");
        Assert.Equal("2", game.Prefs()["1MAINGUN"]);
        Assert.Equal("Diamond text=\"3\"", game.Show("Canvas/Top/Diamond"));
        Assert.Equal("TimeUp (off)", game.Show(Upgrades + "/TimeUp"));
    }

    [Fact]
    public void AnUpgradeToABlockBoundaryIsRestoredAfterARestart()
    {
        // The save has SKILL at 9 with a countdown still pending; opening the window resumes it,
        // and TimeUp costs X10 diamonds.
        var game = Returning("\"MYDIAMOND\": 10, \"1SKILL\": 9, \"1SKILL10\": 1, \"SKILLTimer\": 500");
        game.Do("call MainUIManager.ClickWindow 2");
        Assert.Equal("DevelopText text=\"Upgrading\"", game.Show("Canvas/UpgradeWindow/SKILL/DevelopText"));
        Assert.Equal("Text text=\"X10\"", game.Show("Canvas/UpgradeWindow/SKILL/TimeUp/Text"));
        game.Do("press Canvas/UpgradeWindow/SKILL/TimeUp");
        Assert.Equal("10", game.Prefs()["1SKILL"]);

        // Started 30 s ago with 60 s to go: closing and reopening the window counts those 30 s once.
        game = Returning("\"1MAINGUN1\": 1, \"MAINGUNTimer\": 60, \"MAINGUNDateOfExit\": \"" + DateTime.Now.AddSeconds(-30) + "\"");
        // If the 30 s were counted on every opening, the two openings would use up all 60 s and
        // write 1MAINGUN; the last assertion guards against that.
        game.Do("call MainUIManager.ClickWindow 2", "call MainUIManager.ClickWindow 1", "call MainUIManager.ClickWindow 2");
        Assert.Equal("DevelopText text=\"Upgrading\"", game.Show(Upgrades + "/DevelopText"));
        Assert.False(game.Prefs().ContainsKey("1MAINGUN"));
    }

    [Fact]
    public void ShortageTipShowsTheMissingAmountAndLeadsToTheStore()
    {
        var game = Returning("\"MYCOIN\": 40");
        game.Do("call MainUIManager.ClickWindow 2", "call UpgradeItem.ClickUpgrade");
        // 40 coins against the price of 100 gives a shortfall of 60.
        Assert.Equal("Need text=\"60\"", game.Show("Canvas/NoCoinTip(Clone)/Need"));
        // 1MAINGUN is never written for an upgrade that did not start, so an absent key stands for
        // level 0.
        Assert.Equal("0", game.Prefs().GetValueOrDefault("1MAINGUN", "0"));
        // The coin tip's OK is handled by NoDiamondTip.ClickOK; it hides the tip and opens the
        // store on its CoinWindow.
        game.Do("call NoDiamondTip.ClickOK");
        Assert.Equal("NoCoinTip(Clone) (off)", game.Show("Canvas/NoCoinTip(Clone)"));
        Assert.Equal("CoinWindow", game.Show("Canvas/Store(Clone)/CoinWindow"));
        // Pressing upgrade again after closing the store brings the tip back; DestroyWindow then
        // only deactivates it.
        game.Do("call Store.ClickCloseWindow", "press " + Upgrades + "/UpgradeButton", "call NoDiamondTip.DestroyWindow");
        Assert.Equal("NoCoinTip(Clone) (off)", game.Show("Canvas/NoCoinTip(Clone)"));
    }

    [Fact]
    public void StoreTradesDiamondsForCoinsAndStamina()
    {
        // With 30 diamonds, the coin row costs 10 and the stamina row 20, so both purchases leave
        // 0 and a second stamina purchase falls 20 short.
        var game = Returning("\"MYCOIN\": 0, \"MYDIAMOND\": 30, \"Lifes\": 2");
        game.Do("call MainUIManager.ClickStore 2");
        Assert.Equal("Text text=\"$9.99\"", game.Show("Canvas/Store(Clone)/DiamondWindow/Row(Clone)/Price/Text"));
        game.Do("press Canvas/Store(Clone)/CoinWindow/Row");
        Assert.Equal("Coin text=\"1000\"", game.Show("Canvas/Top/Coin"));
        game.Do("call Store.ClickButton 3", "press Canvas/Store(Clone)/LifeWindow/Row(Clone)");
        // Stamina may pass the 5 in its display: 2 + 5 = 7 shows as 7/5, with HAVELIFE saved as 5.
        Assert.Equal("Stamina text=\"7/5\"", game.Show("Canvas/Top/Stamina"));
        Assert.Equal("7", game.Prefs()["Lifes"]);
        Assert.Equal("5", game.Prefs()["HAVELIFE"]);
        game.Do("press Canvas/Store(Clone)/LifeWindow/Row(Clone)");
        Assert.Equal("Need text=\"20\"", game.Show("Canvas/NoDiamondTip(Clone)/Need"));
        Assert.Equal("Diamond text=\"0\"", game.Show("Canvas/Top/Diamond"));
        // Pressing a diamond row adds nothing by itself; Paid calls the purchaser's BuyCoinSuccess
        // for row 1 and runs a frame.
        game.Do("press Canvas/Store(Clone)/DiamondWindow/Row");
        game.Paid(1);
        Assert.Equal("Diamond text=\"10\"", game.Show("Canvas/Top/Diamond"));
        // The still-open NoDiamondTip updates its shortfall with the 10 new diamonds: 20 − 10 =
        // 10.
        Assert.Equal("Need text=\"10\"", game.Show("Canvas/NoDiamondTip(Clone)/Need"));
        Assert.Equal("Count text=\"10\"", game.Show("Canvas/GetDiamondTip(Clone)/Count"));
    }

    [Fact]
    public void TooLittleStaminaOpensTheStaminaTipWhichLeadsToTheStore()
    {
        var game = Returning("\"Lifes\": 0");
        Assert.Equal("Stamina text=\"0/5\"", game.Show("Canvas/Top/Stamina"));
        // With 0 stamina, PlayGame opens LifeTip and the level window stays open.
        game.Do("call MainUIManager.ClickWindow 3", "call LevelsManager.PlayGame");
        Assert.Equal("LifeTip(Clone)", game.Show("Canvas/LifeTip(Clone)"));
        Assert.Equal("LevelWindow", game.Show("Canvas/LevelWindow"));
        game.Do("call LifeTip.ClickBuyLife");
        Assert.Equal("LifeWindow", game.Show("Canvas/Store(Clone)/LifeWindow"));
        game.Do("call LifeTip.ClickCloseWindow");
        Assert.Equal("LifeTip(Clone) (off)", game.Show("Canvas/LifeTip(Clone)"));
    }

    [Fact]
    public void LevelWindowShowsOpenAndLockedLevelsAndTiers()
    {
        var game = Returning("\"ALLSTAR\": 3, \"1STAR1\": 1, \"1STAR2\": 1, \"1STAR3\": 1, \"10001STAR1\": 1, \"LEVEL2\": 0");
        game.Do("call MainUIManager.ClickWindow 3");
        // ClickWindow 3 shows level 01 with its first mission and stars and the D1 tier marker.
        Assert.Equal("SceneID text=\"01\" color=(0,1,0.9)", game.Show("Canvas/LevelWindow/Info/SceneID"));
        Assert.Equal("Mission1 text=\"Score 1500 points\"", game.Show("Canvas/LevelWindow/Info/Missions/Mission1"));
        Assert.Equal("Star1 sprite=activeStar", game.Show("Canvas/LevelWindow/Info/Missions/Stars/Star1"));
        Assert.Equal("Star2 sprite=unActiveStar", game.Show("Canvas/LevelWindow/Info/Missions/Stars/Star2"));
        Assert.Equal("D1", game.Show("Canvas/LevelWindow/Info/Diffcult/D1"));
        Assert.Equal("Play", game.Show("Canvas/LevelWindow/Info/Missions/Play"));
        // Moving the tier arrow turns D1 off and changes which stars are shown active.
        game.Do("call LevelsManager.ClickArrow false");
        Assert.Equal("D1 (off)", game.Show("Canvas/LevelWindow/Info/Diffcult/D1"));
        Assert.Equal("Star2 sprite=activeStar", game.Show("Canvas/LevelWindow/Info/Missions/Stars/Star2"));
        // Level 3 is locked, so the missions are hidden and the lock text asks for 4 stars while
        // the save holds ALLSTAR 3.
        game.Do("press Canvas/LevelWindow/Content/Levels/Page1/3");
        Assert.Equal("Lock", game.Show("Canvas/LevelWindow/Info/Lock"));
        Assert.Equal("Missions (off)", game.Show("Canvas/LevelWindow/Info/Missions"));
        Assert.Equal("NeedStar text=\"Need 4 stars to unlock\"", game.Show("Canvas/LevelWindow/Info/Lock/NeedStar"));
        // ScrollRectChange with "1,0" followed by LevelUp moves the window to chapter 2.
        game.Do("call LevelsManager.ScrollRectChange 1,0", "call LevelsManager.LevelUp");
        Assert.Equal("Chapter text=\"Chapter 2\"", game.Show("Canvas/LevelWindow/Chapter"));
        game.Do("call LevelWindow.ClickClose");
        Assert.Equal("LevelWindow (off)", game.Show("Canvas/LevelWindow"));
    }

    [Fact]
    public void DebugButtonsWipeUnlockAndMaxTheSave()
    {
        var game = Returning("\"MYCOIN\": 77");
        // ClickJiesuo and ClickMax write LEVEL24 as 2 and 1SKILL as 30; ClickChongzhi then removes
        // keys such as MYCOIN from the save.
        game.Do("call LoadingManager.ClickJiesuo", "call LoadingManager.ClickMax");
        var prefs = game.Prefs();
        Assert.Equal("2", prefs["LEVEL24"]);
        Assert.Equal("30", prefs["1SKILL"]);
        game.Do("call LoadingManager.ClickChongzhi");
        Assert.DoesNotContain("MYCOIN", game.Do("prefs"));
    }
}
