// The scene table: each scene the scripts load, built as the missing scene files would build it.
// Every public field that the scene fills gets an object named after the field, holding the
// component its type names; missing art is a blank placeholder.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

public static class Scenes
{
    public const int CharacterCount = 15;

    public static void Build(string name)
    {
        Console.WriteLine("Scene: " + name);
        new GameObject("SoundEffect") { tag = "SoundEffect" }.AddComponent<AudioSource>();
        switch (name)
        {
            case "SelectPlayer":
                Wire(Script<PlayerMenu_GUI>());
                break;
            case "StartMenu":
                StartMenu menu = Script<StartMenu>();
                menu.Winners = Characters("Winners");
                menu.animator = menu.Winners.Select(w => w.AddComponent<Animator>()).ToArray();
                Wire(menu);
                menu.handCamera.AddComponent<HandHeldCam>();
                menu.handCamera.AddComponent<TargetFieldOfView>();
                break;
            case "CreateGameLevel1": Scene_LevelEditors.BuildLevelEditor<CreateLevelScript2>(); break;
            case "CreateGameLevel2": Scene_LevelEditors.BuildLevelEditor<CreateLevelScript>(); break;
            case "Scene_CreateLevel": Scene_LevelEditors.BuildLevelEditor<CreateLevelScript>(); break;
            case "Game3": Scene_Game3.BuildGame3(); break;
            case "Scene_Start": Scene_Older.BuildStart(); break;
            case "Scene_Game": Scene_Older.BuildGame(); break;
            case "Prototype": Scene_Prototype.Build(); break;
            case "Game1": Scene_Game1.Build(); break;
            case "Game2": Scene_Game2.BuildGame2(); break;
        }
    }

    public static T Script<T>() where T : MonoBehaviour
    {
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    public static GameObject[] Characters(string name, params Type[] components)
    {
        return Enumerable.Range(0, CharacterCount).Select(i => new GameObject(name + i, components)).ToArray();
    }

    /// <summary>The range a slider has in the scene file (a new slider runs 0 to 1).</summary>
    public static void Range(Slider slider, float min, float max)
    {
        slider.minValue = min;
        slider.maxValue = max;
    }

    /// <summary>Fills each empty public (or serialized) field with a scene object named after it.</summary>
    public static void Wire(object script)
    {
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
            if (f.GetValue(script) != null) continue;
            Type type = f.FieldType;
            if (type.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(type.GetElementType()))
            {
                Array items = Array.CreateInstance(type.GetElementType(), CharacterCount);
                for (int i = 0; i < CharacterCount; i++) items.SetValue(Make(type.GetElementType(), f.Name + i), i);
                f.SetValue(script, items);
            }
            else if (typeof(UnityEngine.Object).IsAssignableFrom(type))
            {
                f.SetValue(script, Make(type, f.Name));
            }
        }
    }

    public static UnityEngine.Object Make(Type type, string name)
    {
        if (type == typeof(GameObject)) return new GameObject(name);
        if (typeof(Component).IsAssignableFrom(type)) return new GameObject(name).AddComponent(type);
        UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
        asset.name = name;
        return asset;
    }
}
