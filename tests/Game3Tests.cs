/*
 * Drives the Game3 scene through scripted steps and checks the robot's position, the cubes, the
 * on-screen report and the saved player files. Each test first calls Enter, which can write a
 * level file and select it before the scene starts. It then sends newline-separated clicks, typed
 * programs, key presses and waits through Run, and reads state back with Show, Cubes or Cell.
 * Positions follow the grid noted at Robot: PersonX 1 and PersonZ 2 give x -4 + 2 = -2 and z 64 -
 * 4 = 60. As the walking tests show, Side 0 faces +z, 1 faces +x, 2 faces -z and 3 faces -x.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class Game3Tests : Play
{
    // The grid starts at x -4, z 64 and a cell is 2 wide; PersonID 0 is the chosen robot.
    const string Robot = "Persons[0].transform.position";

    /// <summary>
    /// Given a level text, writes it over LevelsGame3/Level2.txt before the scene is entered and
    /// sets Game3_Dropdown to 1 ahead of the play click; the tests rely on that index loading the
    /// written file. With null the dropdown is left alone and the default level starts.
    /// </summary>
    static void Enter(string level = null)
    {
        if (level != null)
        {
            System.IO.Directory.CreateDirectory("LevelsGame3");
            File.WriteAllText("LevelsGame3/Level2.txt", level);
        }
        NewPlayer();
        Run((level != null ? "set Game3_Dropdown 1\n" : "") + "click PlayScenePressed_3");
    }

    /// <summary>
    /// The names hold x, z and a level that goes 1, 3, 5 as cubes stack on one cell. Sorting them
    /// lets tests compare whole arrays in a fixed order.
    /// </summary>
    static string[] Cubes()
    {
        return GameObject.FindGameObjectsWithTag("Cube").Select(c => c.name).OrderBy(n => n).ToArray();
    }

    /// <summary>
    /// The wait of 10 lets the whole run finish before the next assertion reads state.
    /// </summary>
    static void Program(string text)
    {
        Run("type InputFieldText " + text + "\nclick InputDo\nwait 10");
    }

    [Fact]
    public void DefaultLevelLoads()
    {
        Enter();
        Assert.Equal("Game3", Scene);
        // 625 planes make a 25 by 25 grid, and the robot at (0, 56) stands on cell x 2, z 4,
        // facing +x.
        Assert.Equal(625, GameObject.FindGameObjectsWithTag("Plane").Length);
        Assert.Equal("(0.0, 0.2, 56.0)", Show(Robot));
        Assert.Equal("(1.0, 0.0, 0.0)", Show("Persons[0].transform.forward"));
        Assert.Equal("False", Show("Persons[1].activeSelf"));
        Assert.Equal("Persons0", Show("handCamera2D.Target.name"));
        Assert.Equal("False", Show("handCamera2D_Object.activeSelf"));
        Assert.Equal("∞", Show("textAttempts"));
    }

    [Fact]
    public void WrittenLevelLoads()
    {
        // Side 2 makes the robot face -z, and Attempts=4 replaces the ∞ shown for the default
        // level.
        Enter("SizeGrid=3\nPersonX=1\nPersonZ=2\nSide=2\nAttempts=4");
        Assert.Equal(9, GameObject.FindGameObjectsWithTag("Plane").Length);
        Assert.NotNull(GameObject.Find("Plane 2 2"));
        Assert.Equal("(-2.0, 0.2, 60.0)", Show(Robot));
        Assert.Equal("(0.0, 0.0, -1.0)", Show("Persons[0].transform.forward"));
        Assert.Equal("4", Show("textAttempts"));
    }

    [Fact]
    public void IconCommandsWalkTurnDropAndPick()
    {
        Enter();
        // From (0, 56) facing +x: Walk reaches x 2, Left turns to +z, and Walk reaches z 58.
        Run("click Walk\nwait 2\nclick Left\nwait 2\nclick Walk\nwait 2");
        Assert.Equal("(2.0, 0.1, 58.0)", Show(Robot));
        // The cube lands on the robot's own cell and lifts the robot onto it, to y 2.2.
        Run("click DropDownButtonPress\nwait 2");
        Assert.Equal(new[] { "Cube 2 58 1" }, Cubes());
        Assert.Equal("(2.0, 2.2, 58.0)", Show(Robot));
        Run("click GetButtonPress\nwait 2");
        Assert.Empty(Cubes());
        // Two Right turns from +z face -z, so Walk returns to z 56.
        Run("click Right\nwait 2\nclick Right\nwait 2\nclick Walk\nwait 2");
        Assert.Equal("(2.0, 0.1, 56.0)", Show(Robot));
        // Each icon press is logged in the report under its typed-command word.
        Assert.EndsWith("--> polozit\n --> zobrat\n --> vpravobok\n --> vpravobok\n --> dopredu 1", Show("Report"));
    }

    [Fact]
    public void TypedProgramRunsWithGameOneRules()
    {
        // Starts at (-4, 56) facing +z with two attempts.
        Enter("SizeGrid=5\nPersonX=0\nPersonZ=4\nSide=0\nAttempts=2");
        // The loop drops cubes at z 58 and 60. Vpravo 450 is a full turn plus 90, so the robot
        // faces +x and walks two cells to x 0. This run uses one attempt.
        Program("Opakuj 2 [ dopredu 1 polozit ] vpravo 450 dopredu 2");
        Assert.Equal("(0.0, 0.1, 60.0)", Show(Robot));
        Assert.Equal(new[] { "Cube -4 58 1", "Cube -4 60 1" }, Cubes());
        Assert.Equal("1", Show("textAttempts"));
        // A non-numeric step count is reported as Zly format and uses no attempt.
        Program("dopredu x");
        Assert.EndsWith("--> Zly format", Show("Report"));
        Assert.Equal("1", Show("textAttempts"));
        // Too long for the 100 cells, and code reaching the nested repeats' counter cell 98.
        Program(string.Concat(Enumerable.Repeat("vlavobok ", 50)));
        Program("opakuj 2 [ opakuj 2 [ vlavobok ] ] " + string.Concat(Enumerable.Repeat("vlavobok ", 41)) + "polozit");
        Assert.EndsWith("--> Zly format\n --> Zly format\n --> Zly format", Show("Report"));
        Assert.Equal("1", Show("textAttempts"));
        // This valid run takes the last attempt.
        Program("vlavo 180");
        Assert.Equal("0", Show("textAttempts"));
        // With no attempts left the program does not run: the robot stays put and the lose menu is
        // enabled.
        Program("dopredu 1");
        Assert.EndsWith("--> PREHRAL si!", Show("Report"));
        Assert.Equal("True", Show("LooseMenu.enabled"));
        Assert.Equal("(0.0, 0.1, 60.0)", Show(Robot));
    }

    [Theory]
    [InlineData("1", "vlavobok", 1.5)]
    [InlineData("1", "polozit", 1.5)]
    [InlineData("1", "zobrat", 1.5)]
    [InlineData("3", "vpravobok", 0.5)]
    public void TurnsDropsAndPicksWaitBySpeed(string speed, string command, double pause)
    {
        Enter();
        Run("set GameSpeedSlider " + speed + "\nclick SetGameSpeed");
        // At speed 1 a turn, drop or pick is followed by a 1.5 pause, and at speed 3 by 0.5, which
        // is 1.5 divided by speed. Waiting 0.04 short of the pause, the robot must still be on its
        // start cell; 0.12 later, 0.08 past the pause, it must have moved.
        Run("type InputFieldText " + command + " dopredu 1\nclick InputDo\nwait " + (pause - 0.04));
        Assert.Equal("0 56", Cell());
        Run("wait 0.12");
        Assert.NotEqual("0 56", Cell());
    }

    static string Cell()
    {
        Vector3 p = GameObject.Find("Persons0").transform.position;
        // Only x and z are returned, so the changes of height between standing and walking do not
        // affect the comparison.
        return p.x + " " + p.z;
    }

    [Fact]
    public void CubeStylesUnlockByTotalScore()
    {
        NewPlayer();
        // 17 default levels of games 1 and 2 make 8500 points; six styles unlock every 1700.
        File.WriteAllLines("Players/Ema/Skore.txt", new[] { "Scena1#0#12#4#3000", "Scena2#1#20#6#400" });
        // The two records' last fields add to 3400, two steps of 1700, so styles 0 to 2 are open.
        // Two SetNextCube clicks reach style 2.
        Run("click PlayScenePressed_3\nclick SetNextCube\nclick SetNextCube");
        Assert.Equal("CubeSprites2", Show("CubeImage.sprite"));
        Assert.Equal("False", Show("LockCubeImage.activeSelf"));
        Assert.Equal("2", Show("CubeIndexReal"));
        // Style 3 shows as locked, and CubeIndexReal keeps the last open style, 2.
        Run("click SetNextCube");
        Assert.Equal("CubeSprites3", Show("CubeImage.sprite"));
        Assert.Equal("True", Show("LockCubeImage.activeSelf"));
        Assert.Equal("2", Show("CubeIndexReal"));
        // Four steps back from 3 go 2, 1, 0 and wrap to 5. One step forward then wraps to 0, which
        // is open and becomes the real index.
        Run("click SetPreviousCube\nclick SetPreviousCube\nclick SetPreviousCube\nclick SetPreviousCube");
        Assert.Equal("CubeSprites5", Show("CubeImage.sprite"));
        Assert.Equal("True", Show("LockCubeImage.activeSelf"));
        Run("click SetNextCube");
        Assert.Equal("False", Show("LockCubeImage.activeSelf"));
        Assert.Equal("0", Show("CubeIndexReal"));
    }

    [Theory]
    [InlineData("dop", "dopredu ")]
    [InlineData("opakuj 2 [ vl", "opakuj 2 [ vlavo ")]
    [InlineData("opa", "opakuj  [  ]")]
    public void TabCompletesTheWordBeforeTheCaret(string typed, string completed)
    {
        Enter();
        // Only the word left of the caret is completed. Of the words starting with vl the expected
        // result is vlavo, and opa expands to a template with an empty count and brackets.
        Run("type InputFieldText " + typed + "\nkey Tab");
        Assert.Equal(completed, Show("InputFieldText"));
    }

    [Fact]
    public void UpAndDownWalkTheHistory()
    {
        Enter();
        Program("vlavobok");
        Program("vpravobok");
        // The field is cleared first. The first UpArrow then brings the newest entry.
        Run("type InputFieldText \nkey UpArrow");
        Assert.Equal("vpravobok", Show("InputFieldText"));
        // Pressing UpArrow past the oldest entry keeps vlavobok, and pressing DownArrow past the
        // newest keeps vpravobok.
        Run("key UpArrow\nkey UpArrow");
        Assert.Equal("vlavobok", Show("InputFieldText"));
        Run("key DownArrow\nkey DownArrow");
        Assert.Equal("vpravobok", Show("InputFieldText"));
    }

    [Fact]
    public void RepeatBuilderRunsItsIcons()
    {
        Enter();
        // Adds three icons to the repeat builder and then clicks one clone. The reported loop
        // holds only dopredu 1 and polozit, so the turn is no longer in it.
        Run("click CycleMenuPresses\nclick Walk\nclick Left\nclick DropDownButtonPress\nclick ButtonClone1#1#0#1");
        Assert.NotNull(GameObject.Find("ButtonClone1#1#0#4"));
        Run("set RepeatSlider 3\nclick SetLabelRepeatCount\nclick ApplyRepeat\nwait 15");
        Assert.Equal("Počet Opakovaní:3", Show("LabelRepeatText"));
        Assert.EndsWith("--> opakuj 3 [ dopredu 1 polozit ]", Show("Report"));
        Assert.Equal("False", Show("CycleMeu.enabled"));
        // From (0, 56) facing +x each pass walks one cell and drops a cube, giving cubes at x 2, 4
        // and 6.
        Assert.Equal(new[] { "Cube 2 56 1", "Cube 4 56 1", "Cube 6 56 1" }, Cubes());
    }

    [Fact]
    public void SettingsAreSavedInGame()
    {
        Enter();
        Program("vlavobok");
        // The effects volume applies at once, before saving.
        Run("click SettingsMenuPressed\nset Camera3DToggle false\nset IconTypeToggle false\nset EffectsVolumeSlider 0.5\nclick SetEffectsVolume");
        Assert.Equal("True", Show("SettingsMenu.enabled"));
        Assert.Equal("0.5", Show("SoundEffect.AudioSource.volume"));
        Run("click SaveSettingsPress");
        string[] lines = File.ReadAllLines("Players/Ema/Settings.txt");
        Assert.Contains("Camera3D=False", lines);
        Assert.Contains("IconType=False", lines);
        Assert.Contains("EffectsVolume=0.5", lines);
        // Saving also writes the typed command history to Commands.txt.
        Assert.Equal("vlavobok", Read("Players/Ema/Commands.txt").Trim());
        // With Camera3D off the 2D hand camera is shown, and with IconType off the Walk icon is
        // hidden.
        Assert.Equal("True", Show("handCamera2D_Object.activeSelf"));
        Assert.Equal("False", Show("WalkButton.gameObject.activeSelf"));
        Assert.Equal("False", Show("SettingsMenu.enabled"));
    }

    [Fact]
    public void GameSpeedIsSavedAndKeptOnRepeat()
    {
        Enter();
        Run("set GameSpeedSlider 2\nclick SetGameSpeed");
        Assert.Equal("Rýchlosť hry 2x", Show("GameSpeedText"));
        // The speed is written to GameSpeed.txt on its own, without the settings save.
        Assert.Equal("GameSpeed=2", Read("Players/Ema/GameSpeed.txt").Trim());
        Program("polozit");
        // RepeatLevel reloads the level. The dropped cube is gone and the robot is back at its
        // start, while speed 2 stays on the slider and on the robot's move multiplier.
        Run("click RepeatLevel");
        Assert.Equal("Game3", Scene);
        Assert.Empty(Cubes());
        Assert.Equal("(0.0, 0.2, 56.0)", Show(Robot));
        Assert.Equal("2", Show("GameSpeedSlider.value"));
        Assert.Equal("2", Show("Persons[0].ThirdPersonCharacter.m_MoveSpeedMultiplier"));
    }

    [Fact]
    public void ExitMenuLeadsBackToStartMenu()
    {
        Enter();
        // The music source is taken before leaving, so it can still be checked after the scene
        // change.
        AudioSource music = (AudioSource)Host.Resolve("Music");
        Run("click ExitMenuPressed");
        Assert.Equal("True", Show("ExitMenu.enabled"));
        Run("click ExitGame");
        Assert.Equal("StartMenu", Scene);
        Assert.False(music.isPlaying);
        // Unity's overloaded == reports a destroyed object as null while the C# reference is still
        // held, so this shows the music object was destroyed.
        Assert.True(music == null);
    }

    [Fact]
    public void CubesStackAndTheRobotClimbsThem()
    {
        // Starts at (-2, 64) facing -z.
        Enter("SizeGrid=3\nPersonX=1\nPersonZ=0\nSide=2");
        // Each drop stacks on the same cell, at levels 1, 3 and 5, and leaves the robot on top at
        // y 6.2.
        Program("polozit polozit polozit");
        Assert.Equal(new[] { "Cube -2 64 1", "Cube -2 64 3", "Cube -2 64 5" }, Cubes());
        Assert.Equal("(-2.0, 6.2, 64.0)", Show(Robot));
        // Walks to z 62, builds a two-cube stack there, turns back and steps up onto the
        // three-cube tower at y 6.1.
        Program("dopredu 1 polozit polozit vlavo 180 dopredu 1");
        Assert.Equal("(-2.0, 6.1, 64.0)", Show(Robot));
        // Stepping back lands the robot on the two-cube stack, at y 4.1.
        Program("vlavo 180 dopredu 1");
        Assert.Equal("(-2.0, 4.1, 62.0)", Show(Robot));
    }

    [Fact]
    public void GetRemovesOnlyTheTopCubeUnderTheRobot()
    {
        // Starts at (-4, 64) facing +x.
        Enter("SizeGrid=3\nPersonX=0\nPersonZ=0\nSide=1");
        Program("polozit polozit zobrat");
        Assert.Equal(new[] { "Cube -4 64 1" }, Cubes());
        // On a cell with no cubes, zobrat changes nothing.
        Program("dopredu 1 zobrat");
        Assert.Equal(new[] { "Cube -4 64 1" }, Cubes());
        // Back on the first cell, the first zobrat takes the last cube and the second finds none.
        Program("vlavo 180 dopredu 1 zobrat zobrat");
        Assert.Empty(Cubes());
    }

    [Theory]
    [InlineData(1, 2, "(0.0, 0.1, 64.0)")]
    [InlineData(1, 3, "(-4.0, 0.2, 64.0)")]
    [InlineData(0, 1, "(-4.0, 0.2, 64.0)")]
    [InlineData(3, 1, "(-4.0, 0.2, 64.0)")]
    [InlineData(2, 2, "(-4.0, 0.1, 60.0)")]
    [InlineData(2, 3, "(-4.0, 0.2, 64.0)")]
    public void WalkingOffTheGridIsRefusedAndReported(int side, int steps, string end)
    {
        Enter("SizeGrid=3\nPersonX=0\nPersonZ=0\nSide=" + side);
        // The start is cell (0, 0) at (-4, 64). With Side 1, two steps reach x 0, the last cell.
        // Three steps would pass it, and the robot then does not move at all rather than stopping
        // at the edge. Sides 0 and 3 point off the grid at once.
        Program("dopredu " + steps);
        Assert.Equal(end, Show(Robot));
        // The out-of-map message is expected exactly when the robot stayed at its start.
        Assert.Equal(end == "(-4.0, 0.2, 64.0)", Show("Report").EndsWith("--> Nemôžeš ísť mimo mapy."));
    }
}
