// Stands in for Unity's audio: AudioClip and AudioSource keep their settings and play state; nothing is heard.
namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		bool m_Playing;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool mute { get; set; }
		public float volume { get; set; } = 1f;
		public bool playOnAwake { get; set; } = true;
		public float dopplerLevel { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;
		public float minDistance { get; set; } = 1f;
		public float panStereo { get; set; }
		public float spatialBlend { get; set; }

		// the clips are silent and have no length: a clip keeps playing until it is stopped
		public bool isPlaying { get { return m_Playing && clip != null; } }

		public void Play() { m_Playing = true; }
		public void Stop() { m_Playing = false; }
		public void PlayOneShot(AudioClip clip) { }
	}
}
