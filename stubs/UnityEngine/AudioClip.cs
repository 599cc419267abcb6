// Stand-in for the Unity engine (not available here): only what the game's files call.
namespace UnityEngine
{
	// No sound data: only the length (samples at a frequency).
	public class AudioClip : Object
	{
		public int samples { get; private set; }
		public int frequency { get; private set; } = 44100;
		public float length { get { return (float)samples / frequency; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
		}

		// Nothing plays it: the samples are not kept.
		public bool SetData(float[] data, int offsetSamples)
		{
			return true;
		}

		// The samples are not kept: silence.
		public bool GetData(float[] data, int offsetSamples)
		{
			System.Array.Clear(data);
			return true;
		}
	}
}
