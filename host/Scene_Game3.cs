// The Game3 scene (cubes): GameGUIScript_3 with its robots, cameras, grid and cube templates.
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Characters.ThirdPerson;

public static class Scene_Game3
{
    /// <summary>
    /// Six cube styles: Cubes0 to Cubes5 and CubeSprites0 to CubeSprites5 line up by index.
    /// </summary>
    public const int CubeStyles = 6;

    public static void BuildGame3()
    {
        GameGUIScript_3 game = Scenes.Script<GameGUIScript_3>();
        game.Persons = Scenes.Characters("Persons", typeof(ThirdPersonCharacter));
        game.Persons_Winner = Scenes.Characters("Persons_Winner");
        game.Animators = game.Persons_Winner.Select(w => w.AddComponent<Animator>()).ToArray();
        new GameObject("MultipurposeCameraRig").AddComponent<AutoCam>();
        game.handCamera2D_Object = new GameObject("handCamera2D");
        game.handCamera2D_Object.AddComponent<AutoCam>();
        game.Cubes = Enumerable.Range(0, CubeStyles).Select(i => GameObject.CreatePrimitive(PrimitiveType.Cube)).ToArray();
        for (int i = 0; i < CubeStyles; i++) game.Cubes[i].name = "Cubes" + i;
        game.CubeSprites = Enumerable.Range(0, CubeStyles).Select(i => (Sprite)Scenes.Make(typeof(Sprite), "CubeSprites" + i)).ToArray();
        game.Plane_Template = GameObject.CreatePrimitive(PrimitiveType.Plane);
        game.Plane_Template.name = "Plane_Template";
        // Wire fills only fields that are still empty, so the characters, cameras, cubes and plane
        // set above are kept.
        Scenes.Wire(game);
        // This game's speed slider runs from 1 to 3; the other two game scenes use 1 to 4.
        Scenes.Range(game.GameSpeedSlider, 1, 3);
        Scenes.Range(game.RepeatSlider, 1, 10);
    }
}
