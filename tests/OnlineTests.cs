/*
 * Tests settings and the online features that read and write a local bmob.json, where each table
 * is a JSON array of rows keyed by objectId. Folder seeds those tables and an optional save. Rows
 * and Row re-read the file after the game acts, so assertions see exactly what the game wrote.
 * Most checks issue "frames 3" after a service call before reading results. Several tests quit and
 * start a new Session on the same folder, which shows what survives a restart: the chosen name and
 * its row id, a used gift code, and the settings.
 */
using System.Text.Json;
using Xunit;

public class OnlineTests
{
    /// <summary>A save folder holding the service's tables (bmob.json), and the player's save when given.</summary>
    static string Folder(string bmob, string prefs = null)
    {
        // A fresh temporary folder per call keeps tables and saves from leaking between tests.
        string dir = Directory.CreateTempSubdirectory("game-test").FullName;
        File.WriteAllText(Path.Combine(dir, "bmob.json"), bmob);
        // Without prefs the folder has no save, so the game starts as a first run.
        if (prefs != null) File.WriteAllText(Path.Combine(dir, "PlayerPrefs.json"), prefs);
        return dir;
    }

    /// <summary>
    /// The file is parsed anew on each call; GetProperty throws if the table is missing.
    /// </summary>
    static JsonElement[] Rows(Session game, string table) => JsonDocument.Parse(File.ReadAllText(Path.Combine(game.Data, "bmob.json")))
        .RootElement.GetProperty(table).EnumerateArray().ToArray();

    /// <summary>
    /// Single throws when the id is absent or repeated, so Row also asserts that exactly one such
    /// row exists.
    /// </summary>
    static JsonElement Row(Session game, string table, string id) => Rows(game, table).Single(r => r.GetProperty("objectId").GetString() == id);

    [Fact]
    public void SettingsSaveSlidersLanguageAndTogglesAndBackCloses()
    {
        var game = new Session();
        game.Do("call MainUIManager.ClickSettingWindow");
        // First-run defaults: the sound slider at 0.5 and the Chinese language label.
        Assert.Equal("Sound slider=0.5", game.Show("Canvas/Setting(Clone)/Sound"));
        Assert.Equal("Language text=\"中文\"", game.Show("Canvas/Setting(Clone)/Language"));
        // Each ClickLanguage call steps to another language; one step with true goes from CHINESE
        // to ENGLISH, which also hides QQ and relabels the menu.
        game.Do("call SettingManager.SetVolume 0.3", "call SettingManager.SetMusic 0.7", "call SettingManager.ClickLanguage true",
            "call SettingManager.SetVibrateEnable false", "call SettingManager.SetShowADEnable false");
        Assert.Equal("Language text=\"ENGLISH\"", game.Show("Canvas/Setting(Clone)/Language"));
        Assert.Equal("QQ (off)", game.Show("Canvas/Setting(Clone)/QQ"));
        Assert.Equal("Label text=\"Fight\"", game.Show("Canvas/MainWindow/FightButton/Label"));
        var prefs = game.Prefs();
        // Turning the vibrate and ad toggles off saves ISVIBRATE and ISAD as "1".
        foreach (var (key, value) in new[] { ("SOUND", "0.3"), ("MUSIC", "0.7"), ("LANGUAGE", "ENGLISH"), ("ISVIBRATE", "1"), ("ISAD", "1") })
            Assert.Equal(value, prefs[key]);
        Assert.DoesNotContain("Exception", game.Do("call SoundManager.PlaySound shoot"));

        // From ENGLISH, two steps with false reach KOREA.
        game.Do("call SettingManager.ClickLanguage false", "call SettingManager.ClickLanguage false");
        Assert.Equal("Language text=\"한국어\"", game.Show("Canvas/Setting(Clone)/Language"));
        Assert.Equal("KOREA", game.Prefs()["LANGUAGE"]);
        game.Do("call SettingManager.ClickBack");
        // ClickBack removes the Setting clone from the tree rather than hiding it.
        Assert.DoesNotContain("Setting(Clone)", game.Do("show Canvas"));

        // Reopening builds a new clone, which reads back the saved music level and both toggles as
        // off.
        game.Do("call MainUIManager.ClickSettingWindow");
        Assert.Equal("Music slider=0.7", game.Show("Canvas/Setting(Clone)/Music"));
        Assert.Equal("Vibrate toggle=off", game.Show("Canvas/Setting(Clone)/Vibrate"));
        Assert.Equal("AD toggle=off", game.Show("Canvas/Setting(Clone)/AD"));
    }

