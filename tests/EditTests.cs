/*
 * Works the enemy editor scene: the group and round button lists, selecting and playing a group,
 * the spawner row fields, the enemy picker, the round window and renaming. Each test opens a
 * Session on Edit, presses buttons or calls handlers, then checks the shown widgets and the copies
 * that PoolPool holds.
 */
using Xunit;

public class EditTests
{
    /// <summary>
    /// The first spawner row of the selected group, whose fields the tests read.
    /// </summary>
    const string Row = "Canvas/Edit/Info/Items/enemyBornEdit(Clone)";

    /// <summary>
    /// Lists PoolPool's children, where an active copy is a line without (off).
    /// </summary>
    static string Pool(Session game) => game.Do("show PoolPool");

    [Fact]
    public void ListsOneButtonPerGroupAndPerLevelRound()
    {
        var game = new Session("Edit");
        var groups = game.Do("show Canvas/Edit/Groups/Buttons");
        Assert.Contains("Line_a1", groups);
        Assert.Contains("Column_a2", groups);
        var rounds = game.Do("show Canvas/Round/Buttons");
        Assert.Contains("Round_01", rounds);
        Assert.Contains("Army_01", rounds);
    }

    [Fact]
    public void SelectingAGroupPlaysItAndItsRowsEditTheSpawner()
    {
        var game = new Session("Edit");
        game.Do("press Canvas/Edit/Groups/Buttons/Line_a1", "frames 1");
        // The selected button takes Unity's Color.yellow, (1,0.92,0.02), and its name fills the
        // Name field.
        Assert.Equal("Line_a1 color=(1,0.92,0.02)", game.Show("Canvas/Edit/Groups/Buttons/Line_a1"));
        Assert.Equal("Name input=\"Line_a1\"", game.Show("Canvas/Edit/Name"));
        // Selecting a group plays it, and 16 a1_01 copies are active one frame later.
        Assert.Equal(16, Pool(game).Split('\n').Count(l => l.StartsWith("  a1_01") && !l.Contains("(off)")));
        Assert.DoesNotContain("Exception", game.Do("call EnemyBornEditUI.SetEnemySpeed 1.5", "call EnemyBornEditUI.SetCount 2", "call EditUI.Stop"));
        // After Stop no line reads a1_01001 with nothing after the name, so that copy is not
        // active. The \r is dropped so Windows line ends match.
        Assert.DoesNotContain("a1_01001\n", Pool(game).Replace("\r", ""));
        game.Do("call EditUI.Play", "frames 1");
        // Played again with a count of 2, the group leaves 8 active copies.
        Assert.Equal(8, Pool(game).Split('\n').Count(l => l.StartsWith("  a1_01") && !l.Contains("(off)")));
        game.Do("press Canvas/Edit/Groups/Buttons/Line_a1", "frames 1");
        // The speed typed earlier stays on the row after the group is selected again.
        Assert.Equal("enemySpeed input=\"1.5\"", game.Show(Row + "/enemySpeed"));
        game.Do("call EditUI.ClickShowGroup Canvas/Edit/ShowGroup/Text", "call EditUI.ClickShowInfo Canvas/Edit/ShowInfo/Text");
        Assert.Equal("Groups (off)", game.Show("Canvas/Edit/Groups"));
        Assert.Equal("Info (off)", game.Show("Canvas/Edit/Info"));
        // Max shows G5 on the hero and turns G0 off.
        game.Do("call EditUI.Max");
        Assert.Equal("G5 at=(0,-12)", game.Show("Hero/G5"));
        Assert.Equal("G0 (off) at=(0,-12)", game.Show("Hero/G0"));
    }

