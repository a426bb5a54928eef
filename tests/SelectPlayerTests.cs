/*
 * Drives SelectPlayer through new player entry, the character picker, browsing existing players
 * and their scores, and the exit dialog, then checks the files written under Players.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SelectPlayerTests : Play
{
    [Fact]
    public void NewPlayerPicksCharacterAndStartsMenu()
    {
        Host.Start("SelectPlayer");
        // A non-empty, unused name opens the character menu.
        Run("type PlayerNameText Ema\nclick ConfirmNewPlayer");
        Assert.Equal("True", Show("SelectCharMenu.enabled"));
        // Next, Next, Previous leaves index 1, which is saved as PersonID=1 on accept.
        Run("click SelectCharNext\nclick SelectCharNext\nclick SelectCharPrevious");
        Assert.Equal("54", Show("SelectCharCamera.transform.position.x"));
        // The music plays while the player is choosing and stops when the choice is accepted.
        AudioSource music = (AudioSource)Host.Resolve("Music");
        Assert.True(music.isPlaying);
        Run("click AcceptCharIndex");
        Assert.False(music.isPlaying);
        Assert.Equal("StartMenu", Scene);
        Assert.Equal("Ema", Read("Players/PlayerName.txt"));
        Assert.Contains("PersonID=1", File.ReadAllLines("Players/Ema/Settings.txt"));
    }

    [Fact]
    public void EmptyNameIsIgnoredAndTakenNameWarns()
    {
        // A Players folder named Ema makes that name count as taken.
        System.IO.Directory.CreateDirectory("Players/Ema");
        Host.Start("SelectPlayer");
        Run("click ConfirmNewPlayer");
        Assert.Equal("False", Show("SelectCharMenu.enabled"));
        Run("type PlayerNameText Ema\nclick ConfirmNewPlayer");
        Assert.Equal("False", Show("SelectCharMenu.enabled"));
        Assert.Equal("True", Show("PlayerExistWarningText.gameObject.activeSelf"));
    }

    [Fact]
    public void PickerWrapsBothWays()
    {
        Host.Start("SelectPlayer");
        // Previous from index 0 wraps to 14, and Next from 14 wraps back to 0.
        Run("type PlayerNameText Ema\nclick ConfirmNewPlayer\nclick SelectCharPrevious");
        Assert.Equal("14", Show("PersonIDTemp"));
        Assert.Equal("41", Show("SelectCharCamera.transform.position.x"));
        Run("click SelectCharNext");
        Assert.Equal("0", Show("PersonIDTemp"));
    }

    [Fact]
    public void BrowsingPlayersShowsNamesScoresAndPreview()
    {
        Host.Start("SelectPlayer");
        Run("click SelectPlayerMenuPressed");
        Assert.Equal("True", Show("NoSelectPlayersText.gameObject.activeSelf"));
        // Each NewPlayer call returns to StartMenu, so the player menu is reopened here.
        NewPlayer("Ada");
        NewPlayer("Bob");
        // The shown score is the sum of each line's last field: 300 + 100 = 400.
        File.WriteAllLines("Players/Bob/Skore.txt", new[] { "Scena1#0#9#3#300", "Scena2#1#9#3#100" });
        Run("click BackToPlayerMenu\nclick SelectPlayerMenuPressed");
        Assert.Equal("Ada", Show("SelectPlayerNameText"));
        Assert.Equal("SKORE: 0", Show("SelectPlayerSkoreText"));
        Run("click SelectNextPlayer");
        Assert.Equal("Bob", Show("SelectPlayerNameText"));
        Assert.Equal("SKORE: 400", Show("SelectPlayerSkoreText"));
        // Previous from Ada, the first player, wraps to the last player, Bob.
        Run("click SelectPreviousPlayer\nclick SelectPreviousPlayer");
        Assert.Equal("Bob", Show("SelectPlayerNameText"));
        Assert.Equal("(660.0, 317.0, 0.0)", Show("Selected Player.transform.position"));
        // A player with no score file yet shows 0, not the score of the player browsed from.
        System.IO.Directory.CreateDirectory("Players/Cid");
        File.WriteAllLines("Players/Ada/Skore.txt", new[] { "Scena1#0#9#3#50" });
        // Reopening the menu picks up the new Cid folder. Previous from Ada wraps to Cid, which
        // has no score file.
        Run("click SetDefaultCanvases\nclick SelectPlayerMenuPressed\nclick SelectPreviousPlayer");
        Assert.Equal("Cid SKORE: 0", Show("SelectPlayerNameText") + " " + Show("SelectPlayerSkoreText"));
        Run("click SelectPreviousPlayer\nclick SelectNextPlayer");
        Assert.Equal("Cid SKORE: 0", Show("SelectPlayerNameText") + " " + Show("SelectPlayerSkoreText"));
    }

    [Fact]
    public void ExitEndsTheProgram()
    {
        Host.Start("SelectPlayer");
        Run("click ExitMenuPressed");
        Assert.Equal("True", Show("ExitMenu.enabled"));
        Run("click ExitGame");
        Assert.True(Engine.QuitRequested);
    }
}
