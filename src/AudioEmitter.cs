/*
 * Plays a one-shot clip when the particle count changes from the last frame. The birth clip plays
 * when the count rises and the death clip when it falls, on an AudioSource found by tag in Awake.
 */
using UnityEngine;

public class AudioEmitter : MonoBehaviour
{
		public ParticleSystem particleSystem1;
		public AudioClip OnBirthSound;
		public AudioClip OnDeathSound;
		AudioSource source;

		int _numberOfParticles = 0;

		void Update()
		{
			if (!OnBirthSound && !OnDeathSound)
				return;

			int newCount = particleSystem1.particleCount;

			// Only the net change per frame counts, so many births in one frame still play a
			// single clip.
			if (newCount < _numberOfParticles)
				 source.PlayOneShot(OnDeathSound, 1.0f);
			else if (newCount > _numberOfParticles)
				 source.PlayOneShot(OnBirthSound, 1.0f);

			_numberOfParticles = newCount;
		}

		void Awake()
		{
			GameObject[] allObjects = GameObject.FindGameObjectsWithTag("SoundEffect");

			foreach (GameObject go in allObjects)
			{
				source = go.GetComponent<AudioSource>();
			}
		}
}