    [Fact]
    public void PickerSetsTheRowsEnemyAndOpensAgainForTheNextRow()
    {
        var game = new Session("Edit");
        game.Do("press Canvas/Edit/Groups/Buttons/Line_a1", "call EnemyBornEditUI.ClickChangeEnemyButton");
        Assert.Equal("EnemyImages", game.Show("Canvas/Edit/EnemyImages"));
        // Choosing m1_01 puts its sprite on the row's button and closes the picker. When played,
        // an m1_01 copy spawns.
        game.Do("call ImageItem.ClickEnemy@Canvas/Edit/EnemyImages/m1_01");
        Assert.Equal("EnemyButton sprite=m1_01", game.Show(Row + "/EnemyButton"));
        Assert.Equal("EnemyImages (off)", game.Show("Canvas/Edit/EnemyImages"));
        game.Do("call EditUI.Play", "frames 1");
        Assert.Contains("m1_01001", Pool(game));
        // The dropdown set by type keeps MEDIUM after SetEnemyType and after the group is selected
        // again.
        game.Do("type " + Row + "/enemyTypeDropDown MEDIUM", "call EnemyBornEditUI.SetEnemyType", "press Canvas/Edit/Groups/Buttons/Line_a1");
        Assert.Equal("enemyTypeDropDown dropdown=MEDIUM", game.Show(Row + "/enemyTypeDropDown"));
        // After switching to another group, the picker must open again.
        game.Do("press Canvas/Edit/Groups/Buttons/Column_a2", "frames 1", "call EnemyBornEditUI.ClickChangeEnemyButton");
        Assert.Equal("EnemyImages", game.Show("Canvas/Edit/EnemyImages"));
    }

    [Fact]
    public void RoundWindowListsWavesAndPutsAChosenGroupInAWave()
    {
        var game = new Session("Edit");
        game.Do("press Canvas/Round/Buttons/Round_01", "frames 1");
        Assert.Equal("Name input=\"Round_01\"", game.Show("Canvas/Round/Name"));
        // When the round opens, the wave's group button reads Round_01.
        Assert.Equal("Text text=\"Round_01\"", game.Show("Canvas/Round/Window/Items/EBREdit(Clone)/Groups/enemyRoundEdit(Clone)/Select/Text"));
        Assert.Contains("a1_01", Pool(game));
        // Choosing Column_a2 through the wave's selector sets the wave's group, and the 2.5 delay
        // must survive switching rounds and back.
        game.Do("call EnemyRoundEditUI.ClickSeletGroup", "call EditUI.ClickRound", "press Canvas/Edit/Groups/Buttons/Column_a2",
            "call EBREditUI.SetDelay 2.5", "call EditUI.Stop", "call RoundWindow.Play", "frames 1");
        Assert.Equal("Text text=\"Column_a2\"", game.Show("Canvas/Round/Window/Items/EBREdit(Clone)/Groups/enemyRoundEdit(Clone)/Select/Text"));
        Assert.Contains("a2_01", Pool(game));
        game.Do("press Canvas/Round/Buttons/Round_02", "press Canvas/Round/Buttons/Round_01", "frames 1");
        Assert.Equal("Delay input=\"2.5\"", game.Show("Canvas/Round/Window/Items/EBREdit(Clone)/Delay"));
        game.Do("call RoundWindow.ClickShowGroup Canvas/Round/ShowGroup/Text");
        // ShowGroup hides the round window.
        Assert.Equal("Window (off)", game.Show("Canvas/Round/Window"));
    }

    [Fact]
    public void NameFieldsRenameTheGroupAndTheSpawner()
    {
        var game = new Session("Edit");
        // SetName on the row renames the spawner, and SetName on EditUI renames the group.
        // Selecting the group again shows both names.
        game.Do("press Canvas/Edit/Groups/Buttons/Line_a1", "call EnemyBornEditUI.SetName lead", "call EditUI.SetName Line_b",
            "press Canvas/Edit/Groups/Buttons/Line_a1", "frames 1");
        Assert.Equal("Name input=\"Line_b\"", game.Show("Canvas/Edit/Name"));
        Assert.Equal("bornName input=\"lead\"", game.Show(Row + "/bornName"));
    }
}
