// Stand-in for Unity: cameras, renderers, materials, animators, audio, particles, physics rays and
// assets. Not Unity itself; only the members the game's scripts call, keeping their state.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main { get { return System.Array.Find(FindObjectsOfType<Camera>(), c => c.tag == "MainCamera"); } }
        public float fieldOfView { get; set; } = 60f;

        public Vector3 ScreenToViewportPoint(Vector3 position) { return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z); }

        /// <summary>
        /// This stub ignores the screen position and always casts from the camera along its forward
        /// axis; Unity aims the ray through the given screen point.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, transform.forward); }
    }

    public class Canvas : Behaviour { }

    public class Renderer : Component
    {
        Material materialValue;
        public bool enabled { get; set; } = true;
        public Material material { get { return materialValue ?? (materialValue = new Material()); } set { materialValue = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }
        public AudioClip clip { get; set; }
        public AudioClip lastOneShot { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip, float volumeScale) { lastOneShot = clip; }
    }

    public class ParticleSystem : Component
    {
        public int particleCount { get; set; }
    }

    public class Rigidbody : Component
    {
        public bool freezeRotation { get; set; }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) { return state == name; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        float stateEnds;
        string state = "IDDLE";
        public string lastTrigger { get; private set; }

        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        public void SetBool(string name, bool value) { bools[name] = value; }

        public void SetTrigger(string name)
        {
            lastTrigger = state = name;
            stateEnds = Time.time + 2f;
        }

        // A triggered clip plays for two seconds of game time, then the animator is back in IDDLE.
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { state = Time.time < stateEnds ? state : "IDDLE" };
        }
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
        public Vector3 point { get { return transform.position; } }
    }

    public static class Physics
    {
        /// <summary>The object under the pointer, as the host says; the renderer is not rebuilt.</summary>
        public static GameObject pointed { get; set; }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            // This stub ignores the ray and hits only the object the host set as pointed, if it is
            // active; Unity casts the ray against colliders.
            if (pointed == null || !pointed.activeInHierarchy) return false;
            hitInfo.transform = pointed.transform;
            return true;
        }
    }
}
