/*
 * Drives the AudioSource on the same object according to TypeAudio. With 0 it does nothing to
 * playback; with 1 it replays after a random delay between TimeStart and TimeEnd; with 2 it
 * replays once TimeStart seconds pass after the clip ends. A TypePitch of 1 or 2 draws a random
 * pitch in [PitchStart, PitchEnd] at Start, and with 1 it draws again on every replay. The
 * component removes itself if there is no source or clip, or if both types are 0.
 */
using UnityEngine;

public class AudioCharControl : MonoBehaviour
{
	private const sbyte TYPE_DEFAULT = 0;
	private const sbyte TYPE_RANDOM = 1;
	private const sbyte TYPE_LOOP = 2;

	public sbyte TypeAudio = 0;
	public float TimeStart = 0f;
	public float TimeEnd = 0f;
	public sbyte TypePitch = 0;
	public float PitchStart = 1f;
	public float PitchEnd = 1f;

	private AudioSource auSource;
	private float timeUpdate = 0f;
	private float timeRandom = 0f;
	// Use this for initialization
	void Start ()
	{
		auSource = gameObject.GetComponent<AudioSource>();
		if (auSource == null || auSource.clip == null)
		{
			Destroy(this);
			return;
		}		

		switch (TypeAudio)
		{
		case TYPE_RANDOM:
			auSource.loop = false;
			auSource.playOnAwake = false;
			auSource.Stop();
			// A reversed range collapses to TimeStart, so bounds of 3 and 1 give a fixed 3-second
			// delay.
			if (TimeEnd < TimeStart)
				TimeEnd = TimeStart;
			if (TimeEnd > TimeStart)
				timeRandom = Random.Range(TimeStart, TimeEnd);
			else
				timeRandom = TimeStart;
			break;
		case TYPE_LOOP:
			auSource.loop = false;
			auSource.playOnAwake = false;
			auSource.Play();
			break;
		}
		
		switch (TypePitch)
		{
		case TYPE_RANDOM:
		case TYPE_LOOP:
			if (PitchEnd < PitchStart)
				PitchEnd = PitchStart;
			if (PitchEnd > PitchStart)
				auSource.pitch = Random.Range(PitchStart, PitchEnd);
			else
				auSource.pitch = PitchStart;
			break;
		}

		if (TypeAudio == TYPE_DEFAULT && TypePitch == TYPE_DEFAULT)
		{
			Destroy(this);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The timer stops growing once it is past both bounds, so it cannot count up without
		// limit.
		if (timeUpdate <= TimeStart || timeUpdate <= TimeEnd)
			timeUpdate += Time.deltaTime;
		switch (TypeAudio)
		{
		case TYPE_RANDOM:
			if (timeUpdate > timeRandom)
			{
				timeUpdate = 0f;
				if (TimeEnd > TimeStart)
					timeRandom = Random.Range(TimeStart, TimeEnd);
				else
					timeRandom = TimeStart;
				if (auSource.isPlaying)
					auSource.Stop();
				switch (TypePitch)
				{
				case TYPE_RANDOM:
					if (PitchEnd < PitchStart)
						PitchEnd = PitchStart;
					if (PitchEnd > PitchStart)
						auSource.pitch = Random.Range(PitchStart, PitchEnd);
					else
						auSource.pitch = PitchStart;
					break;
				}
				auSource.Play();
			}
			break;
		case TYPE_LOOP:
			if (!auSource.isPlaying && timeUpdate > TimeStart)
			{
				timeUpdate = 0f;
				switch (TypePitch)
				{
				case TYPE_RANDOM:						
					if (PitchEnd < PitchStart)
						PitchEnd = PitchStart;
					if (PitchEnd > PitchStart)
						auSource.pitch = Random.Range(PitchStart, PitchEnd);
					else
						auSource.pitch = PitchStart;
					break;
				}
				auSource.Play();
			}
			else if (auSource.isPlaying)
				timeUpdate = 0f;
			break;
		}
	}
}
