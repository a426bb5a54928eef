// The two level editors (CreateGameLevel1: treasures, CreateGameLevel2 and Scene_CreateLevel:
// apples), built as their missing scene files would build them.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scene_LevelEditors
{
    public static void BuildLevelEditor<T>() where T : MonoBehaviour
    {
        T editor = Scenes.Script<T>();
        Scenes.Wire(editor);
        Slider size = Field<Slider>(editor, "sliderSizeGrid");
        Scenes.Range(size, 2, 10);
        size.value = 3;
        Field<GameObject>(editor, "Plane_Template").AddComponent<MeshRenderer>().material.name = "Plane";
        Field<GameObject>(editor, "PlaneRoad_Template").AddComponent<MeshRenderer>().material.name = "Road";
        // The time and attempts toggles are one toggle group: turning one on turns the other off.
        Toggle time = Field<Toggle>(editor, "TimeToggle"), attempts = Field<Toggle>(editor, "AttemptsToggle");
        time.isOn = true;
        time.onValueChanged.AddListener(on => { if (on) attempts.isOn = false; });
        attempts.onValueChanged.AddListener(on => { if (on) time.isOn = false; });
    }

    static F Field<F>(object script, string name)
    {
        return (F)script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public).GetValue(script);
    }
}
