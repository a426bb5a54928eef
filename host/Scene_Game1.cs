// Game1 (treasures): the scene GameGUIScript runs in, built as the missing scene file would build it.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Characters.ThirdPerson;

public static class Scene_Game1
{
    public static void Build()
    {
        GameGUIScript game = Scenes.Script<GameGUIScript>();
        // The 15 walkers (each a third-person character) and their winner models with animators,
        // numbered as the fields are (there is no 14).
        foreach (FieldInfo animator in typeof(GameGUIScript).GetFields().Where(f => f.Name.StartsWith("animator_")))
        {
            string n = animator.Name.Substring("animator_".Length);
            GameObject winner = new GameObject("Person_Winner_" + n);
            typeof(GameGUIScript).GetField("Person_" + n).SetValue(game, new GameObject("Person_" + n, typeof(ThirdPersonCharacter)));
            typeof(GameGUIScript).GetField("Person_Winner_" + n).SetValue(game, winner);
            animator.SetValue(game, winner.AddComponent<Animator>());
        }
        new GameObject("MultipurposeCameraRig", typeof(AutoCam));
        Scenes.Wire(game);
        // Game speeds 1x to 4x; repeat counts 1 to 10.
        Scenes.Range(game.GameSpeedSlider, 1, 4);
        Scenes.Range(game.RepeatSlider, 1, 10);
    }
}
