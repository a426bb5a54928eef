/*
 * Plays the Game2 apple scene through the same scripted harness. Each test opens a default level
 * from the StartMenu's Game2 dropdown, or a custom Level08 written before the player is made. It
 * then drives icons, typed programs, keys, hints and settings. It checks the robot's world
 * position, the count of Fruit-tagged apples, the dice sprite, the labels and the score file.
 * Unlike Game1, zobrat takes one apple from the robot's own cell, and the dice shows how many
 * apples lie on that cell.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Game2 (apples): a cell is x = 10 + 2·X, z = 50 − 2·Z on the board.</summary>
public class Game2Tests : Play
{
    // Level01 and Level04: the robot on cell 1,0 facing down a road 1,0-1,2, six apples on 1,2.
    static void Level(int index)
    {
        NewPlayer();
        // Index i opens level i + 1: 0 is Level01, 3 is Level04 and 7 is the custom Level08.
        Run("set Game2_Dropdown " + index + "\nclick PlayScenePressed_2");
    }

    // A level of one's own, written before the menu lists the levels: Level08 comes after the defaults.
    static void Custom(params string[] lines)
    {
        System.IO.Directory.CreateDirectory("LevelsGame2");
        File.WriteAllLines("LevelsGame2/Level08.txt", lines);
        Level(7);
    }

    static void Program(string text) { Run("type InputFieldText " + text + "\nclick InputDo"); }

    /// <summary>
    /// Counts apples by their Fruit tag across the whole scene.
    /// </summary>
    static int Fruit { get { return GameObject.FindGameObjectsWithTag("Fruit").Length; } }

    static string Robot { get { return Show("Persons[0].transform.position"); } }

    static string[] Skore() { return File.ReadAllLines("Players/Ema/Skore.txt"); }

    [Fact]
    public void LevelLoadsGridRoadsApplesLightsRobotAndLabels()
    {
        // SetApple reads count#X#Z, so 3#2#1 puts three apples on 2,1. The spaces in SetRoad = 1#1
        // are tolerated, as Road 1 1 below shows.
        Custom("SizeGrid=4", "PersonX=0", "PersonZ=1", "Side=1", "Attempts=5", "Time=90",
            "SetRoad=0#1", "SetRoad = 1#1", "SetRoad=2#1", "SetApple=3#2#1", "SetSpotlight=2#1");
        Assert.Equal("Game2", Scene);
        Assert.Equal("Plane", GameObject.Find("Plane 3 3").tag);
        Assert.Null(GameObject.Find("Plane 1 1"));
        Assert.Equal("Road", GameObject.Find("Road 1 1").tag);
        Assert.Equal(3, Fruit);
        // Cell 2,1 gives x 14 and z 48, and the light sits at height 5.
        Assert.Equal("(14.0, 5.0, 48.0)", GameObject.Find("SpotLight 2 1").transform.position.ToString());
        Assert.Equal("(10.0, 0.2, 48.0)", Robot);
        Assert.Equal("90", Show("Persons[0].transform.eulerAngles.y"));
        Assert.Equal("False", Show("Persons[1].activeSelf"));
        Assert.Equal("Počet príkazov: 5", Show("textAttempts"));
        Assert.Equal("Zostávajúci čas: 90", Show("textTime"));
        Assert.Equal("True", Show("imageTime.activeSelf"));
        // The start cell 0,1 has no apples, so the dice shows 0.
        Assert.Equal("DiceTexture0", Show("DiceImage.sprite"));
    }

    [Fact]
    public void IconsAndTypedProgramsRunCountAttemptsAndLoseAtZero()
    {
        Level(3);
        Run("click Walk\nwait 0.5");
        // One step from 1,0 to 1,1 takes z from 50 to 48.
        Assert.Equal("(12.0, 0.1, 48.0)", Robot);
        Run("click Right\nwait 0.1");
        Assert.Equal("270", Show("Persons[0].transform.eulerAngles.y"));
        Run("click Left\nwait 0.1");
        // Each icon click costs one command, so Walk, Right and Left leave 1 of Level04's 4.
        Assert.Equal("Počet príkazov: 1", Show("textAttempts"));
        Program("dopredu x");
        Assert.EndsWith("--> Zly format", Show("Report"));
        Run("type InputFieldText\nclick InputDo");
        // Unlike Game1, an empty program is also logged as Zly format.
        Assert.EndsWith("--> Zly format", Show("Report"));
        // The turns run one after another. Right after sending, the robot still faces 180. After
        // 0.02 s the right turn has put it at 270, and 0.02 s later the left turn brings it back.
        // The whole program costs one command.
        Program("vpravobok vlavobok");
        Assert.Equal("180", Show("Persons[0].transform.eulerAngles.y"));
        Run("wait 0.02");
        Assert.Equal("270", Show("Persons[0].transform.eulerAngles.y"));
        Run("wait 0.02");
        Assert.Equal("180", Show("Persons[0].transform.eulerAngles.y"));
        Assert.Equal("Počet príkazov: 0", Show("textAttempts"));
        Run("wait 0.1\nclick GetButtonPress\nwait 0.1");
        Assert.Equal("True", Show("LooseMenu.enabled"));
        Assert.EndsWith("--> PREHRAL si!", Show("Report"));
        // Icon clicks are recorded like typed programs, each followed by ||. Rejected programs and
        // the losing click are not recorded, and a loss scores 0.
        Assert.Matches(@"^Scena2#3#[\d.]+#dopredu 1\|\|vpravobok\|\|vlavobok\|\|vpravobok vlavobok\|\|#0$", Skore().Last());
    }

    [Fact]
    public void GetTakesOneAppleFromItsOwnCellAndTheDiceCounts()
    {
        Level(0);
        Run("click Walk\nwait 0.5\nclick GetButtonPress\nwait 0.1");
        // Cell 1,1 has no apples, so the take changes nothing and the dice stays at 0.
        Assert.Equal(6, Fruit);
        Assert.Equal("DiceTexture0", Show("DiceImage.sprite"));
        Run("click Walk\nwait 0.5");
        // On 1,2 the dice shows its six apples.
        Assert.Equal("DiceTexture6", Show("DiceImage.sprite"));
        Run("click GetButtonPress\nwait 0.1");
        Assert.Equal(5, Fruit);
        Assert.Equal("DiceTexture5", Show("DiceImage.sprite"));
        Run("click Right\nwait 0.1");
        Assert.Equal("DiceTexture5", Show("DiceImage.sprite"));
        Assert.NotNull(GameObject.Find("SpotLight 1 2"));
    }

    [Fact]
    public void TakingEveryAppleWinsAndWritesTheScore()
    {
        Level(0);
        Program("dopredu 2");
        Run("wait 1");
        Program("opakuj 6 [ zobrat ]");
        Run("wait 0.3");
        Assert.Equal(0, Fruit);
        // Taking the last apple on 1,2 also removes its spotlight.
        Assert.Null(GameObject.Find("SpotLight 1 2"));
        Assert.Equal("True", Show("WinMenu.enabled"));
        Assert.EndsWith("--> Vyhral si!", Show("Report"));
        // The record holds the scene, the dropdown index, a number, the programs each ended by ||,
        // and the score.
        Assert.Matches(@"^Scena2#0#[\d.]+#dopredu 2\|\|opakuj 6 \[ zobrat \]\|\|#500$", Skore().Last());
        Assert.Equal("0\n+       500\n------------\n500", Show("SkoreText"));
        // The winner figure stands on 1,2 (x 12, z 46), where the apples were.
        Assert.Equal("(12.0, 0.2, 46.0)", Show("Persons_Winner[0].transform.position"));
        Assert.InRange(int.Parse(Show("Animators[0].lastTrigger")), 1, 34);
        Assert.Equal("True", Show("FireWorks.activeSelf"));
    }

    [Fact]
    public void TabCompletesAndArrowsWalkTheHistory()
    {
        Level(0);
        Run("type InputFieldText dop\nkey Tab");
        Assert.Equal("dopredu ", Show("InputFieldText"));
        Run("type InputFieldText opa\nkey Tab");
        // opakuj completes to a template with blanks for the count and the body.
        Assert.Equal("opakuj  [  ]", Show("InputFieldText"));
        Program("vlavobok");
        Program("vpravobok");
        Run("key UpArrow");
        Assert.Equal("vpravobok", Show("InputFieldText"));
        Run("key UpArrow\nkey UpArrow");
        // History holds vlavobok and vpravobok, and the third Up stays on the oldest entry.
        Assert.Equal("vlavobok", Show("InputFieldText"));
        Run("key DownArrow");
        Assert.Equal("vpravobok", Show("InputFieldText"));
    }

    [Fact]
    public void RepeatBuilderMakesIconsRemovesThemAndRunsTheLoop()
    {
        Level(0);
        Run("click CycleMenuPresses\nclick Walk\nclick GetButtonPress\nclick Walk");
        Assert.Equal("True", Show("CycleMeu.enabled"));
        Assert.Equal("image", Show("ButtonClone1#1#0#3.transform.parent.name"));
        Assert.Equal("270", Show("ButtonClone2#2#0#0.transform.eulerAngles.z"));
        Run("click ButtonClone1#1#0#3\nclick GetButtonPress");
        Assert.Equal("null", Show("ButtonClone2#2#0#0"));
        Assert.Equal("ButtonClone1#1#0#0", Show("ButtonClone1#1#0#0"));
        Run("set RepeatSlider 2\nclick SetLabelRepeatCount");
        Assert.Equal("Počet Opakovaní:2", Show("LabelRepeatText"));
        Run("click ApplyRepeat\nwait 2");
        // The body is the builder's icons in order: two forward steps, then the take added last.
        Assert.EndsWith("--> opakuj 2 [ dopredu 1 dopredu 1 zobrat ]", Show("Report"));
        Assert.Equal("False", Show("CycleMeu.enabled"));
        Assert.Equal("(12.0, 0.1, 46.0)", Robot);
        // Both passes end on 1,2. The first walks there and takes an apple; the second finds no
        // road ahead and takes another, so 6 − 2 = 4 apples remain.
        Assert.Equal(4, Fruit);
    }

    [Fact]
    public void HelpShowsThePathWithTheRobotParkedThenPutsItBack()
    {
        Level(0);
        Run("click Help\nwait 0.1");
        // Help parks the robot off the board at x 50.
        Assert.Equal("(50.0, 0.1, 50.0)", Robot);
        Assert.Equal("True", Show("StopHelpButton.gameObject.activeSelf"));
        Assert.Equal("False", Show("WalkButton.gameObject.activeSelf"));
        // The arrow starts on the robot's cell 1,0 and moves one cell every 3 s.
        Assert.Equal("(12.0, 4.7, 50.0)", Show("ArrowTexture.transform.position"));
        Run("wait 3");
        Assert.Equal("(12.0, 4.7, 48.0)", Show("ArrowTexture.transform.position"));
        Run("wait 3");
        // The path ends with the apple marker on 1,2.
        Assert.Equal("(12.0, 4.7, 46.0)", Show("AppleTexture.transform.position"));
        Run("wait 3.1");
        Assert.Equal("(12.0, 0.1, 50.0)", Robot);
        Assert.Equal("False", Show("StopHelpButton.gameObject.activeSelf"));
        Assert.Equal("True", Show("BigHelpButton.gameObject.activeSelf"));
        // When the hint ends, the robot is back on 1,0 and the normal buttons and the dice return.
        Assert.Equal("True", Show("DiceImage.gameObject.activeSelf"));
    }

    [Fact]
    public void BigHelpExperimentWalksAndPicksForRealThenRestores()
    {
        Level(0);
        Run("click BigHelp_Experiment\nwait 6");
        Assert.Equal("True", Show("HelpImage.gameObject.activeSelf"));
        Assert.Equal("(12.0, 0.1, 48.0)", Robot);
        Assert.Equal("ButtonClone0#0#0#0", Show("ButtonClone0#0#0#0"));
        Run("wait 9");
        Assert.Equal("(12.0, 0.1, 46.0)", Robot);
        // The dice at 3 shows that the experiment has really taken apples from 1,2.
        Assert.Equal("DiceTexture3", Show("DiceImage.sprite"));
        Run("wait 21");
        Assert.Equal("False", Show("WinMenu.enabled"));
        Assert.Null(GameObject.Find("Apple XX"));
        Assert.Equal("(12.0, 0.1, 50.0)", Robot);
        // When the experiment ends no win is counted, and the robot, the spotlight and the Help
        // button are back.
        Assert.NotNull(GameObject.Find("SpotLight 1 2"));
        Assert.Equal("True", Show("HelpButton.gameObject.activeSelf"));
    }

    [Theory]
    [InlineData("Help")]
    [InlineData("BigHelp")]
    [InlineData("BigHelp_Experiment")]
    public void HintsLeaveApplesRobotAndFacingAsTheyWere(string hint)
    {
        Level(0);
        Run("click " + hint + "\nwait 40");
        Assert.Equal(6, Fruit);
        Assert.Equal("(12.0, 0.1, 50.0)", Robot);
        // The robot faces 180 again, and the walk afterwards still finds six apples on 1,2.
        Assert.Equal("180", Show("Persons[0].transform.eulerAngles.y"));
        Program("dopredu 2");
        Run("wait 1");
        Assert.Equal("DiceTexture6", Show("DiceImage.sprite"));
    }

    [Fact]
    public void BigHelpShowsTheAppleUnderTheRobotThenGoesOn()
    {
        // Level03: the robot on cell 2,0 with an apple, a ring road, apples on the four corners.
        Level(2);
        Run("click BigHelp");
        // BigHelp first marks the apple under the robot, on 2,0 (x 14, z 50).
        Assert.Equal("(14.0, 4.7, 50.0)", Show("AppleTexture.transform.position"));
        Run("wait 9.1");
        Assert.Equal("(14.0, 4.7, 50.0)", Show("ArrowTexture.transform.position"));
        Run("wait 6");
        Assert.Equal("(10.0, 4.7, 50.0)", Show("AppleTexture.transform.position"));
        Run("click StopHelpMenuPressed\nwait 10");
        Assert.Equal("(14.0, 0.1, 50.0)", Robot);
        Assert.Equal("DiceTexture1", Show("DiceImage.sprite"));
        Run("click GetButtonPress\nwait 0.1");
        // After stopping, the robot is back on its apple cell, and a take still works.
        Assert.Equal(3, Fruit);
    }

    [Theory]
    [InlineData("BigHelp")]
    [InlineData("BigHelp_Experiment")]
    public void AStoppedHintDoesNotStopTheNextOne(string hint)
    {
        Level(0);
        Run("click " + hint + "\nwait 1\nclick StopHelpMenuPressed\nwait 10");
        Assert.Equal("False", Show("StopHelpButton.gameObject.activeSelf"));
        Assert.Equal("(12.0, 0.1, 50.0)", Robot);
        Run("click " + hint + "\nwait 1");
        Assert.Equal("True", Show("StopHelpButton.gameObject.activeSelf"));
    }

    [Fact]
    public void SettingsVolumesAndSpeedAreAppliedAndSaved()
    {
        Level(0);
        Run("click SettingsMenuPressed\nset Camera3DToggle false\nset MusicVolumeSlider 0.5\nclick SetMusicVolume");
        Run("set EffectsVolumeSlider 0.25\nclick SetEffectsVolume");
        Assert.Equal("True", Show("SettingsMenu.enabled"));
        Assert.Equal("50%", Show("MusicVolemuTextPercent"));
        // The slider value 0.5 is shown as 50% and applied as the music volume.
        Assert.Equal("0.5", Show("Music.volume"));
        Assert.Equal("0.25", Show("SoundEffect.AudioSource.volume"));
        Run("click SaveSettingsPress");
        string[] lines = File.ReadAllLines("Players/Ema/Settings.txt");
        Assert.Contains("Camera3D=False", lines);
        // 0.5 is exact in a float, so no long expansion appears here as it does for 0.4.
        Assert.Contains("MusicVolume=0.5", lines);
        Assert.Contains("EffectsVolume=0.25", lines);
        Assert.Contains("LevelIndex=0", lines);
        Assert.Equal("False", Show("SettingsMenu.enabled"));
        // With Camera3D off, saving switches to the 2D camera.
        Assert.Equal("True", Show("handCamera2D.enabled"));
        Run("set GameSpeedSlider 3\nclick SetGameSpeed");
        // SetGameSpeed writes GameSpeed.txt on its own, after the settings were already saved.
        Assert.Equal("GameSpeed=3", Read("Players/Ema/GameSpeed.txt").Trim());
        Assert.Equal("Rýchlosť hry 3x", Show("GameSpeedText"));
    }

    [Fact]
    public void NextRepeatAndExitMoveBetweenLevelsAndMenu()
    {
        Level(0);
        Run("click NextLevel");
        Assert.Equal("Game2", Scene);
        Assert.Contains("LevelIndex=1", File.ReadAllLines("Players/Ema/Settings.txt"));
        // Level02 allows 9 commands and has no time limit, shown as ∞.
        Assert.Equal("Počet príkazov: 9", Show("textAttempts"));
        Assert.Equal("∞", Show("textTime"));
        Assert.Equal(4, Fruit);
        Run("click Walk\nwait 0.5\nclick RepeatLevel");
        // RepeatLevel gives back the command spent by the Walk.
        Assert.Equal("Počet príkazov: 9", Show("textAttempts"));
        Run("click ExitMenuPressed");
        Assert.Equal("True", Show("ExitMenu.enabled"));
        Run("click ExitGame");
        Assert.Equal("StartMenu", Scene);
        Run("set Game2_Dropdown 6\nclick PlayScenePressed_2\nclick NextLevel");
        // From index 6, the last default level, NextLevel goes back to StartMenu.
        Assert.Equal("StartMenu", Scene);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void AWalkEndsOnTheTargetCellAtEverySpeed(int speed)
    {
        Level(0);
        Run("set GameSpeedSlider " + speed + "\nclick SetGameSpeed");
        Program("dopredu 2");
        Run("wait 0.06");
        float z = float.Parse(Show("Persons[0].transform.position.z"), System.Globalization.CultureInfo.InvariantCulture);
        // At speed 4 the two-cell walk is done within 0.06 s. Slower speeds are still between the
        // cells, at z 46.5 to 49.9.
        if (speed == 4) Assert.Equal(46f, z);
        else Assert.InRange(z, 46.5f, 49.9f);
        Run("wait 1");
        Assert.Equal("(12.0, 0.1, 46.0)", Robot);
        Assert.Equal("DiceTexture6", Show("DiceImage.sprite"));
    }

    [Theory]
    [InlineData("vlavobok dopredu 1", "(12.0, 0.2, 50.0)", 90)]
    [InlineData("dopredu 3", "(12.0, 0.2, 50.0)", 180)]
    [InlineData("opakuj 3 [ dopredu 1 ]", "(12.0, 0.1, 46.0)", 180)]
    [InlineData("vlavo 135", "(12.0, 0.2, 50.0)", 0)]
    [InlineData("vlavo 45", "(12.0, 0.2, 50.0)", 180)]
    [InlineData("vpravo 270 vlavobok", "(12.0, 0.2, 50.0)", 0)]
    [InlineData("opakuj 2 [ opakuj 2 [ vpravobok ] dopredu 1 ]", "(12.0, 0.1, 48.0)", 180)]
    public void ProgramsWalkOnlyOnRoadAndTurnByRoundedQuarters(string program, string position, int facing)
    {
        Level(0);
        Program(program);
        Run("wait 3");
        // A forward is all or nothing. dopredu 3 would leave the road after 1,2, so the robot
        // stays on 1,0, while opakuj 3 [ dopredu 1 ] stops on 1,2.
        Assert.Equal(position, Robot);
        // Turns round to whole quarters. vlavo 135 turns twice (180 to 0), vlavo 45 does not turn
        // at all, and vpravo 270 from 180 gives 90 before vlavobok brings 0. In the nested loop,
        // the first pass faces 0 and cannot walk; the second faces 180 again and reaches 1,1.
        Assert.Equal(facing.ToString(), Show("Persons[0].transform.eulerAngles.y"));
        // Each accepted program costs one of Level01's 8 commands.
        Assert.Equal("Počet príkazov: 7", Show("textAttempts"));
    }

    [Theory]
    [InlineData("dopredu")]
    [InlineData("vlavo x")]
    [InlineData("opakuj [ zobrat ]")]
    [InlineData("opakuj 2 zobrat")]
    [InlineData("opakuj 2 [ zobrat")]
    [InlineData("skoc 1")]
    public void MalformedProgramsCostNothing(string program)
    {
        Level(0);
        Program(program);
        Run("wait 0.1");
        Assert.EndsWith("--> Zly format", Show("Report"));
        // Rejected programs leave all 8 commands and the robot in place.
        Assert.Equal("Počet príkazov: 8", Show("textAttempts"));
        Assert.Equal("(12.0, 0.2, 50.0)", Robot);
    }

    [Fact]
    public void AttemptsLabelTurnsGreenOrangeRed()
    {
        Level(3);
        Run("click Right");
        // Level04 starts with 4 commands. Three left after one click is green, one left after
        // three clicks is orange, and none after four is red.
        Assert.Equal("RGBA(0.227, 0.373, 0.043, 1.000)", Show("textAttempts.color"));
        Assert.Equal("RGBA(1.000, 1.000, 1.000, 1.000)", Show("textTime.color"));
        Run("wait 0.1\nclick Left\nwait 0.1\nclick Right");
        Assert.Equal("RGBA(1.000, 0.600, 0.000, 1.000)", Show("textAttempts.color"));
        Run("wait 0.1\nclick Left");
        Assert.Equal("RGBA(1.000, 0.000, 0.000, 1.000)", Show("textAttempts.color"));
    }

    [Theory]
    [InlineData("Attempts=4", "", "500", "+       500")]
    [InlineData("Attempts=3", "", "300", "+       300")]
    [InlineData("Attempts=2", "", "100", "+       100")]
    [InlineData("Time=90", "", "500", "+       500")]
    [InlineData("Attempts=4", "Scena2#7#9#x#300", "500", "+       200")]
    [InlineData("Attempts=3", "Scena2#7#9#x#500", "500", "+       0")]
    public void ScoreFollowsWhatIsLeftAndKeepsTheBest(string limit, string before, string score, string gain)
    {
        // The win takes two programs. Attempts=4 leaves 2 and scores 500, Attempts=3 leaves 1 for
        // 300, and Attempts=2 leaves none for 100.
        Custom("SizeGrid=3", "PersonX=1", "PersonZ=0", "Side=2", limit, "SetRoad=1#0", "SetRoad=1#1", "SetApple=1#1#1");
        // The earlier record matches this custom level's index 7, so it is replaced. The shown
        // gain is the new score minus the old 300, or 0 when a 300 does not beat the old 500.
        if (before.Length > 0) File.WriteAllLines("Players/Ema/Skore.txt", new[] { before });
        Program("dopredu 1");
        Run("wait 1");
        Program("zobrat");
        Run("wait 0.1");
        Assert.Equal("True", Show("WinMenu.enabled"));
        string[] lines = Skore();
        Assert.Single(lines);
        Assert.EndsWith("#" + score, lines[0]);
        Assert.Contains(gain, Show("SkoreText"));
    }

    [Fact]
    public void HelpArrowsStartOnTheRobotsCellAtAFork()
    {
        // The robot on 1,1 between a dead end 1,0 and the road 1,2-3,2 to an apple on 3,1.
        Custom("SizeGrid=4", "PersonX=1", "PersonZ=1", "Side=2", "Attempts=-1", "SetRoad=1#1", "SetRoad=1#0", "SetRoad=1#2",
            "SetRoad=2#2", "SetRoad=3#2", "SetRoad=3#1", "SetApple=1#3#1", "SetSpotlight=3#1");
        Run("click Help");
        // The arrow starts on the robot's cell 1,1 (x 12, z 48). Three seconds later it is on 1,2,
        // heading toward the apple rather than the dead end 1,0.
        Assert.Equal("(12.0, 4.7, 48.0)", Show("ArrowTexture.transform.position"));
        Run("wait 3");
        Assert.Equal("(12.0, 4.7, 46.0)", Show("ArrowTexture.transform.position"));
    }

    [Theory]
    [InlineData(12, true)]   // code ends below the twelve counter cells 88-99
    [InlineData(13, false)]  // code would reach the counter cells
    [InlineData(15, false)]  // code would run past cell 99
    public void ProgramsMustFitInTheHundredMemoryCells(int depth, bool fits)
    {
        Level(0);
        string program = string.Concat(Enumerable.Repeat("opakuj 1 [ ", depth)) + "vlavobok" + string.Concat(Enumerable.Repeat(" ]", depth));
        Program(program);
        Run("wait 1");
        Assert.EndsWith(fits ? program : "--> Zly format", Show("Report"));
        // One of Level01's 8 commands is spent only when the nested program fits.
        Assert.Equal(fits ? "Počet príkazov: 7" : "Počet príkazov: 8", Show("textAttempts"));
        Program("vpravobok");
        Run("wait 0.1");
        // Level01 starts on side 2. An accepted vlavobok followed by vpravobok returns to 2, while
        // a rejected one leaves vpravobok's 3.
        Assert.Equal(fits ? "2" : "3", Show("side"));
    }

    [Fact]
    public void ARepeatWordWithCapitalsFromTheLanguageFileWorks()
    {
        System.IO.Directory.CreateDirectory("Languages");
        File.WriteAllLines("Languages/English.txt", new[] { "GO=forward", "Left=left", "LeftSide=leftside", "Right=right", "RightSide=rightside", "Repeat=Repeat#[#]", "Get=take" });
        Level(0);
        Run("click SettingsMenuPressed\nset ProgrammingLangDropdown 0\nclick SaveSettingsPress");
        Program("repeat 2 [ forward 1 ]");
        Run("wait 2");
        // The lower-case repeat typed here still runs the loop, two steps to 1,2, though the
        // language file spells it Repeat.
        Assert.Equal("(12.0, 0.1, 46.0)", Robot);
    }
}