    [Fact]
    public void ChooseNameRefusesBannedAndTakenNamesThenCreatesAndRenamesTheRow()
    {
        var game = new Session(data: Folder("{ \"Commander\": [ { \"objectId\": \"z1\", \"playername\": \"Zed\", \"score\": 900 } ] }"));
        // Confirming before any name is set opens NoNameTip.
        game.Do("call LanguageInit.ClickEnglish", "call MainUIManager.ClickSettingWindow", "call SettingManager.ClickInitSetNameOK");
        Assert.Equal("NoNameTip(Clone)", game.Show("Canvas/NoNameTip(Clone)"));
        game.Do("call SettingManager.SetName \"\"", "frames 3");
        Assert.Equal("Tip text=\"Name cannot be empty\"", game.Show("Canvas/Setting(Clone)/Name/Tip"));
        game.Do("call SettingManager.SetName theadmin", "frames 3");
        Assert.Equal("Tip text=\"Name contains banned words\"", game.Show("Canvas/Setting(Clone)/Name/Tip"));
        // Zed already has a row, so the name is refused, no OBJECTID is saved and the table keeps
        // its one row.
        game.Do("call SettingManager.SetName Zed", "frames 3");
        Assert.Equal("Tip text=\"Name already taken\"", game.Show("Canvas/Setting(Clone)/Name/Tip"));
        Assert.False(game.Prefs().ContainsKey("OBJECTID"));
        Assert.Single(Rows(game, "Commander"));

        // Ace creates a new row with score 0; its objectId is saved as OBJECTID and the name
        // appears in the top bar.
        game.Do("call SettingManager.SetName Ace", "frames 3");
        string id = game.Prefs()["OBJECTID"];
        Assert.Equal("Ace", Row(game, "Commander", id).GetProperty("playername").GetString());
        Assert.Equal(0, Row(game, "Commander", id).GetProperty("score").GetInt32());
        Assert.Equal("NameText text=\"Ace\"", game.Show("Canvas/Top/Name/NameText"));
        // Renaming rewrites the same row, so the table holds two rows, Zed and Bob, and confirming
        // closes the settings.
        game.Do("call SettingManager.SetName Bob", "frames 3", "call SettingManager.ClickInitSetNameOK");
        Assert.Equal("Bob", Row(game, "Commander", id).GetProperty("playername").GetString());
        Assert.Equal(2, Rows(game, "Commander").Length);
        Assert.DoesNotContain("Setting(Clone)", game.Do("show Canvas"));
        game.Do("quit");

        // A new Session on the same folder restores the name and OBJECTID from the save and the
        // table.
        var again = new Session(data: game.Data);
        again.Do("frames 3");
        Assert.Equal("NameText text=\"Bob\"", again.Show("Canvas/Top/Name/NameText"));
        Assert.Equal(id, again.Prefs()["OBJECTID"]);
    }

    [Fact]
    public void MenuShowsTheSavedRowsNameAndForgetsARowThatIsGone()
    {
        // The save points OBJECTID at the existing row z1, so the top bar shows Zed after a few
        // frames.
        var game = new Session(data: Folder("{ \"Commander\": [ { \"objectId\": \"z1\", \"playername\": \"Zed\", \"score\": 900 } ] }",
            "{ \"chushihua\": 1, \"OBJECTID\": \"z1\" }"));
        game.Do("frames 3");
        Assert.Equal("Name", game.Show("Canvas/Top/Name"));
        Assert.Equal("NameText text=\"Zed\"", game.Show("Canvas/Top/Name/NameText"));
        game.Do("quit");

        // With the row gone, the next start prints the lookup failure, hides Name and saves
        // OBJECTID as an empty string.
        File.WriteAllText(Path.Combine(game.Data, "bmob.json"), "{ \"Commander\": [] }");
        var again = new Session(data: game.Data);
        Assert.Contains("object not found for z1.", again.Do("frames 3"));
        Assert.Equal("Name (off)", again.Show("Canvas/Top/Name"));
        Assert.Equal("", again.Prefs()["OBJECTID"]);
    }

