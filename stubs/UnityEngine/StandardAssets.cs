// Stand-in for Unity's Standard Assets: the third-person character and the camera rigs. Not the
// assets themselves; only the members the game's scripts call.
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class ThirdPersonCharacter : MonoBehaviour
    {
        public const float WalkSpeed = 5f;
        public float m_MoveSpeedMultiplier = 1f;
        public float m_AnimSpeedMultiplier = 1f;

        // Walks forward at a steady pace for one frame; a zero move stands still.
        public void Move(Vector3 move, bool crouch, bool jump)
        {
            if (move == Vector3.zero) return;
            transform.position += transform.forward * (WalkSpeed * m_MoveSpeedMultiplier * Time.deltaTime);
        }
    }
}

namespace UnityStandardAssets.Cameras
{
    public abstract class AbstractTargetFollower : MonoBehaviour
    {
        public Transform Target { get; private set; }
        public virtual void SetTarget(Transform newTransform) { Target = newTransform; }
    }

    public class AutoCam : AbstractTargetFollower { }

    public class HandHeldCam : AbstractTargetFollower { }

    public class TargetFieldOfView : AbstractTargetFollower { }
}
