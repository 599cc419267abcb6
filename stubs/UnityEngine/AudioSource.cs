// Stand-in for the Unity engine (not available here): only what the game's files call.
namespace UnityEngine
{
	// Plays silently: time runs on while playing and stops at the clip's end unless looping.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public float volume = 1f;
		public float pitch = 1f;
		public int priority = 128;
		public float time;
		public bool isPlaying { get; private set; }

		public int timeSamples
		{
			get { return clip == null ? 0 : (int)(time * clip.frequency); }
			set { time = clip == null ? 0f : (float)value / clip.frequency; }
		}

		public void Play()
		{
			isPlaying = clip != null;
		}

		public void Pause()
		{
			isPlaying = false;
		}

		public void Stop()
		{
			isPlaying = false;
			time = 0f;
		}

		internal override void tick(float dt)
		{
			if (!isPlaying || !enabled)
			{
				return;
			}
			time += dt * pitch;
			float len = clip == null ? 0f : clip.length;
			if (time >= len)
			{
				if (loop && len > 0f)
				{
					time %= len;
				}
				else
				{
					Stop();
				}
			}
		}
	}
}
