/*
 * Starts StartMenu for a player and checks the files it creates, the level lists with their marks,
 * canvas switching, settings and character saving, scores, level launching, the editors,
 * importing, and that edited levels survive.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartMenuTests : Play
{
    [Fact]
    public void StartCreatesPlayerFilesLevelsAndMarks()
    {
        System.IO.Directory.CreateDirectory("Players/Ema");
        File.WriteAllText("Players/PlayerName.txt", "Ema");
        // The total score adds each line's last field: 300 + 500 = 800.
        File.WriteAllLines("Players/Ema/Skore.txt", new[] { "Scena1#0#12#4#300", "Scena2#1#20#6#500" });
        Host.Start("StartMenu");
        Assert.True(File.Exists("Players/Ema/Settings.txt"));
        Assert.Equal("GameSpeed=1", Read("Players/Ema/GameSpeed.txt").Trim());
        Assert.True(File.Exists("Languages/Slovak.txt"));
        // Game1 lists ten levels, and the last one shows no marks.
        Assert.Equal("Level01 ■■□", Show("Game1_Dropdown.options[0]"));
        Assert.Equal("Level02 ■■■", Show("Game2_Dropdown.options[1]"));
        Assert.Equal("Level10 □□□", Show("Game1_Dropdown.options[9]"));
        Assert.Equal("[Level1]", Show("Game3_Dropdown.options"));
        Assert.Equal("[Slovak]", Show("ProgrammingLangDropdown.options"));
        Assert.Equal("SKORE: 800", Show("TotalSkoreText"));
    }

    [Fact]
    public void MenuButtonsSwitchCanvases()
    {
        NewPlayer();
        Run("click PlayGameMenuPressed");
        Assert.Equal("True", Show("PlayGameMenu.enabled"));
        Run("click SettingsMenuPressed");
        Assert.Equal("True", Show("SettingsMenu.enabled"));
        Assert.Equal("False", Show("PlayGameMenu.enabled"));
        Run("click SelectCreatedLevelsPressed");
        Assert.Equal("True", Show("SelectCreatingLevelMenu.enabled"));
        Assert.Equal("False", Show("MainMenu.enabled"));
        Run("click ExitMenuPressed");
        Assert.Equal("True", Show("ExitMenu.enabled"));
        Run("click ExitGame");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void SettingsAreSavedOnAClick()
    {
        NewPlayer();
        // Volume sliders show as percentages: 0.75 is 75%. The effects volume also sets the sound
        // effect's AudioSource.
        Run("click SettingsMenuPressed\nset Camera3DToggle false\nset MusicVolumeSlider 0.75\nclick SetMusicVolume\nset EffectsVolumeSlider 0.5\nclick SetEffectsVolume");
        Assert.Equal("75%", Show("MusicVolemuTextPercent"));
        Assert.Equal("50%", Show("EffectsVolemuTextPercent"));
        Assert.Equal("0.5", Show("SoundEffect.AudioSource.volume"));
        // Settings reach the file only on this save click.
        Run("click SaveSettingsPress");
        string[] lines = File.ReadAllLines("Players/Ema/Settings.txt");
        Assert.Contains("Camera3D=False", lines);
        Assert.Contains("MusicVolume=0.75", lines);
        Assert.Contains("EffectsVolume=0.5", lines);
        Assert.Contains("ProgrammingLanguage=Slovak", lines);
    }

    [Fact]
    public void CharacterPickerSavesPersonId()
    {
        NewPlayer();
        // Index 1 is saved, and that character's model moves to the display spot.
        Run("click SelectCharMenuPressed\nclick SelectCharNext\nclick SelectCharNext\nclick SelectCharPrevious\nclick AcceptCharIndex");
        Assert.Contains("PersonID=1", File.ReadAllLines("Players/Ema/Settings.txt"));
        Assert.Equal("(50.0, 2.5, 14.0)", Show("Winners[1].transform.position"));
        Assert.Equal("True", Show("MainMenu.enabled"));
    }

    [Fact]
    public void ScoresAreShownAndDeleted()
    {
        NewPlayer();
        File.WriteAllLines("Players/Ema/Skore.txt", new[] { "Scena1#0#12#4#300" });
        Run("click SkorePresses");
        // Each score line is shown followed by a newline.
        Assert.Equal("Scena1#0#12#4#300\n", Show("SkoreContetnt"));
        // Deleting empties the file but does not remove it.
        Run("click DeleteSkore");
        Assert.Equal("", Read("Players/Ema/Skore.txt"));
    }

    [Theory]
    [InlineData("PlayScenePressed_1", "Game1_Dropdown", "Game1")]
    [InlineData("PlayScenePressed_2", "Game2_Dropdown", "Game2")]
    [InlineData("PlayScenePressed_3", "Game3_Dropdown", "Game3")]
    public void PlaySavesLevelIndexAndLoadsGame(string button, string dropdown, string scene)
    {
        NewPlayer();
        Run("set " + dropdown + " 2\nclick " + button);
        // Game1 and Game2 save index 2, while Game3 saves 0 because its dropdown lists only
        // Level1.
        Assert.Contains(scene == "Game3" ? "LevelIndex=0" : "LevelIndex=2", File.ReadAllLines("Players/Ema/Settings.txt"));
        Assert.Equal(scene, Scene);
    }

    [Fact]
    public void EditorsAndPlayerMenuAreReached()
    {
        NewPlayer();
        // Each of these buttons leaves StartMenu, so a new player is made before every one.
        Run("click CreatingLevel1Pressed");
        Assert.Equal("CreateGameLevel1", Scene);
        NewPlayer();
        Run("click CreatingLevelPressed");
        Assert.Equal("CreateGameLevel2", Scene);
        NewPlayer();
        Run("click BackToPlayerMenu");
        Assert.Equal("SelectPlayer", Scene);
    }

    [Fact]
    public void OpenFileCopiesTheEstTreeAndReloads()
    {
        NewPlayer();
        // The folder name is spelled exactly as the copy step reads it: "C:\EST" joined to
        // "./LevelsGame3".
        System.IO.Directory.CreateDirectory(@"C:\EST");
        System.IO.Directory.CreateDirectory(@"C:\EST./LevelsGame3");
        File.WriteAllText(@"C:\EST./LevelsGame3/Level2.txt", "SizeGrid=5");
        Run("click OpenFile");
        Assert.Equal("SizeGrid=5", Read("LevelsGame3/Level2.txt"));
        // After copying, the Game3 dropdown is filled again and lists the imported level.
        Assert.Equal("[Level1, Level2]", Show("Game3_Dropdown.options"));
    }

    [Fact]
    public void ChosenCharacterKeepsDancing()
    {
        NewPlayer();
        Run("wait 0.1");
        // Shortly after the menu starts, the character's animator has been given a trigger between
        // 1 and 34.
        int first = int.Parse(Show("animator[0].lastTrigger"));
        Assert.InRange(first, 1, 34);
        Assert.Equal("(50.0, 2.5, 14.0)", Show("Winners[0].transform.position"));
    }

    [Fact]
    public void EditedDefaultLevelsSurviveAVisit()
    {
        NewPlayer();
        File.WriteAllText("LevelsGame1/Level01.txt", "SizeGrid=4");
        File.WriteAllText("LevelsGame2/Level01.txt", "SizeGrid=4");
        // Going back to SelectPlayer and making a second player revisits StartMenu without
        // overwriting the edited Level01 files.
        Run("click BackToPlayerMenu\nclick SelectPlayerMenuPressed\nclick SelectCharMenuPressed");
        NewPlayer("Bob");
        Assert.Equal("SizeGrid=4", Read("LevelsGame1/Level01.txt"));
        Assert.Equal("SizeGrid=4", Read("LevelsGame2/Level01.txt"));
        Assert.Contains("PersonZ=4", File.ReadAllLines("LevelsGame3/Level1.txt"));
    }
}
