// The Game2 scene (apples): GameGUIScript_2 with its characters, the camera rig, the tile, apple
// and spotlight templates, the dice faces and the icon button templates, as the scene file holds them.
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Characters.ThirdPerson;

public static class Scene_Game2
{
    public static void BuildGame2()
    {
        GameGUIScript_2 game = Scenes.Script<GameGUIScript_2>();
        game.Persons = Scenes.Characters("Persons", typeof(ThirdPersonCharacter));
        game.Persons_Winner = Scenes.Characters("Persons_Winner");
        game.Animators = game.Persons_Winner.Select(w => w.AddComponent<Animator>()).ToArray();
        new GameObject("MultipurposeCameraRig").AddComponent<AutoCam>();
        Scenes.Wire(game);
        Scenes.Range(game.GameSpeedSlider, 1, 4);
        Scenes.Range(game.RepeatSlider, 1, 10);
    }
}
