/*
 * Drives the older menu scene and its game scene through Host's typed command scripts, then checks
 * scene names, shown values and the files left in the working directory. Menu can write the first
 * level before Scene_Start starts, and that scene's startup creates the Levels, LevelsUnder and
 * Languages files and Settings.txt. The tests then go through settings, password dialogs, the
 * language editor, typed programs, icon buttons, the repeat builder, level paging, input history
 * and tab completion. Each test gets the fresh working directory that Play sets up, so files
 * written by one test are not seen by the next.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The older menu (Scene_Start, menuScript) and its game (Scene_Game, guiScripts).</summary>
public class OlderGameTests : Play
{
    // A wrong password; the real one is never typed.
    const string WrongPassword = "heslo";

    /// <summary>The menu starts; the given lines replace the first level of Levels.</summary>
    static void Menu(params string[] level)
    {
        // With no lines the level files are left to what Scene_Start makes itself; with lines,
        // Levels/Default.txt is written first and the scene keeps it, as the N=5 level giving 25
        // tiles shows.
        if (level.Length > 0)
        {
            // WriteAllLines does not create folders, and the fresh working directory has no Levels
            // yet.
            System.IO.Directory.CreateDirectory("Levels");
            File.WriteAllLines("Levels/Default.txt", level);
        }
        Host.Start("Scene_Start");
    }

    /// <summary>
    /// Unity's FindGameObjectsWithTag returns only active objects, so an apple that is picked drops
    /// out of this count whether it is destroyed or only hidden.
    /// </summary>
    static int Apples { get { return GameObject.FindGameObjectsWithTag("Apple").Length; } }

    [Fact]
    public void MenuMakesDefaultsKeepsSettingsAndStartsTheGame()
    {
        // Starting the menu alone is enough to produce every default file checked below.
        Menu();
        Assert.True(File.Exists("Levels/Level01.txt"));
        Assert.Contains("SetApple=1#1#1", File.ReadAllLines("LevelsUnder/Default.txt"));
        Assert.Contains("GO=dopredu", File.ReadAllLines("Languages/Slovak.txt"));
        Assert.Contains("Helper=True", File.ReadAllLines("Settings.txt"));
        Assert.Equal("True", Show("under_Togglee.isOn"));
        Assert.Equal("[Slovak]", Show("dropdownLanguages.options"));
        // While the settings canvas is open the start button is disabled, so a game cannot start
        // from behind the dialog.
        Run("click SettingsPress");
        Assert.Equal("True", Show("settingsMenu.enabled"));
        Assert.Equal("False", Show("startButton.enabled"));
        // Saving writes the key with a space, "Camera 3D", and enables the start button again.
        Run("set Camera_3D_Toggle false\nclick SavePress");
        Assert.Contains("Camera 3D=False", File.ReadAllLines("Settings.txt"));
        Assert.Equal("True", Show("startButton.enabled"));
        Run("click SettingsPress\nclick NoSettingsPress\nclick QuitPress");
        Assert.Equal("False", Show("settingsMenu.enabled"));
        Assert.Equal("True", Show("quitMenu.enabled"));
        Run("click NoPress");
        Assert.Equal("False", Show("quitMenu.enabled"));
        // A fresh start reads Settings.txt back, so the toggle shows the saved false.
        Host.Start("Scene_Start");
        Assert.Equal("False", Show("Camera_3D_Toggle.isOn"));
        // A Commands.txt left over from an earlier game is removed once the game scene loads.
        File.WriteAllText("Commands.txt", "zobrat");
        Run("click StartGame");
        Assert.Equal("Scene_Game", Scene);
        Assert.False(File.Exists("Commands.txt"));
        Run("click ExitGame");
        Assert.Equal("Scene_Start", Scene);
        // ExitGame in the game returned to the menu; on the menu's quit dialog the same button
        // asks the engine to quit.
        Run("click QuitPress\nclick ExitGame");
        Assert.True(Engine.QuitRequested);
    }

    /// <summary>
    /// The under toggle picks the level folder: on means Levels and off means LevelsUnder. Either
    /// way Default comes first in that folder, so index 0 is saved.
    /// </summary>
    [Theory]
    [InlineData("true", "./Levels/Default.txt")]
    [InlineData("false", "./LevelsUnder/Default.txt")]
    public void StartGamePicksTheFirstLevelOfTheUnderFolder(string under, string level)
    {
        Menu();
        Run("set under_Togglee " + under + "\nclick StartGame");
        Assert.Contains("Level=" + level, File.ReadAllLines("Settings.txt"));
        Assert.Contains("LevelIndex=0", File.ReadAllLines("Settings.txt"));
        Assert.Equal("Default", Show("LevelName"));
    }

    [Fact]
    public void WrongPasswordsAreRefused()
    {
        Menu();
        // Both password dialogs are fed the same wrong text; neither opens what is behind it.
        Run("click CreateLevelPress\ntype PasswordInput " + WrongPassword + "\nclick Confirm");
        Assert.Equal("True", Show("BadPass.enabled"));
        Assert.Equal("Scene_Start", Scene);
        Run("click CreatePLPress\ntype PasswordInput2 " + WrongPassword + "\nclick Confirm2");
        Assert.Equal("True", Show("BadPass2.enabled"));
        Assert.Equal("False", Show("createPLMenu.enabled"));
        // NoPress closes the language password dialog without opening the editor.
        Run("click NoPress");
        Assert.Equal("False", Show("createPLPasswordMenu.enabled"));
    }

    [Fact]
    public void CreateLevelOpensTheLevelEditor()
    {
        Menu();
        // The CreateLevel button, unlike CreateLevelPress, loads the editor scene directly with no
        // password step.
        Run("click CreateLevel");
        Assert.Equal("Scene_CreateLevel", Scene);
    }

    // Behind the password: the editor canvas open, as Confirm2 would leave it.
    [Fact]
    public void LanguageEditorLoadsAndSavesLanguages()
    {
        Menu();
        ((Canvas)Host.Resolve("createPLMenu")).enabled = true;
        // The load dialog lists one entry per file in Languages; PLNoPress closes it without
        // loading, and PLLoadPress closes it and fills the editor fields.
        Run("click PLPress");
        Assert.Equal("True", Show("loadPLMenu.enabled"));
        Assert.Equal("[Slovak]", Show("dropdownLoadPL.options"));
        Run("click PLNoPress");
        Assert.Equal("False", Show("loadPLMenu.enabled"));
        Run("click PLPress\nclick PLLoadPress");
        Assert.Equal("False", Show("loadPLMenu.enabled"));
        Assert.Equal("Slovak", Show("IFName"));
        Assert.Equal("vlavobok", Show("IFLeftSide"));
        Assert.Equal("[", Show("IFRepeatBegin"));
        // An empty GetApple field stops the save: no file is written and the editor stays open.
        Run("type IFName Robo\ntype IFGetApple \nclick SavePL");
        Assert.False(File.Exists("Languages/Robo.txt"));
        Assert.Equal("True", Show("createPLMenu.enabled"));
        Run("type IFGetApple ber\nclick SavePL");
        // Lines are saved in a fixed order, and Repeat joins the word and its two brackets with
        // '#'.
        Assert.Equal(new[] { "Name=Robo", "GO=dopredu", "Left=vlavo", "LeftSide=vlavobok", "Right=vpravo",
            "RightSide=vpravobok", "GetApple=ber", "Repeat=opakuj#[#]" }, File.ReadAllLines("Languages/Robo.txt"));
        Assert.Equal("False", Show("createPLMenu.enabled"));
    }

    [Fact]
    public void TypedProgramPicksEveryAppleAndWins()
    {
        // N=5 gives a 5 by 5 grid of 25 tiles. PersonX=1 and PersonY=1 place the character at
        // world (2, 1, 2), so one grid cell is two world units. With Side=1 a step moves along x.
        Menu("N=5", "PersonX=1", "PersonY=1", "Side=1", "Attempts=3", "SetApple=2#3#1");
        Run("click StartGame");
        Assert.Equal("25", Show("guiScripts.transform.childCount"));
        Assert.Equal("(2.0, 1.0, 2.0)", Show("Character.transform.position"));
        Assert.Equal(2, Apples);
        Assert.Equal("3", Show("textAttempts"));
        Assert.Equal("DiceTexture0", Show("DicePanel.sprite"));
        // One step moves x from 2 to 4, and each run lowers the attempts from 3 to 2. The dice
        // sprite goes from 0 to 2 here and then to 1 after one pick, following the apples still
        // left at that spot.
        Run("type InputFieldText dopredu 1\nclick InputDo\nwait 1");
        Assert.Equal("(4.0, 0.0, 2.0)", Show("Character.transform.position"));
        Assert.Equal("DiceTexture2", Show("DicePanel.sprite"));
        Assert.Equal("2", Show("textAttempts"));
        Run("type InputFieldText zobrat\nclick InputDo\nwait 0.2");
        Assert.Equal(1, Apples);
        Assert.Equal("DiceTexture1", Show("DicePanel.sprite"));
        Assert.Equal("False", Show("finishMenu.enabled"));
        // The field keeps its text after a run, so clicking again runs zobrat a second time and
        // picks the last apple.
        Run("click InputDo\nwait 0.2");
        Assert.Equal(0, Apples);
        Assert.EndsWith("\n Vyhral si!", Show("Report"));
        Assert.Equal("True", Show("finishMenu.enabled"));
        Assert.Equal("False", Show("Character.activeSelf"));
        // Retry puts both apples back and closes the finish menu, but Report keeps every earlier
        // line.
        Run("click Retry");
        Assert.Equal(2, Apples);
        Assert.Equal("False", Show("finishMenu.enabled"));
        Assert.Equal("\n dopredu 1\n zobrat\n zobrat", Show("Report"));
    }

    [Fact]
    public void BadProgramsAttemptsMapEdgeAndStop()
    {
        // With N=4 and start cell 1, two steps forward go past the map edge. Attempts=2 allows two
        // counted runs.
        Menu("N=4", "PersonX=1", "PersonY=1", "Attempts=2");
        Run("click StartGame\ntype InputFieldText dopredu x\nclick InputDo");
        // A count that is not a number is a format error and uses no attempt.
        Assert.Equal("\n Zly format", Show("Report"));
        Assert.Equal("2", Show("textAttempts"));
        // Too long for the 100 slots, and code reaching the nested repeats' counter slot 98.
        Run("type InputFieldText " + string.Concat(Enumerable.Repeat("vlavobok ", 50)) + "\nclick InputDo");
        Run("type InputFieldText opakuj 2 [ opakuj 2 [ vlavobok ] ] " + string.Concat(Enumerable.Repeat("vlavobok ", 41)) + "zobrat\nclick InputDo");
        // Each rejected program adds one "Zly format" line, and the attempts stay at 2.
        Assert.Equal("\n Zly format\n Zly format\n Zly format", Show("Report"));
        Assert.Equal("2", Show("textAttempts"));
        // The move off the map is reported and the character stays where it was, but this run uses
        // the first attempt.
        Run("type InputFieldText dopredu 2\nclick InputDo\nwait 1");
        Assert.EndsWith("\n dopredu 2\n Tomik nemoze ist mimo mapy", Show("Report"));
        Assert.Equal("(2.0, 1.0, 2.0)", Show("Character.transform.position"));
        // With no Side line a step moves along z. Stop ends the run after the step, so vpravobok
        // never turns and side stays 0. This run uses the last attempt.
        Run("type InputFieldText dopredu 1 vpravobok\nclick InputDo\nwait 0.1\nclick Stop\nwait 1");
        Assert.Equal("(2.0, 0.0, 4.0)", Show("Character.transform.position"));
        Assert.Equal("0", Show("side"));
        Assert.Equal("0", Show("textAttempts"));
        string report = Show("Report");
        // With no attempts left a program is neither reported nor run, so the turn does not
        // happen.
        Run("type InputFieldText vpravobok\nclick InputDo\nwait 0.1");
        Assert.Equal(report, Show("Report"));
        Assert.Equal("0", Show("side"));
    }

    [Fact]
    public void IconButtonsWalkTurnAndPick()
    {
        Menu();
        // This toggle swaps the text field for icon buttons.
        Run("set ProgrammingType_Toggle true\nclick StartGame");
        Assert.Equal("False", Show("InputFieldText.gameObject.activeSelf"));
        Assert.Equal("True", Show("WalkButton.gameObject.activeSelf"));
        Assert.Equal("DiceTexture1", Show("DicePanel.sprite"));
        Run("click Right");
        Assert.Equal("DiceTexture0", Show("DicePanel.sprite"));
        // After one Right turn a Walk moves along x, from 2 to 4.
        Run("click Walk\nwait 1");
        Assert.Equal("(4.0, 0.0, 2.0)", Show("Character.transform.position"));
        // Two Lefts turn back, so the Walk returns to the start; Right then restores the first
        // heading and the dice shows 1 again.
        Run("click Left\nclick Left\nclick Walk\nwait 1\nclick Right");
        Assert.Equal("DiceTexture1", Show("DicePanel.sprite"));
        Run("click GetApple\nwait 0.1");
        Assert.Equal("True", Show("finishMenu.enabled"));
    }

    [Fact]
    public void RepeatBuilderQueuesIconsAndRunsThemAsALoop()
    {
        Menu();
        // While cycleMenu is open, icon clicks are queued as buttons under image instead of moving
        // the character, so the position is unchanged and image has four children.
        Run("set ProgrammingType_Toggle true\nclick StartGame\nclick CyclePress");
        Assert.Equal("True", Show("cycleMenu.enabled"));
        Run("click Walk\nclick Left\nclick Right\nclick GetApple");
        Assert.Equal("(2.0, 1.0, 2.0)", Show("Character.transform.position"));
        Assert.Equal("4", Show("image.transform.childCount"));
        // Clicking a queued button removes it. The remaining buttons are renamed so their first
        // two numbers count from 0 again, while the last number (1, 2, 3) keeps their click order.
        Run("click ButtonClone0#0#0#0\nwait 0.1");
        Assert.Equal("[ButtonClone0#0#0#1, ButtonClone1#1#0#2, ButtonClone2#2#0#3]", Show("Buttons"));
        // Removing the queued Right leaves Left and GetApple, and the slider sets the loop count
        // shown on the label.
        Run("click ButtonClone1#1#0#2\nwait 0.1\nset RepeatSlider 2\nclick SetLabelRepeatCount");
        Assert.Equal("Počet Opakovaní:2", Show("LabelRepeatText"));
        // Applying runs two left turns from side 0, which ends on side 2, then empties the queue
        // and closes the menu.
        Run("click ApplyRepeat\nwait 0.5");
        Assert.Equal("\n opakuj 2 [ vlavo 90 zobrat ]", Show("Report"));
        Assert.Equal("False", Show("cycleMenu.enabled"));
        Assert.Equal("0", Show("image.transform.childCount"));
        Assert.Equal("2", Show("side"));
        // NoPress drops the queued Walk without running it.
        Run("click CyclePress\nclick Walk\nclick NoPress\nwait 0.1");
        Assert.Equal("False", Show("cycleMenu.enabled"));
        Assert.Equal("[]", Show("Buttons"));
    }

    [Fact]
    public void NextAndPreviousLevelWalkTheFolderInOrder()
    {
        Menu();
        // Level02 sorts after Default and Level01, and its N=6 gives 36 tiles.
        File.WriteAllLines("Levels/Level02.txt", new[] { "N=6" });
        Run("click StartGame");
        Assert.Equal("Default", Show("LevelName"));
        // NextLevelPress and NextLevel both step forward. Past Level02 the index wraps to Default,
        // and Previous from Default wraps to Level02.
        Run("click NextLevelPress");
        Assert.Equal("Level01", Show("LevelName"));
        Run("click NextLevel");
        Assert.Equal("Level02", Show("LevelName"));
        Assert.Equal("36", Show("guiScripts.transform.childCount"));
        Run("click NextLevelPress");
        Assert.Equal("Default", Show("LevelName"));
        Run("click PreviousLevelPress");
        Assert.Equal("Level02", Show("LevelName"));
        Run("click PreviousLevel");
        Assert.Equal("Level01", Show("LevelName"));
    }

    [Fact]
    public void GameSettingsSaveAndReloadWhenModeOrFolderChange()
    {
        Menu();
        Run("click StartGame\ntype InputFieldText vpravobok\nclick InputDo\nwait 0.1\nclick SettingsPress");
        Assert.Equal("True", Show("settingsMenu.enabled"));
        int loads = Engine.SceneLoads;
        // A camera change is saved without reloading the scene, and the program typed earlier is
        // kept in Commands.txt.
        Run("set Camera_3D_Toggle false\nclick SavePress");
        Assert.Equal(loads, Engine.SceneLoads);
        Assert.Equal("False", Show("settingsMenu.enabled"));
        Assert.Contains("Camera 3D=False", File.ReadAllLines("Settings.txt"));
        Assert.Equal("vpravobok", Read("Commands.txt").Trim());
        // Changing the under folder reloads the scene once, points Level at LevelsUnder's Default,
        // and resets the index to 0. Report still holds the earlier program after the reload.
        Run("click SettingsPress\nset under_Togglee false\nclick SavePress");
        Assert.Equal(loads + 1, Engine.SceneLoads);
        Assert.Contains("Level=./LevelsUnder/Default.txt", File.ReadAllLines("Settings.txt"));
        Assert.Contains("LevelIndex=0", File.ReadAllLines("Settings.txt"));
        Assert.Equal("Zbieranie jabĺčok NAD", Show("textUnderApple"));
        Assert.Equal("\n vpravobok", Show("Report"));
        // A programming type change also reloads the scene, and the icon buttons show afterwards.
        Run("click SettingsPress\nset ProgrammingType_Toggle true\nclick SavePress");
        Assert.Equal(loads + 2, Engine.SceneLoads);
        Assert.Equal("True", Show("WalkButton.gameObject.activeSelf"));
        Run("click SettingsPress\nclick NoSettingsPress");
        Assert.Equal("False", Show("settingsMenu.enabled"));
    }

    [Fact]
    public void HistoryArrowsAndTabCompletion()
    {
        Menu();
        Run("click StartGame\ntype InputFieldText vlavobok\nclick InputDo\ntype InputFieldText vpravobok\nclick InputDo");
        // Up replaces the unfinished text with the newest program.
        Run("type InputFieldText x\nkey UpArrow");
        Assert.Equal("vpravobok", Show("InputFieldText"));
        // The second Up stays on the oldest entry, and later the second Down stays on the newest.
        Run("key UpArrow\nkey UpArrow");
        Assert.Equal("vlavobok", Show("InputFieldText"));
        Run("key DownArrow\nkey DownArrow");
        Assert.Equal("vpravobok", Show("InputFieldText"));
        // Tab completes the word and adds a space, so the caret sits at 7, after the six letters
        // and the space.
        Run("type InputFieldText zob\nkey Tab");
        Assert.Equal("zobrat ", Show("InputFieldText"));
        Assert.Equal("7", Show("InputFieldText.caretPosition"));
        // The repeat word expands to a template, and the caret stops at 7, right after "opakuj ",
        // where the count goes.
        Run("type InputFieldText opa\nkey Tab");
        Assert.Equal("opakuj  [  ]", Show("InputFieldText"));
        Assert.Equal("7", Show("InputFieldText.caretPosition"));
    }

    [Theory]
    [InlineData("true", "1#1#2", true)]
    [InlineData("true", "1#1#1", false)]
    [InlineData("false", "1#1#1", true)]
    [InlineData("false", "1#1#2", false)]
    public void ApplesArePickedAheadWhenUnderIsOnElseUnderfoot(string under, string apple, bool wins)
    {
        Menu();
        // The same apple line goes into both folders, so only the toggle differs between cases.
        File.WriteAllLines("LevelsUnder/Default.txt", new[] { "SetApple=" + apple });
        File.WriteAllLines("Levels/Default.txt", new[] { "SetApple=" + apple });
        Run("set under_Togglee " + under + "\nclick StartGame");
        // Dice sprite 1 shows only in the cases where the apple can be picked.
        Assert.Equal(wins ? "DiceTexture1" : "DiceTexture0", Show("DicePanel.sprite"));
        Run("type InputFieldText zobrat\nclick InputDo\nwait 0.2");
        Assert.Equal(wins, Show("finishMenu.enabled") == "True");
    }

    [Theory]
    [InlineData("opakuj 3 [ vpravo 90 ]", "3")]
    [InlineData("opakuj 2 [ opakuj 3 [ vlavo 90 ] vpravobok ]", "0")]
    [InlineData("vpravo 180 vlavo 270", "3")]
    public void RepeatsAndTurnsEndFacingTheRightSide(string program, string side)
    {
        // Side counts quarter turns to the right, modulo 4. Three vpravo 90 give 3. Each outer
        // pass of the nested loop adds 3 lefts and 1 right, net -2, and two passes give -4, which
        // is 0. vpravo 180 vlavo 270 gives +2 - 3 = -1, which is 3.
        Menu();
        Run("click StartGame\ntype InputFieldText " + program + "\nclick InputDo\nwait 0.5");
        Assert.Equal(side, Show("side"));
    }

    [Fact]
    public void SavedLanguageChangesTheCommandWords()
    {
        Menu();
        // The repeat word is written with a capital letter; typed input is lowercased.
        File.WriteAllLines("Languages/Robo.txt", new[] { "Name=Robo", "GO=vpred", "Left=vlavo", "LeftSide=vlavobok",
            "Right=vpravo", "RightSide=vpravobok", "GetApple=ber", "Repeat=Krat#(#)" });
        // The dropdown lists both language files, with Slovak selected as the saved choice.
        Run("click SettingsPress");
        Assert.Equal("[Robo, Slovak]", Show("dropdownLanguages.options"));
        Assert.Equal("1", Show("dropdownLanguages.value"));
        Run("set dropdownLanguages 0\nclick SavePress\nclick StartGame");
        Assert.Equal("Robo", Show("textNamePL"));
        // Once the new language is saved, the Slovak GO word is refused.
        Run("type InputFieldText dopredu 1\nclick InputDo");
        Assert.Equal("\n Zly format", Show("Report"));
        Run("type InputFieldText vpred 1\nclick InputDo\nwait 1");
        Assert.Equal("(2.0, 0.0, 4.0)", Show("Character.transform.position"));
        // Two left turns from side 0 end on side 2, and ber picks one apple.
        Run("type InputFieldText krat 2 ( vlavobok ) ber\nclick InputDo\nwait 1");
        Assert.Equal("2", Show("side"));
        Assert.Equal(1, Apples);
    }
}
