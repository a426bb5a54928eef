/*
 * Drives the two level editors and checks grid building, the placing tools, saving, loading and
 * the exit menu. CreatingLevel1Pressed opens the treasure editor and CreatingLevelPressed opens
 * the apple editor. Each test starts a new player with Editor, picks a tool by clicking its
 * button, and then uses Click, which points at a Plane cell and presses mouse button 0 to place or
 * 1 to remove or turn back. Results are read with Show, with the Fruit count and from the level
 * files written to LevelsGame1 or LevelsGame2.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LevelEditorTests : Play
{
    const string Treasures = "CreatingLevel1Pressed", Apples = "CreatingLevelPressed";

    static void Editor(string button)
    {
        NewPlayer();
        Run("click " + button);
    }

    static void Click(int x, int z, int button = 0)
    {
        Run("point Plane " + x + " " + z + "\nmouse " + button);
    }

    /// <summary>
    /// GameObject.FindGameObjectsWithTag returns only active objects, so hidden fruit are not
    /// counted.
    /// </summary>
    static int Fruit { get { return GameObject.FindGameObjectsWithTag("Fruit").Length; } }

    [Theory]
    [InlineData(Treasures, "CreateGameLevel1")]
    [InlineData(Apples, "CreateGameLevel2")]
    public void SliderAndBuildGridResizeTheGrid(string button, string scene)
    {
        Editor(button);
        Assert.Equal(scene, Scene);
        Assert.Equal("Veľkosť:3x3", Show("textSizeGrid"));
        Run("set sliderSizeGrid 5\nclick BuildGrid");
        Assert.Equal("Veľkosť:5x5", Show("textSizeGrid"));
        Assert.Equal("Plane 4 4", Show("Plane 4 4"));
        // Shrinking to 2 removes Plane 2 0 while Plane 1 1 stays; Show gives null for an object
        // that is gone.
        Run("set sliderSizeGrid 2\nclick BuildGrid");
        Assert.Equal("Veľkosť:2x2", Show("textSizeGrid"));
        Assert.Equal("null", Show("Plane 2 0"));
        Assert.Equal("Plane 1 1", Show("Plane 1 1"));
    }

    [Theory]
    [InlineData(Treasures)]
    [InlineData(Apples)]
    public void RoadToolTogglesAndPersonToolMovesAndTurns(string button)
    {
        Editor(button);
        Run("click SelectRoad");
        Assert.Equal("True", Show("SelectedImageRoad.enabled"));
        Assert.Equal("False", Show("SelectedImagePerson.enabled"));
        // A left click makes the cell a road, and a right click turns it back into a plain plane.
        Click(0, 1);
        Assert.Equal("Road", Show("Plane 0 1.MeshRenderer.material"));
        Click(0, 1, 1);
        Assert.Equal("Plane", Show("Plane 0 1.MeshRenderer.material"));
        Run("click SelectPerson");
        // Clicking another cell with the person tool moves the person there and makes that cell a
        // road.
        Click(2, 1);
        Assert.Equal("(-4.0, 0.2, 2.0)", Show("Person_Template.transform.position"));
        Assert.Equal("Road", Show("Plane 2 1.MeshRenderer.material"));
        // A left click on the person's own cell turns it from the default side 2 to 3. The two
        // right clicks then turn it back twice, to 1.
        Click(2, 1);
        Assert.Equal("3", Show("Person_Object.side"));
        Click(2, 1, 1);
        Click(2, 1, 1);
        Assert.Equal("1", Show("Person_Object.side"));
        // A right click on another cell also moves the person, here to x 0, y 2.
        Click(0, 2, 1);
        Assert.Equal("0", Show("Person_Object.x"));
        Assert.Equal("2", Show("Person_Object.y"));
    }

    [Fact]
    public void AppleToolAddsAndRemovesApplesWithWraparound()
    {
        Editor(Apples);
        Run("click SelectApple");
        Assert.Equal("True", Show("SelectedImageApple.enabled"));
        // Each left click adds an apple to the same cell, which becomes a road and is lit.
        Click(2, 2);
        Click(2, 2);
        Assert.Equal(2, Fruit);
        Assert.Equal("Road", Show("Plane 2 2.MeshRenderer.material"));
        Assert.Equal("True", Show("SpotLight 2 2.activeSelf"));
        Click(2, 2, 1);
        Assert.Equal(1, Fruit);
        Click(2, 2, 1);
        Assert.Equal(0, Fruit);
        Assert.Equal("False", Show("SpotLight 2 2.activeSelf"));
        // Removing from zero wraps round to nine apples, and adding to nine wraps back to zero.
        Click(2, 2, 1);
        Assert.Equal(9, Fruit);
        Click(2, 2);
        Assert.Equal(0, Fruit);
    }

    [Fact]
    public void TreasureToolPlacesAndRemovesATreasure()
    {
        Editor(Treasures);
        Run("click SelectTreasure");
        Assert.Equal("True", Show("SelectedImageTreasure.enabled"));
        Click(2, 2);
        Assert.Equal("True", Show("Treasure 2 2.activeSelf"));
        Assert.Equal("True", Show("SpotLight 2 2.activeSelf"));
        Assert.Equal("Road", Show("Plane 2 2.MeshRenderer.material"));
        // A right click hides both the treasure and its light.
        Click(2, 2, 1);
        Assert.Equal("False", Show("Treasure 2 2.activeSelf"));
        Assert.Equal("False", Show("SpotLight 2 2.activeSelf"));
    }

    [Fact]
    public void SaveAsksBeforeOverwritingAndShowsSavedForTwoSeconds()
    {
        Editor(Treasures);
        Run("click SelectTreasure");
        Click(2, 0);
        Click(2, 0);
        // The typed number is saved as Time=30 and Attempts is written as -1. The person's cell
        // 1#0 and the treasure cell 2#0 are both saved as roads.
        Run("click SaveLevelPress\ntype inputFieldNumber 30\ntype SaveLevelNewName Moja\nclick SaveLevel");
        Assert.Equal(new[] { "SizeGrid=3", "PersonX=1", "PersonZ=0", "Side=2", "Time=30", "Attempts=-1", "SetRoad=1#0",
            "SetRoad=2#0", "SetTreasure=2#0#1", "SetSpotlight=1#0#1" }, File.ReadAllLines("LevelsGame1/Moja.txt"));
        Assert.Equal("Uložené Moja", Show("WarningLabel"));
        // The saved label still shows at 1.9 s and is empty by 2.1 s.
        Run("wait 1.9");
        Assert.Equal("Uložené Moja", Show("WarningLabel"));
        Run("wait 0.2");
        Assert.Equal("", Show("WarningLabel"));
        Run("click SelectRoad");
        Click(0, 0);
        // Saving again offers the last name. The same name asks for confirmation: Cancel leaves
        // the file without the new road, and confirming writes it and returns to the main menu.
        Run("click SaveLevelPress");
        Assert.Equal("Moja", Show("SaveLevelNewName"));
        Run("click SaveLevel");
        Assert.Equal("True", Show("SaveLevelConfirmationGUI.enabled"));
        Run("click CancelConfirmation");
        Assert.Equal("False", Show("SaveLevelConfirmationGUI.enabled"));
        Assert.DoesNotContain("SetRoad=0#0", File.ReadAllLines("LevelsGame1/Moja.txt"));
        Run("click SaveLevel\nclick ConfirmationPressed");
        Assert.Contains("SetRoad=0#0", File.ReadAllLines("LevelsGame1/Moja.txt"));
        Assert.Equal("True", Show("MainMenuGUI.enabled"));
    }

    [Theory]
    [InlineData(Treasures, 10, "Treasure 1 1.activeSelf", "15", "TimeToggle")]
    [InlineData(Apples, 7, "Apple 6.activeSelf", "8", "AttemptsToggle")]
    public void LoadRebuildsTheGridFromTheChosenFile(string button, int levels, string fruit, string number, string toggle)
    {
        Editor(button);
        // The grid is set to 5x5 first, so the test can see loading replace it with the file's 3x3
        // and drop Plane 4 4.
        Run("set sliderSizeGrid 5\nclick BuildGrid\nclick LoadLevelPress");
        Assert.Equal("True", Show("LoadLevelsGUI.enabled"));
        Assert.Equal("Level01", Show("LevelsDropDown.options[0]"));
        // The options come back joined by ", ": the treasure editor lists 10 levels and the apple
        // editor 7.
        Assert.Equal(levels, Show("LevelsDropDown.options").Split(", ").Length);
        Run("click LoadLevel");
        Assert.Equal("Veľkosť:3x3", Show("textSizeGrid"));
        Assert.Equal("null", Show("Plane 4 4"));
        Assert.Equal("True", Show(fruit));
        Assert.Equal("Road", Show("Plane 1 1.MeshRenderer.material"));
        // The number field holds the loaded time (15) or attempts (8), and the matching toggle is
        // on.
        Assert.Equal(number, Show("inputFieldNumber"));
        Assert.Equal("True", Show(toggle + ".isOn"));
        Assert.Equal("Načítané", Show("WarningLabel"));
        Assert.Equal("True", Show("MainMenuGUI.enabled"));
    }

    [Theory]
    [InlineData(Treasures)]
    [InlineData(Apples)]
    public void ExitMenuBlocksClicksAndLeadsBackToStartMenu(string button)
    {
        Editor(button);
        Run("click ExitMenuPressed");
        Assert.Equal("True", Show("ExitMenu.enabled"));
        Assert.Equal("False", Show("MainMenuGUI.enabled"));
        // While the exit menu is open this click is ignored, so the person stays at its default x
        // 1.
        Click(0, 0);
        Assert.Equal("1", Show("Person_Object.x"));
        Run("click SetDefaultCanvas");
        Assert.Equal("False", Show("ExitMenu.enabled"));
        Assert.Equal("True", Show("MainMenuGUI.enabled"));
        Run("click ExitMenuPressed\nclick ExitGame");
        Assert.Equal("StartMenu", Scene);
    }

    // The play-through itself needs the Game1 and Game2 scenes.
    [Theory]
    [InlineData(Treasures, "SelectTreasure", "Game1", "1", 10)]
    [InlineData(Apples, "SelectApple", "Game2", "2", 7)]
    public void SavedLevelIsListedAndChosenForTheGame(string button, string tool, string game, string n, int index)
    {
        Editor(button);
        Run("click " + tool);
        Click(1, 1);
        Click(1, 1);
        Click(1, 1);
        Run("click SaveLevelPress\ntype inputFieldNumber 40\ntype SaveLevelNewName Moja\nclick SaveLevel\nclick ExitMenuPressed\nclick ExitGame");
        // The new level is listed in the game's dropdown at index 10 or 7, after the levels
        // counted in the load test.
        Assert.Equal("Moja □□□", Show(game + "_Dropdown.options[" + index + "]"));
        Run("set " + game + "_Dropdown " + index + "\nclick PlayScenePressed_" + n);
        Assert.Equal(game, Scene);
        // Choosing it stores LevelIndex in the player's settings.
        Assert.Contains("LevelIndex=" + index, File.ReadAllLines("Players/Ema/Settings.txt"));
        // The dropdown index is expected to match the file's place in the folder's listing.
        Assert.EndsWith("Moja.txt", Directory.GetFiles("./LevelsGame" + n + "/", "*.txt")[index]);
        Assert.Equal("3", Show("SizeGrid"));
        // The game's time text starts from the 40 typed when saving.
        Assert.StartsWith("Zostávajúci čas: 4", Show("textTime"));
    }

    [Theory]
    [InlineData(Treasures, "SelectTreasure", "LevelsGame1")]
    [InlineData(Apples, "SelectApple", "LevelsGame2")]
    public void ShrinkingDropsRemovedCellsAndMovesThePersonIn(string button, string tool, string folder)
    {
        Editor(button);
        Run("set sliderSizeGrid 5\nclick BuildGrid");
        // No tool has been picked yet, so this click moves the person to x 4; the PersonX=2 check
        // below depends on it.
        Click(4, 0);
        Run("click " + tool);
        Click(4, 4);
        Click(1, 1);
        Click(1, 1);
        Click(1, 1);
        // Shrinking to 3 drops the fruit at (4, 4) and pulls the person from x 4 in to 2, the last
        // column. Its template then sits at (-4, 0.2, 0).
        Run("set sliderSizeGrid 3\nclick BuildGrid\nclick SaveLevelPress\ntype inputFieldNumber 40\ntype SaveLevelNewName Moja\nclick SaveLevel");
        string[] lines = File.ReadAllLines(folder + "/Moja.txt");
        Assert.Contains("SizeGrid=3", lines);
        Assert.DoesNotContain(lines, l => l.Contains("4#4"));
        Assert.Equal("(-4.0, 0.2, 0.0)", Show("Person_Template.transform.position"));
        Assert.Contains("PersonX=2", lines);
    }

    [Theory]
    [InlineData(Apples, "", "", false)]
    [InlineData(Apples, "1 1", "", true)]
    [InlineData(Apples, "2 2", "", false)]
    [InlineData(Apples, "2 2", "2 0,2 1", true)]
    [InlineData(Treasures, "", "", false)]
    [InlineData(Treasures, "2 0", "", false)]
    [InlineData(Treasures, "2 0,2 0", "", true)]
    [InlineData(Treasures, "2 2,2 2", "2 0,2 1", false)]
    [InlineData(Treasures, "2 2,2 2,2 2", "2 0,2 1", true)]
    public void FruitMustBeReachableAlongRoadsFromTheRobot(string button, string fruit, string roads, bool saved)
    {
        Editor(button);
        Run("click SelectRoad");
        // Rows give the road cells, the fruit clicks and whether Save may open its dialog; the
        // robot stands at (1, 0). An apple at (1, 1) is saved with no roads, and one at (2, 2)
        // only with roads at (2, 0) and (2, 1). With no fruit a warning opens instead. For
        // treasures, one click at (2, 0) is refused and two are saved. At (2, 2), over the same
        // roads, two clicks are refused and three are saved.
        foreach (string cell in roads.Split(',', System.StringSplitOptions.RemoveEmptyEntries)) Run("point Plane " + cell + "\nmouse 0");
        Run(button == Apples ? "click SelectApple" : "click SelectTreasure");
        foreach (string cell in fruit.Split(',', System.StringSplitOptions.RemoveEmptyEntries)) Run("point Plane " + cell + "\nmouse 0");
        Run("click SaveLevelPress");
        // Exactly one of the two opens: either the save dialog or the warning menu.
        Assert.Equal(saved, Show("SaveLevelGUI.enabled") == "True");
        Assert.Equal(!saved, Show("WarningMessageMenu.enabled") == "True");
    }
}
