// The prototype scene, which no LoadScene names: the Grid field ("Plane") with the character,
// its camera rig and Button_Functions, plus one object for each loose component.
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityStandardAssets.Cameras;

public static class Scene_Prototype
{
    public static void Build()
    {
        Grid grid = new GameObject("Plane").AddComponent<Grid>();
        grid.Char = new GameObject("ThirdPersonController(Clone)");
        grid.Char.AddComponent<ThirdPersonCharacter>();
        Scenes.Wire(grid);
        new GameObject("MultipurposeCameraRig").AddComponent<AutoCam>();
        Scenes.Script<Button_Functions>();
        Scenes.Wire(Scenes.Script<CreateGrid>());
        Scenes.Wire(Scenes.Script<NewBehaviourScript>());

        // The script pans its own object, so it sits on the main camera, above the field.
        CameraScript camera = Scenes.Script<CameraScript>();
        camera.cam = camera.gameObject.AddComponent<Camera>();
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(10, 18, 10);
        Scenes.Wire(camera);
        foreach (Slider slider in new[] { camera.sliderX, camera.sliderY, camera.sliderZ }) slider.maxValue = 10;
        camera.sliderX.onValueChanged.AddListener(v => camera.MoveSliderX());
        camera.sliderY.onValueChanged.AddListener(v => camera.MoveSliderY());
        camera.sliderZ.onValueChanged.AddListener(v => camera.MoveSliderZ());

        Scenes.Script<MouseLook>();
        Scenes.Script<smoothFollow>().target = grid.Char.transform;
        Scenes.Script<Spin>();
        Scenes.Wire(Scenes.Script<AudioEmitter>());
        Scenes.Wire(Scenes.Script<onchangeText>());
    }
}
