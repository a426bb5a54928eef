/*
 * Drives the Game1 treasure scene end to end through a scripted player. Each test makes a new
 * player and opens a level, either from the StartMenu dropdown or from lines written over Level01.
 * It then feeds clicks, typed programs, keys and waits through Run, and checks the scene through
 * the strings Show returns and through the player's files. Programs are typed into InputFieldText
 * and sent with InputDo. Cell turns the robot's world position back into grid coordinates, and
 * LastScore reads the last line of the score file.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Game1Tests : Play
{
    // A 3x3 level: the robot at cell (1,0) facing down the grid (Side=2), a treasure in front of it.
    static readonly string[] Small = { "SizeGrid=3", "PersonX=1", "PersonZ=0", "Side=2", "SetTreasure=1#1#2", "SetSpotlight=1#0", "SetRoad=1#0" };

    // A new player opens Game1 from StartMenu on the default level at that index.
    static void Play(int level)
    {
        NewPlayer();
        // Run takes newline-separated steps. Dropdown index i opens level i + 1, so Play(8) starts
        // Level09 and NextLevel then loads Level10.
        Run("set Game1_Dropdown " + level + "\nclick PlayScenePressed_1");
    }

    // A new player opens Game1 on a level file written in place of Level01.
    static void Play(params string[] lines)
    {
        NewPlayer();
        // No dropdown step is given, so this relies on index 0 opening Level01, and the file must
        // be in place before the click loads it.
        File.WriteAllLines("LevelsGame1/Level01.txt", lines);
        Run("click PlayScenePressed_1");
    }

    static void Program(string text) { Run("type InputFieldText " + text + "\nclick InputDo"); }

    // The robot's cell on a grid of the given size (cells are 2 units, centred at x 20, z 40).
    static string Cell(int size = 5)
    {
        Vector3 p = (Vector3)Host.Resolve("Person.transform.position");
        // Integer division places the grid. For size 5, size / 2 * 2 is 4, so x 16 is column 0 and
        // z 44 is row 0, and x 20, z 40 gives 2,2. Size 3 uses x 18 and z 42. A robot between
        // cells yields a fraction, so matching a cell also shows that it has stopped.
        return (p.x - (20 - size / 2 * 2)) / 2 + "," + (40 + size / 2 * 2 - p.z) / 2;
    }

    static string LastScore() { return File.ReadAllLines("Players/Ema/Skore.txt").Last(); }

    [Fact]
    public void LevelFileBuildsGridRobotAndCounters()
    {
        Play("SizeGrid=4", "PersonX=1", "PersonZ=2", "Side=1", "SetTreasure=2#2#1", "SetSpotlight=1#2", "Attempts=3", "Time=40", "SetRoad=1#2", "SetRoad=0#2");
        Run("wait 1.1");
        // A 4x4 grid has 16 cells, each built as a Plane or a Road, so the two roads take the
        // place of two planes.
        Assert.Equal(16, Engine.Objects.Count(g => g.name.StartsWith("Plane ") || g.name.StartsWith("Road ")));
        Assert.Equal("Road", Show("Road 0 2.tag"));
        // Object names repeat the level file's numbers with spaces: SetTreasure=2#2#1 gives
        // Treasure 2 2 1.
        Assert.Equal("Treasure", Show("Treasure 2 2 1.tag"));
        Assert.Equal("SpotLight", Show("SpotLight 1 2.tag"));
        Assert.Equal("1,2", Cell(4));
        Assert.Equal("(1.0, 0.0, 0.0)", Show("Person.transform.forward"));
        Assert.Equal("Počet príkazov: 3", Show("textAttempts"));
        Assert.Equal("Zostávajúci čas: 39", Show("textTime"));
        Assert.Equal("True", Show("imageTime.activeSelf"));
    }

    [Fact]
    public void IconButtonsRunCommandsOnRoadsOnly()
    {
        Play(3);
        Assert.Equal("∞", Show("textAttempts"));
        Run("click Walk\nwait 1");
        // The robot is still on 2,0, so this first Walk does not move it, yet it is logged as
        // dopredu 1 below.
        Assert.Equal("2,0", Cell());
        Run("click Left\nwait 0.1\nclick Walk\nwait 1\nclick Right\nwait 0.1");
        Assert.Equal("2,1", Cell());
        Assert.Equal("3", Show("side"));
        Assert.Equal("\n --> dopredu 1\n --> vlavobok\n --> dopredu 1\n --> vpravobok", Show("Report"));
    }

    [Fact]
    public void TypedProgramsMoveCellByCell()
    {
        Play(3);
        Program("vlavo 90 opakuj 2 [ dopredu 1 ]");
        Run("wait 0.2");
        Vector3 p = (Vector3)Host.Resolve("Person.transform.position");
        // This catches the robot mid-walk. On a size-5 grid row 0 is z 44 and row 1 is z 42, so a
        // z strictly between them shows the robot glides between cells.
        Assert.InRange(p.z, 42.01f, 43.99f);
        Run("wait 2");
        Assert.Equal("2,2", Cell());
        Program("dopredu");
        // A forward without a count is rejected, and only Zly format is logged.
        Assert.EndsWith("--> Zly format", Show("Report"));
        string report = Show("Report");
        Run("type InputFieldText \nclick InputDo");
        // An empty program adds nothing to Report.
        Assert.Equal(report, Show("Report"));
    }

    [Fact]
    public void TabCompletesAndArrowsRecallCommands()
    {
        Play(3);
        Run("type InputFieldText vlavob\nkey Tab");
        Assert.Equal("vlavobok ", Show("InputFieldText"));
        Run("click InputDo\nwait 0.1\ntype InputFieldText dopredu 1 op\nkey Tab");
        // Tab completes only the last word, and opakuj becomes a template with blanks for the
        // count and the body.
        Assert.Equal("dopredu 1 opakuj  [  ]", Show("InputFieldText"));
        Program("dopredu 1");
        Run("wait 1\nkey UpArrow\nkey UpArrow");
        // History keeps sent lines as typed, trailing space included, so two Ups step back past
        // dopredu 1 to vlavobok.
        Assert.Equal("vlavobok ", Show("InputFieldText"));
        Run("key DownArrow");
        Assert.Equal("dopredu 1", Show("InputFieldText"));
    }

    [Fact]
    public void RepeatBuilderCollectsIconsAndRunsThem()
    {
        Play(3);
        Run("click Left\nwait 0.1\nclick CycleMenuPresses\nclick Walk\nclick Right\nclick Walk");
        Assert.Equal(3, ((Image)Host.Resolve("image")).transform.childCount);
        Run("click ButtonClone1#1#0#2");
        Assert.Equal("ButtonClone1#1#0#0", ((Image)Host.Resolve("image")).transform.GetChild(1).name);
        Run("set RepeatSlider 2\nclick SetLabelRepeatCount\nclick ApplyRepeat\nwait 3");
        Assert.Equal("Počet Opakovaní:2", Show("LabelRepeatText"));
        // The body holds just the two forward steps: the turn clicked into the builder is gone
        // after the click on ButtonClone1#1#0#2.
        Assert.EndsWith("--> opakuj 2 [ dopredu 1 dopredu 1 ]", Show("Report"));
        Assert.Equal("2,3", Cell());
        Assert.Equal("False", Show("CycleMeu.enabled"));
    }

    [Fact]
    public void TakingTheLastTreasureWinsAndScores()
    {
        Play(5);
        Program("dopredu 1 zobrat");
        Run("wait 1");
        Assert.Equal("null", Show("Treasure 2 2 1"));
        Assert.Equal("False", Show("WinMenu.enabled"));
        Program("dopredu 2 zobrat");
        Run("wait 1");
        Assert.Equal("True", Show("WinMenu.enabled"));
        Assert.Equal("True", Show("FireWorks.activeSelf"));
        Assert.Equal("False", Show("Person.activeSelf"));
        Assert.Equal("(20.0, 4.7, 38.0)", Show("Person_Winner_1.transform.position"));
        Assert.Equal("Person_Winner_1", Show("cameraMulti.Target.gameObject"));
        string[] card = LastScore().Split('#');
        // The fields split on #: scene, dropdown index, an unchecked field, the programs each
        // followed by ||, and the score.
        Assert.Equal(new[] { "Scena1", "5", "dopredu 1 zobrat||dopredu 2 zobrat||", "500" }, new[] { card[0], card[1], card[3], card[4] });
        // SkoreText shows the previous total, the gain and the new total, here 0 + 500 = 500 for a
        // new player.
        Assert.Equal("0\n+       500\n------------\n500", Show("SkoreText"));
    }

    [Fact]
    public void HintsShowTheRoadAndPutTheRobotBack()
    {
        Play(4);
        Run("click Help");
        // Help starts the arrow on the robot's cell 2,0 (x 20, z 44) and parks the robot off the
        // board at x 50, z 50.
        Assert.Equal("(20.0, 4.7, 44.0)", Show("ArrowTexture.transform.position"));
        Assert.Equal("(50.0, 4.6, 50.0)", Show("Person.transform.position"));
        Run("wait 6.1");
        // The arrow advances about one cell per 3 s, so 6.1 s later it is two cells on, at 2,2.
        Assert.Equal("(20.0, 4.7, 40.0)", Show("ArrowTexture.transform.position"));
        Run("wait 3");
        Assert.Equal("(20.0, 4.7, 40.0)", Show("TreasureTexture.transform.position"));
        Run("wait 4");
        Assert.Equal("2,0", Cell());
        Run("click BigHelp\nwait 26");
        // BigHelp's treasure marker at z 36 is row (44 − 36) / 2 = 4, which is cell 2,4.
        Assert.Equal("(20.0, 4.7, 36.0)", Show("TreasureTexture.transform.position"));
        Run("wait 10");
        Assert.Equal("2,0", Cell());
        Assert.Equal("False", Show("StopHelpButton.gameObject.activeSelf"));
        Run("click BigHelp_Experiment\nwait 10");
        // The experiment really moves the robot, to 2,2 facing side 3.
        Assert.Equal("2,2", Cell());
        Assert.Equal("3", Show("side"));
        Run("click StopHelpMenuPressed\nwait 5");
        Assert.Equal("2,0", Cell());
        Assert.Equal("2", Show("side"));
        // Stopping puts back the robot's cell, its side and the treasure.
        Assert.Equal("True", Show("Treasure 1 2 2.activeSelf"));
    }

    [Fact]
    public void InGameSettingsAreAppliedAndSaved()
    {
        System.IO.Directory.CreateDirectory("Languages");
        File.WriteAllLines("Languages/English.txt", new[] { "GO=forward", "Left=left", "LeftSide=leftside", "Right=right", "RightSide=rightside", "Repeat=Repeat#[#]", "Get=take" });
        Play(3);
        Run("click SettingsMenuPressed\nset MusicVolumeSlider 0.4\nclick SetMusicVolume\nset EffectsVolumeSlider 0.5\nclick SetEffectsVolume");
        Assert.Equal("True", Show("SettingsMenu.enabled"));
        Assert.Equal("40%", Show("MusicVolemuTextPercent"));
        Assert.Equal("0.5", Show("SoundEffect.AudioSource.volume"));
        Run("set GameSpeedSlider 4\nclick SetGameSpeed\nset ProgrammingLangDropdown 0\nclick SaveSettingsPress");
        Assert.Equal("Rýchlosť hry 4x", Show("GameSpeedText"));
        Assert.Equal("GameSpeed=4", Read("Players/Ema/GameSpeed.txt").Trim());
        Assert.Contains("ProgrammingLanguage=English", File.ReadAllLines("Players/Ema/Settings.txt"));
        // The float 0.4 is written at double precision, as 0.4000000059604645.
        Assert.Contains("MusicVolume=0.4000000059604645", File.ReadAllLines("Players/Ema/Settings.txt"));
        Assert.True(File.Exists("Players/Ema/Commands.txt"));
        Assert.Equal("False", Show("SettingsMenu.enabled"));
        Program("leftside forward 1");
        Run("wait 0.06");
        Assert.Equal("2,1", Cell());
        Program("repeat 2 [ rightside ]");
        Run("wait 0.2");
        // Commands are now read in English. From the start side 3, leftside gives 2, and the two
        // rightside turns give 3 and then 0, wrapping past 3.
        Assert.Equal("0", Show("side"));
    }

    [Fact]
    public void LevelsAreChainedRepeatedAndLeft()
    {
        Play(8);
        Run("click NextLevel");
        // Index 8 opened Level09, so NextLevel loads Level10 and saves its index 9 at once.
        Assert.Equal("./LevelsGame1/Level10.txt", Show("LevelFullPath"));
        Assert.Contains("LevelIndex=9", File.ReadAllLines("Players/Ema/Settings.txt"));
        Run("click Walk\nclick RepeatLevel");
        Assert.Equal("Game1", Scene);
        Assert.Equal("", Show("Report"));
        Run("click NextLevel");
        Assert.Equal("StartMenu", Scene);
        Run("click PlayScenePressed_1\nclick ExitMenuPressed");
        Assert.Equal("True", Show("ExitMenu.enabled"));
        AudioSource music = (AudioSource)Host.Resolve("Music");
        Run("click ExitGame");
        Assert.Equal("StartMenu", Scene);
        Assert.False(music.isPlaying);
        // The reference taken before leaving now compares equal to null, as a destroyed Unity
        // object does.
        Assert.True(music == null);
    }

    [Theory]
    [InlineData("dopredu 1", true)]
    [InlineData("vpravo 90 vlavo 180 vlavobok vpravobok zobrat", true)]
    [InlineData("opakuj 2 [ dopredu 1 opakuj 3 [ vlavo 90 ] ]", true)]
    [InlineData("DOPREDU 1", true)]
    [InlineData("dopredu", false)]
    [InlineData("vlavobok 1", false)]
    [InlineData("skoc 1", false)]
    [InlineData("opakuj [ dopredu 1 ]", false)]
    [InlineData("opakuj 2 dopredu 1", false)]
    [InlineData("opakuj 2 [ dopredu 1", false)]
    public void ParserAcceptsOnlyTheGrammar(string program, bool accepted)
    {
        Play(3);
        Program(program);
        // An accepted program is echoed in lower case, so DOPREDU 1 shows as dopredu 1. A rejected
        // one adds only Zly format.
        Assert.Equal(accepted ? "\n --> " + program.ToLower() : "\n --> Zly format", Show("Report"));
    }

    [Fact]
    public void AttemptsAreSpentByAcceptedProgramsThenTheNextLoses()
    {
        Play(Small.Concat(new[] { "Attempts=1" }).ToArray());
        Program("skoc");
        Assert.Equal("Počet príkazov: 1", Show("textAttempts"));
        Program("vlavobok");
        Run("wait 0.1");
        Assert.Equal("Počet príkazov: 0", Show("textAttempts"));
        Program("vpravobok");
        Run("wait 0.1");
        Assert.Equal("True", Show("LooseMenu.enabled"));
        Assert.EndsWith("--> PREHRAL si!", Show("Report"));
        Assert.Equal("Scena1#0", LastScore().Substring(0, 8));
        // Only programs that ran are recorded, so the losing vpravobok is missing, and a loss
        // scores 0.
        Assert.EndsWith("#vlavobok||#0", LastScore());
    }

    [Theory]
    [InlineData(0, "2,0")]  // a road cell: walks
    [InlineData(1, "2,1")]  // a road tile outside the grid
    [InlineData(2, "2,1")]  // a plain cell
    [InlineData(3, "2,1")]  // a treasure on a road
    public void RobotWalksOnlyOntoFreeRoadInsideTheGrid(int side, string cell)
    {
        // Side 0 faces Z − 1, side 1 faces X + 1, side 2 faces Z + 1 and side 3 faces X − 1. So
        // from 2,1 the four cases look at 2,0, 3,1, 2,2 and 1,1.
        Play("SizeGrid=3", "PersonX=2", "PersonZ=1", "Side=" + side, "SetTreasure=1#1#1", "SetSpotlight=2#1", "SetRoad=2#0", "SetRoad=3#1", "SetRoad=1#1");
        Program("dopredu 1");
        Run("wait 1");
        Assert.Equal(cell, Cell(3));
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void RobotStopsOnTheCellAtEverySpeed(int speed)
    {
        Play(3);
        Run("set GameSpeedSlider " + speed + "\nclick SetGameSpeed");
        Program("vlavobok dopredu 2");
        Run("wait 2");
        Assert.Equal("(20.0, 4.6, 40.0)", Show("Person.transform.position"));
        Program("dopredu 1");
        Run("wait 0.1");
        Assert.Equal(speed == 4, Cell() == "2,3");
    }

    [Theory]
    [InlineData(3, -1, 0, "500")]   // two commands to spare
    [InlineData(2, -1, 0, "300")]   // one to spare
    [InlineData(1, -1, 0, "100")]   // none to spare
    [InlineData(-1, 30, 0, "500")]  // over two thirds of the time left
    [InlineData(-1, 30, 12, "300")] // over a third
    [InlineData(-1, 30, 22, "100")]
    [InlineData(-1, -1, 0, "100")]  // neither limit
    public void ScoreFollowsCommandsOrTimeToSpare(int attempts, int time, int wait, string score)
    {
        Play(Small.Concat(new[] { "Attempts=" + attempts, "Time=" + time }).ToArray());
        Run("wait " + wait);
        // zobrat takes the treasure on the cell ahead, so the win costs one command. Attempts 3, 2
        // and 1 leave 2, 1 and 0 commands, scoring 500, 300 and 100. With Time=30, having 30, 18
        // and 8 s left scores the same three steps.
        Program("zobrat");
        Run("wait 0.1");
        Assert.Equal("True", Show("WinMenu.enabled"));
        Assert.EndsWith("#" + score, LastScore());
    }

    [Theory]
    [InlineData("300", "Attempts=3", "500", "500\n+       200\n------------\n700")]
    [InlineData("500", "Attempts=1", "500", "700\n+       0\n------------\n700")]
    public void OnlyTheBestScorePerLevelIsKept(string old, string attempts, string kept, string shown)
    {
        NewPlayer();
        File.WriteAllLines("Players/Ema/Skore.txt", new[] { "Scena2#0#9#x||#100", "Scena1#0#9#x||#" + old, "Scena1#1#9#x||#100" });
        File.WriteAllLines("LevelsGame1/Level01.txt", Small.Concat(new[] { attempts }));
        Run("click PlayScenePressed_1");
        Program("zobrat");
        Run("wait 0.1");
        string[] lines = File.ReadAllLines("Players/Ema/Skore.txt");
        // The level 0 Scena1 line is rewritten where it stood.
        Assert.Equal(3, lines.Length);
        Assert.Equal("Scena2#0#9#x||#100", lines[0]);
        Assert.EndsWith("#" + kept, lines[1]);
        Assert.Equal("Scena1#1#9#x||#100", lines[2]);
        // The first figure sums all records before the win: 100 + 300 + 100 = 500, then a gain of
        // 500 − 300 = 200 gives 700. With Attempts=1 the win scores 100, below the kept 500, so
        // the gain is 0.
        Assert.Equal(shown, Show("SkoreText"));
    }

    [Theory]
    [InlineData("BigHelp")]
    [InlineData("BigHelp_Experiment")]
    public void AHintRunsAgainAfterItWasStopped(string hint)
    {
        Play(4);
        Run("click " + hint + "\nwait 1\nclick StopHelpMenuPressed\nwait 6");
        Assert.Equal("False", Show("StopHelpButton.gameObject.activeSelf"));
        Run("click " + hint + "\nwait 1");
        Assert.Equal("True", Show("StopHelpButton.gameObject.activeSelf"));
    }

    [Fact]
    public void HintPathsStartOnTheRobotsCellAtAFork()
    {
        // The robot on 2,1 between a dead end 1,1 and the road 3,1-3,3-2,3 to a treasure on 2,2.
        Play("SizeGrid=5", "PersonX=2", "PersonZ=1", "Side=1", "SetTreasure=2#2#0", "SetSpotlight=2#3",
            "SetRoad=2#1", "SetRoad=1#1", "SetRoad=3#1", "SetRoad=3#2", "SetRoad=3#3", "SetRoad=2#3");
        Run("click Help");
        // The arrow starts on the robot's cell 2,1 (x 20, z 42). Three seconds later it is on 3,1
        // along the road, not on the dead end 1,1.
        Assert.Equal("(20.0, 4.7, 42.0)", Show("ArrowTexture.transform.position"));
        Run("wait 3");
        Assert.Equal("(22.0, 4.7, 42.0)", Show("ArrowTexture.transform.position"));
    }

    [Fact]
    public void TheFewestCommandsHintSpendsNoCommands()
    {
        Play("SizeGrid=4", "PersonX=1", "PersonZ=0", "Side=2", "SetTreasure=1#3#2", "SetSpotlight=1#2", "Attempts=1",
            "SetRoad=1#0", "SetRoad=1#1", "SetRoad=1#2");
        Run("click BigHelp_Experiment\nwait 8");
        Assert.Equal("1,2", Cell(4));
        Run("wait 20");
        Assert.Equal("1,0", Cell(4));
        // The hint walked the robot to 1,2 and back to 1,0 without spending the one command,
        // writing to Report or scoring.
        Assert.Equal("Počet príkazov: 1", Show("textAttempts"));
        Assert.Equal("", Show("Report"));
        Assert.Empty(File.ReadAllLines("Players/Ema/Skore.txt"));
    }

    [Theory]
    [InlineData(12, true)]   // code ends below the twelve counter cells 88-99
    [InlineData(13, false)]  // code would reach the counter cells
    [InlineData(15, false)]  // code would run past cell 99
    public void ProgramsMustFitInTheHundredMemoryCells(int depth, bool fits)
    {
        Play(Small.Concat(new[] { "Attempts=5" }).ToArray());
        string program = string.Concat(Enumerable.Repeat("opakuj 1 [ ", depth)) + "vlavobok" + string.Concat(Enumerable.Repeat(" ]", depth));
        Program(program);
        Run("wait 1");
        Assert.EndsWith(fits ? program : "--> Zly format", Show("Report"));
        Assert.Equal(fits ? "Počet príkazov: 4" : "Počet príkazov: 5", Show("textAttempts"));
        Program("vpravobok");
        Run("wait 0.1");
        // vpravobok adds one to side. From Small's 2 it gives 3, but after an accepted vlavobok it
        // gives 2 again.
        Assert.Equal(fits ? "2" : "3", Show("side"));
    }
}
