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
        game.Persons = Scenes.Characters("Persons");
        foreach (GameObject person in game.Persons) person.AddComponent<ThirdPersonCharacter>();
        game.Persons_Winner = Scenes.Characters("Persons_Winner");
        game.Animators = game.Persons_Winner.Select(w => w.AddComponent<Animator>()).ToArray();
        new GameObject("MultipurposeCameraRig").AddComponent<AutoCam>();
        Scenes.Wire(game);
        game.GameSpeedSlider.minValue = 1;
        game.GameSpeedSlider.maxValue = 4;
        game.RepeatSlider.minValue = 1;
        game.RepeatSlider.maxValue = 10;
    }
}