    [Fact]
    public void RankingAsksForANameFirstThenListsRowsByScore()
    {
        // Only Zed's row carries a useTime, which lets the list show the two row layouts.
        var game = new Session(data: Folder("{ \"Commander\": [ { \"objectId\": \"z1\", \"playername\": \"Zed\", \"score\": 900, \"useTime\": \"75\" }, "
            + "{ \"objectId\": \"k1\", \"playername\": \"Kim\", \"score\": 1500 } ] }"));
        // Ranking without a chosen name opens ChangeNameTip instead of the list.
        game.Do("call MainUIManager.ClickRanking");
        Assert.Equal("ChangeNameTip(Clone)", game.Show("Canvas/ChangeNameTip(Clone)"));
        Assert.DoesNotContain("Ranking(Clone)", game.Do("show Canvas"));
        game.Do("call ChangeNameTip.ClickOK");
        Assert.DoesNotContain("ChangeNameTip(Clone)", game.Do("show Canvas"));
        game.Do("call SettingManager.SetName Ace", "frames 3", "call SettingManager.ClickInitSetNameOK", "call MainUIManager.ClickRanking", "frames 3");

        // After the Content line, each row takes six trimmed lines, its own line then five fields,
        // so offsets 2, 8 and 14 start rows 1 to 3 ordered by score: 1500, 900, 0.
        string[] rows = game.Do("show Canvas/Ranking(Clone)/List/Content").Split('\n').Select(l => l.Trim()).ToArray();
        Assert.Equal(new[] { "Number text=\"1.\"", "Name text=\"Kim\"", "Score text=\"1500\"" }, rows.Skip(2).Take(3));
        // Zed's useTime of "75" is shown as "75s".
        Assert.Equal(new[] { "Number text=\"2.\"", "Name text=\"Zed\"", "Score text=\"900\"", "Airplane", "UseTime text=\"75s\"" }, rows.Skip(8).Take(5));
        Assert.Equal(new[] { "Number text=\"3.\"", "Name text=\"Ace\"", "Score text=\"0\"" }, rows.Skip(14).Take(3));
        Assert.Equal("Number text=\"3.\"", game.Show("Canvas/Ranking(Clone)/Mine/Number"));
        Assert.Equal("Name text=\"Ace\"", game.Show("Canvas/Ranking(Clone)/Mine/Name"));
        // The Mine row repeats the player's rank and shows "--" for a missing useTime.
        Assert.Equal("UseTime text=\"--\"", game.Show("Canvas/Ranking(Clone)/Mine/UseTime"));
        game.Do("call ScoreManager.ClickBack");
        Assert.DoesNotContain("Ranking(Clone)", game.Do("show Canvas"));
    }

    [Fact]
    public void GiftCodeGivesCoinsOnceAndRefusesUnknownAndUsedCodes()
    {
        // GIFT100 is unused, while OLD50 already carries isGet true.
        var game = new Session(data: Folder("{ \"Duihuanma\": [ { \"objectId\": \"GIFT100\", \"coinCount\": 100 }, "
            + "{ \"objectId\": \"OLD50\", \"coinCount\": 50, \"isGet\": true } ] }"));
        // An unknown code and an already used code each write their own message into the input,
        // and coins stay at the first-run 500.
        game.Do("call LanguageInit.ClickEnglish", "call MainUIManager.ClickSettingWindow", "call SettingManager.SetDuihuanma NOPE", "frames 3");
        Assert.Equal("GiftCode input=\"兑换码输入有误\"", game.Show("Canvas/Setting(Clone)/GiftCode"));
        game.Do("call SettingManager.SetDuihuanma OLD50", "frames 3");
        Assert.Equal("GiftCode input=\"此兑换码已过期\"", game.Show("Canvas/Setting(Clone)/GiftCode"));
        Assert.Equal("500", game.Prefs()["MYCOIN"]);

        // GIFT100 adds 100 coins, 500 + 100 = 600, opens GetCoinTip and sets isGet on its row in
        // bmob.json.
        game.Do("call SettingManager.SetDuihuanma GIFT100", "frames 3");
        Assert.Equal("600", game.Prefs()["MYCOIN"]);
        Assert.Equal("Coin text=\"600\"", game.Show("Canvas/Top/Coin"));
        Assert.Equal("Count text=\"100\"", game.Show("Canvas/GetCoinTip(Clone)/Count"));
        Assert.True(Row(game, "Duihuanma", "GIFT100").GetProperty("isGet").GetBoolean());
        game.Do("quit");

        // After a restart the same code is refused because its row now has isGet set, and coins
        // stay at 600.
        var again = new Session(data: game.Data);
        again.Do("call MainUIManager.ClickSettingWindow", "call SettingManager.SetDuihuanma GIFT100", "frames 3");
        Assert.Equal("GiftCode input=\"此兑换码已过期\"", again.Show("Canvas/Setting(Clone)/GiftCode"));
        Assert.Equal("600", again.Prefs()["MYCOIN"]);
    }
}
