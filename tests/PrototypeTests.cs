/*
 * Exercises the Prototype scene's grid, robot, camera, mouse look, audio and tooltip scripts, plus
 * one tab completion case in Scene_Start, through Host commands and direct object queries.
 * Positions and angles are compared as Unity's one-decimal Vector3 strings.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PrototypeTests : Play
{
    /// <summary>
    /// A step lasts long enough that clicks made during it are dropped, so each Walk waits half a
    /// second before the next command.
    /// </summary>
    const string Step = "click Walk\nwait 0.5\n";

    /// <summary>
    /// Only objects active in the hierarchy are counted.
    /// </summary>
    static int Count(Func<GameObject, bool> which) { return Engine.Objects.Count(g => g.activeInHierarchy && which(g)); }

    /// <summary>
    /// The grid tiles are the children of Plane.
    /// </summary>
    static Transform[] Tiles { get { return GameObject.Find("Plane").transform.Cast<Transform>().ToArray(); } }

    [Fact]
    public void GridLaysTilesCharacterAndTreesAndShowGridHidesTiles()
    {
        Host.Start("Prototype");
        // A 10 by 10 grid has 100 tiles. Its red border ring is 100 - 8*8 = 36 tiles.
        Assert.Equal(100, Tiles.Length);
        Assert.Equal(36, Tiles.Count(t => t.GetComponent<Renderer>().material.color == Color.red));
        // Tiles are two units apart, so the last tile is at 9*2 = 18, and it is scaled to 0.2.
        Assert.Contains(Tiles, t => t.position == new Vector3(18, 0, 18) && t.localScale == new Vector3(0.2f, 0.2f, 0.2f));
        Assert.Equal("(2.0, 1.0, 2.0)", Show("Char.transform.position"));
        Assert.Equal(45, GameObject.FindGameObjectsWithTag("Apple").Length);
        // Nine of the 45 apples sit on the tile at (10, 10).
        Assert.Equal(9, Count(g => g.tag == "Apple" && Mathf.Abs(g.transform.position.x - 10) <= 0.5f && Mathf.Abs(g.transform.position.z - 10) <= 0.5f));
        // Hiding the grid deactivates every tile but leaves all the apples.
        Run("set ShowGrid false");
        Assert.DoesNotContain(Tiles, t => t.gameObject.activeSelf);
        Assert.Equal(45, GameObject.FindGameObjectsWithTag("Apple").Length);
        Run("set ShowGrid true");
        Assert.All(Tiles, t => Assert.True(t.gameObject.activeSelf));
    }

    [Fact]
    public void RobotWalksTurnsPicksApplesAndExits()
    {
        Host.Start("Prototype");
        // The camera rig's AutoCam follows the spawned third-person controller.
        Assert.Equal("ThirdPersonController(Clone)", Show("MultipurposeCameraRig.AutoCam.Target.name"));
        // Two steps along +z take the robot from (2, 2) to (2, 6). Right turns it to y 90, and
        // four steps take x from 2 to 10.
        Run(Step + Step + "click Right\n" + Step + Step + Step + Step);
        Assert.Equal("(10.0, 0.0, 6.0)", Show("Char.transform.position"));
        Assert.Equal("(0.0, 90.0, 0.0)", Show("Char.transform.eulerAngles"));
        // Facing +z again, GetApple removes the four apples at x 10 below z 9, leaving 41 of 45; a
        // second pick finds none.
        Run("click Left\nclick GetApple");
        Assert.Equal("(0.0, 0.0, 0.0)", Show("Char.transform.eulerAngles"));
        Assert.Equal(41, GameObject.FindGameObjectsWithTag("Apple").Length);
        Assert.Equal(0, Count(g => g.tag == "Apple" && g.transform.position.z < 9 && Mathf.Abs(g.transform.position.x - 10) <= 0.5f));
        Run("click GetApple");
        Assert.Equal(41, GameObject.FindGameObjectsWithTag("Apple").Length);
        Run("click Exit");
        Assert.True(Engine.QuitRequested);
    }

    [Theory]
    [InlineData("click Left\n", "(2.0, 1.0, 2.0)")]
    [InlineData("click Right\nclick Right\n", "(2.0, 1.0, 2.0)")]
    [InlineData(Step + Step + Step + Step + Step + Step + Step, "(2.0, 0.0, 16.0)")]
    public void StepsOntoTheRedBorderAreRefused(string turns, string position)
    {
        Host.Start("Prototype");
        // Console output is captured to read the ERROR line. It is restored before the asserts, so
        // a failing assert does not leave the console redirected.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        Run(turns + Step);
        Console.SetOut(console);
        Assert.EndsWith("ERROR" + Environment.NewLine, log.ToString());
        Assert.Equal(position, Show("Char.transform.position"));
    }

    /// <summary>
    /// At speed multiplier 1 and 3 alike, the second Walk and the Right made during the first step
    /// are ignored; after the wait, Right is accepted.
    /// </summary>
    [Theory]
    [InlineData("1")]
    [InlineData("3")]
    public void ButtonsWaitUntilAStepEnds(string speed)
    {
        Host.Start("Prototype");
        Run("set Char.ThirdPersonCharacter.m_MoveSpeedMultiplier " + speed + "\nclick Walk\nclick Walk\nclick Right\nwait 1");
        Assert.Equal("(2.0, 0.0, 4.0)", Show("Char.transform.position"));
        Assert.Equal("(0.0, 0.0, 0.0)", Show("Char.transform.eulerAngles"));
        Run("click Right");
        Assert.Equal("(0.0, 90.0, 0.0)", Show("Char.transform.eulerAngles"));
    }

    [Fact]
    public void TabCompletesOnlyTheWordJustTyped()
    {
        Host.Start("Scene_Start");
        // The caret at 7 is at the end of "dopredu", not after the partial "zob", so Tab leaves
        // the text unchanged.
        Run("click StartGame\ntype InputFieldText dopredu 1 zob\nset InputFieldText.caretPosition 7\nkey Tab");
        Assert.Equal("dopredu 1 zob", Show("InputFieldText"));
        // A second Tab right after the added space completes nothing more.
        Run("type InputFieldText zob\nkey Tab\nkey Tab");
        Assert.Equal("zobrat ", Show("InputFieldText"));
    }

    [Fact]
    public void CreateGridAndNewBehaviourScriptPlaceTemplateCopies()
    {
        Host.Start("Prototype");
        Vector3[] copies = Engine.Objects.Where(g => g.name == "Plane_Template(Clone)").Select(g => g.transform.position).ToArray();
        // The 100 grid copies run left to right in steps of 10, so 60 + 9*10 = 150; each row is 10
        // lower in z, so 334 - 9*10 = 244.
        Vector3[] grid = copies.Where(p => p.y == 21.5f).ToArray();
        Assert.Equal(100, grid.Length);
        Assert.Equal(new Vector3(60, 21.5f, 334), grid[0]);
        Assert.Equal(new Vector3(70, 21.5f, 334), grid[1]);
        Assert.Equal(new Vector3(150, 21.5f, 244), grid[99]);
        // The 25 block copies fill a 5 by 5 square one unit apart, with x changing fastest, so
        // copy 24 is at (4, 4).
        Vector3[] block = copies.Where(p => p.y != 21.5f).ToArray();
        Assert.Equal(25, block.Length);
        Assert.Equal(new Vector3(1, 0, 0), block[1]);
        Assert.Equal(new Vector3(4, 4, 0), block[24]);
    }

    [Fact]
    public void CameraZoomsPansMovesBySlidersAndBlocks()
    {
        Host.Start("Prototype");
        Assert.Equal("10", Show("cam.fieldOfView"));
        Run("axis Mouse ScrollWheel 10\nwait 0.1");
        Assert.Equal("5", Show("cam.fieldOfView"));
        Run("axis Mouse ScrollWheel -1\nwait 0.1");
        Assert.Equal("7.5", Show("cam.fieldOfView"));
        Run("axis Mouse ScrollWheel -100\nwait 0.1");
        Assert.Equal("70", Show("cam.fieldOfView"));
        // While blocked, scrolling and middle-button drags change nothing.
        Run("click Blocker\naxis Mouse ScrollWheel 10\nwait 0.1\ncursor 0 0\nmouse 2 down\ncursor 128 72\nwait 1\nmouse 2 up");
        Assert.Equal("70", Show("cam.fieldOfView"));
        Assert.Equal("(10.0, 18.0, 10.0)", Show("cam.transform.position"));
        // After unblocking, dragging the cursor from (0, 0) to (128, 72) with the middle button
        // pans the camera by 5 in both x and z.
        Run("click UnBlocker\nwait 0.02\naxis Mouse ScrollWheel 0\ncursor 0 0\nmouse 2 down\ncursor 128 72\nwait 1\nmouse 2 up\nwait 1");
        Assert.Equal("60", Show("cam.fieldOfView"));
        Assert.Equal("(15.0, 18.0, 15.0)", Show("cam.transform.position"));
        // Sliders X and Z place the camera at twice their value, and slider Y at 18 times its
        // value: 0.5 * 18 = 9.
        Run("set sliderX 3\nset sliderY 0.5\nset sliderZ 7");
        Assert.Equal("(6.0, 9.0, 14.0)", Show("cam.transform.position"));
        Assert.Equal("Veľkosť: 3", Show("textSliderX"));
        Assert.Equal("Veľkosť: 0.5", Show("textSliderY"));
        Assert.Equal("Veľkosť: 7", Show("textSliderZ"));
    }

    [Theory]
    [InlineData("256 0", "(20.0, 18.0, 10.0)")]
    [InlineData("-128 0", "(15.0, 18.0, 10.0)")]
    public void PastTheEdgeDragOnlyLeadsBack(string cursor, string position)
    {
        Host.Start("Prototype");
        // sliderX 10 puts the camera at x 20. A drag further out leaves it there, while a drag
        // back moves it to 15.
        Run("set sliderX 10\ncursor 0 0\nmouse 2 down\ncursor " + cursor + "\nwait 1\nmouse 2 up");
        Assert.Equal(position, Show("cam.transform.position"));
    }

    [Fact]
    public void MouseLookSmoothFollowAndSpinTurnTheirObjects()
    {
        Host.Start("Prototype");
        Func<string> look = () => Show("MouseLook.transform.localEulerAngles");
        // With the MouseX axis only, a unit of input turns the yaw by 15 degrees; with MouseY
        // only, it lowers the pitch by 15, giving 345.
        Run("axis Mouse X 1\naxis Mouse Y 1\nset axes MouseX");
        Assert.Equal("(0.0, 15.0, 0.0)", look());
        Run("set axes MouseY");
        Assert.Equal("(345.0, 15.0, 0.0)", look());
        Run("set axes MouseXAndY\nwait 0.1\naxis Mouse X 0\naxis Mouse Y 0");
        Assert.Equal("(300.0, 105.0, 0.0)", look());

        Transform spin = GameObject.Find("Spin").transform;
        float angle = spin.localEulerAngles.y;
        Run("wait 0.5");
        // Spin turns 60 degrees in half a second.
        Assert.Equal(angle + 60, spin.localEulerAngles.y, 3);

        Run("wait 5");
        // After five seconds the follow camera has settled 10 units behind the robot along -z and
        // 6 up.
        Assert.Equal("(2.0, 6.0, -8.0)", Show("smoothFollow.transform.position"));
        Run("click Right");
        // Right after a turn the follow camera is only partway round; after five more seconds it
        // sits behind the robot along -x.
        Assert.Equal("(26.6, 5.4, 0.0)", Show("smoothFollow.transform.eulerAngles"));
        Run("wait 5");
        Assert.Equal("(-8.0, 6.0, 2.0)", Show("smoothFollow.transform.position"));
    }

    [Fact]
    public void AudioEmitterPlaysClipsAndTooltipFollowsItsText()
    {
        Host.Start("Prototype");
        // A rise in the particle count plays the birth clip, and a fall plays the death clip.
        Run("set particleSystem1.particleCount 3");
        Assert.Equal("OnBirthSound", Show("SoundEffect.AudioSource.lastOneShot"));
        Run("set particleSystem1.particleCount 1");
        Assert.Equal("OnDeathSound", Show("SoundEffect.AudioSource.lastOneShot"));

        // The tooltip image takes the text's size, and its x position depends on that size.
        Run("type ToolTipText Hello");
        Assert.Equal("(45.0, 30.0)", Show("ToolTipText.transform.sizeDelta"));
        Assert.Equal("(45.0, 30.0)", Show("ToolTipImage.transform.sizeDelta"));
        Assert.Equal("(1258.0, 0.0, 0.0)", Show("ToolTipImage.transform.position"));
        // Clearing the text shrinks the width to 0 and moves the image back to the origin.
        Run("click ClearText");
        Assert.Equal("", Show("ToolTipText"));
        Assert.Equal("(0.0, 30.0)", Show("ToolTipImage.transform.sizeDelta"));
        Assert.Equal("(0.0, 0.0, 0.0)", Show("ToolTipImage.transform.position"));
    }

    [Theory]
    [InlineData(0, "(1231.0, 0.0, 0.0)")]
    [InlineData(1, "(49.0, 0.0, 0.0)")]
    [InlineData(2, "(591.0, 0.0, 0.0)")]
    public void TooltipIsPlacedByItsType(int type, string position)
    {
        Host.Start("Prototype");
        // The same text lands at a different x position for each tooltip type 0, 1 and 2.
        Run("set type " + type + "\ntype ToolTipText Hello world");
        Assert.Equal(position, Show("ToolTipImage.transform.position"));
    }
}
