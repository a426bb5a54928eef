// The older menu and game: Scene_Start holds menuScript, Scene_Game holds guiScripts, wired as the
// missing scene files would wire them.
using UnityEngine;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Characters.ThirdPerson;

public static class Scene_Older
{
    public static void BuildStart()
    {
        Scenes.Wire(Scenes.Script<menuScript>());
    }

    /// <summary>The robot (Character and person are one object), the camera rig, the dancing
    /// winner, the repeat count slider (1 to 10) and Tab completion on the program field.</summary>
    public static void BuildGame()
    {
        guiScripts game = Scenes.Script<guiScripts>();
        game.Character = game.person = new GameObject("Character");
        game.Character.AddComponent<ThirdPersonCharacter>();
        new GameObject("MultipurposeCameraRig").AddComponent<AutoCam>();
        game.Winner = new GameObject("Winner");
        game.animator = game.Winner.AddComponent<Animator>();
        Scenes.Wire(game);
        Scenes.Range(game.RepeatSlider, 1, 10);
        game.InputFieldText.gameObject.AddComponent<AutoCompleteField>().inputField = game.InputFieldText;
    }
}
