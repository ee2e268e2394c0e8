/*
 * Tests the first run on an empty save: the menu, the top bar and the default prefs appear, and
 * the language chooser is shown. Choosing English sets chushihua, and a second Session on the same
 * folder shows the chooser off and keeps the English labels.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstRunShowsMenuAndChooserThenKeepsTheChosenLanguage()
    {
        // A Session without data gets a new empty folder, so this start is a first run.
        var game = new Session();
        Assert.Equal("MainWindow", game.Show("Canvas/MainWindow"));
        Assert.Equal("Coin text=\"500\"", game.Show("Canvas/Top/Coin"));
        Assert.Equal("Diamond text=\"0\"", game.Show("Canvas/Top/Diamond"));
        Assert.Equal("Stamina text=\"5/5\"", game.Show("Canvas/Top/Stamina"));
        Assert.Equal("LanguageInit", game.Show("LoadingManager/LanguageInit"));
        var prefs = game.Prefs();
        foreach (var (key, value) in new[] { ("LANGUAGE", "CHINESE"), ("SOUND", "0.5"), ("MUSIC", "1"), ("CHAPTER", "1"), ("MYCOIN", "500"),
                     ("AIRPLANE", "1"), ("MISSILLECOUNT", "3"), ("GETGIFTCOUNT", "5") })
            Assert.Equal(value, prefs[key]);

        // ClickEnglish relabels the menu and saves chushihua as 1.
        game.Do("call LanguageInit.ClickEnglish");
        Assert.Equal("Label text=\"Fight\"", game.Show("Canvas/MainWindow/FightButton/Label"));
        Assert.Equal("1", game.Prefs()["chushihua"]);
        game.Do("quit");

        // Reusing game.Data after quit restarts the game on the save that the first session wrote.
        var again = new Session(data: game.Data);
        Assert.Equal("LanguageInit (off)", again.Show("LoadingManager/LanguageInit"));
        Assert.Equal("Label text=\"Fight\"", again.Show("Canvas/MainWindow/FightButton/Label"));
        Assert.Equal("ENGLISH", again.Prefs()["LANGUAGE"]);
    }
}
