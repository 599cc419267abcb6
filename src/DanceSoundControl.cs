using UnityEngine;

/// <summary>
/// The sounds of a dance round, made by DanceScr.LoadSoundEffect and destroyed with the round.
/// Each kind of sound has its own channel, so a voice does not cut off an effect: 0 loading and
/// intro, 1 voices and result, 2 crowd, 3 grade effects, 4 buttons, 5 bubble touches. Clips come
/// from Resources "Sound/Dance/<name>" at their first use; the volume is the dance-floor setting.
/// </summary>
public class DanceSoundControl : MonoBehaviour
{
	public static DanceSoundControl me;

	public const int loading = 0;
	public const int intro = 1;
	public const int result = 2;
	public const int enviroWin = 3;
	public const int enviroLose = 4;
	public const int voiceR = 5;
	public const int voiceS = 6;
	public const int click2 = 7;
	public const int perfect1 = 8;
	public const int perfect2 = 9;
	public const int perfect3 = 10;
	public const int good = 11;
	public const int bad = 12;
	public const int miss = 13;
	public const int lvlUp = 14;
	public const int voiceFinish = 15;
	public const int voiceMiss = 16;
	public const int TouchPerfect = 17;
	public const int TouchNormal = 18;

	private static readonly string[] NAMES = new string[]
	{
		"loading", "intro", "result", "enviroWin", "enviroLose", "voiceReady", "voiceStart", "click2", "perfect1", "perfect2",
		"perfect3", "good", "bad", "miss", "lvlUp", "voiceFinish", "voiceMiss", "touchPerfect", "touchNormal"
	};

	private AudioClip[] clips = new AudioClip[NAMES.Length];

	private AudioSource[] channels = new AudioSource[6];

	public AudioSource getChannel(int ch)
	{
		if (channels[ch] == null)
		{
			channels[ch] = gameObject.AddComponent<AudioSource>();
			channels[ch].playOnAwake = false;
		}
		return channels[ch];
	}

	private void play(int id, int ch, bool loop)
	{
		if (clips[id] == null)
		{
			clips[id] = Resources.Load("Sound/Dance/" + NAMES[id]) as AudioClip;
		}
		AudioSource source = getChannel(ch);
		source.Stop();
		source.clip = clips[id];
		source.loop = loop;
		source.volume = (float)SettingPopup.nhacsan / 100f;
		source.Play();
	}

	public void PlaySoundLoading(int id)
	{
		play(id, 0, true);
	}

	public void StopSoundLoading()
	{
		getChannel(0).Stop();
	}

	public void PlaySound(int id, int ch = 0)
	{
		play(id, ch, false);
	}

	public void StopSoundInTro()
	{
		getChannel(0).Stop();
	}

	public void PlaySoundBegin(int id)
	{
		play(id, 1, false);
	}

	public void PlayEnviroment(int id)
	{
		play(id, 2, false);
	}

	public void PlayEff(int id)
	{
		play(id, 3, false);
	}

	public void PlayButton(int id)
	{
		play(id, 4, false);
	}

	public void PlayTouch(int id)
	{
		play(id, 5, false);
	}

	public void StopAllSoundPlaying()
	{
		for (int i = 0; i < channels.Length; i++)
		{
			if (channels[i] != null)
			{
				channels[i].Stop();
			}
		}
	}

	public void DesTroy()
	{
		StopAllSoundPlaying();
		Destroy(gameObject);
	}
}
