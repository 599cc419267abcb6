/*
 * Times a one-shot effect by the seconds since Start. Start finds the "ParObj" child and any
 * AudioSource, and holds back whichever one should begin later. Update advances one shared timer
 * and starts or stops audio and particles at their set times. After the particle end time or
 * destroy time passes, it fades emission. It then hides the particles and, past TimeDestroy plus
 * five seconds, destroys the object; for clothes, it also strips that part from the avatar given
 * by setAvatarID.
 */
using UnityEngine;

public class ActionParticleAudio : MonoBehaviour
{
	//can set from editor
	public const int IDClothes = 999999;
	public const sbyte TypeClothes = 99;
	public float TimeDestroy = 0f;
	public float TimeStartParticle = 0f;
	public float TimeEndParticle = 0f;
	public bool LoopAudio = false;
	public float TimeStartAudio = 0f;
	public float TimeEndAudio = 0f;
	public float AudioPitchStart = 1f;
	public float AudioPitchEnd = 1f;
	public bool AvatarParent = false;
	public bool LoadPlayer1 = true;
	public bool LoadPlayer2 = true;
	public bool IsClothes = false;
	public float IDModelPlayer2 = 0;

	//not from editor
	private int AvatarID = 0;
	private AudioSource auSource;
	private Transform parObj;
	private ParticleEmitter[] parEmit;
	private ParticleSystem[] listParSystem;

	private float timeUpdate = 0;
	private float waitTime = 0f;

	// Use this for initialization
	void Start ()
	{	
		gameObject.name = "ActionParticleAudioObj";
		//Particle
		parObj = gameObject.transform.FindChild("ParObj");			
		if (parObj != null)
		{
			parEmit = parObj.GetComponentsInChildren<ParticleEmitter>();
			listParSystem = parObj.GetComponentsInChildren<ParticleSystem>();
			if (TimeStartParticle > 0)
			{				
				parObj.gameObject.SetActive(false);
			}
		}
		else
		{
			// With no particle child, clearing both times keeps Update from trying to show or fade
			// particles.
			TimeStartParticle = 0f;
			TimeEndParticle = 0f;
		}
		//audio
		auSource = gameObject.GetComponentInChildren<AudioSource>();
		if (auSource != null)
		{
			// Pitch is randomized only for an increasing range; equal or reversed bounds leave the
			// source's pitch as set.
			if (AudioPitchStart < AudioPitchEnd)
			{
				auSource.pitch = Random.Range(AudioPitchStart, AudioPitchEnd);
			}
			auSource.loop = LoopAudio;
			// A start time of zero plays at once; any other value keeps the source stopped until
			// Update passes TimeStartAudio.
			if (TimeStartAudio == 0f)
			{				
				auSource.Play();
			}
			else
			{
				auSource.Stop();
			}
		}
		else
		{
			TimeStartAudio = 0f;	
			TimeEndAudio = 0f;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (AvatarParent == false)
		{
			// Unless AvatarParent is set, the object is detached every frame so it stays where it
			// was spawned.
			gameObject.transform.parent = null;
		}
		timeUpdate += Time.deltaTime;

		//audio
		if (auSource != null)
		{
			if (TimeStartAudio > 0 && timeUpdate > TimeStartAudio && auSource != null && !auSource.isPlaying)
			{		
				auSource.Play();		
				// Zeroing the start time makes this a one-shot, so a clip that ends is not
				// restarted.
				TimeStartAudio = 0;
			}	
			if (TimeEndAudio > 0 && timeUpdate > TimeEndAudio && auSource != null && auSource.isPlaying)
			{
				TimeStartAudio = 0;
				TimeEndAudio = 0;
				auSource.Stop();
			}
		}
		//enable particle
		if (TimeStartParticle > 0 && timeUpdate > TimeStartParticle && parObj != null)
		{			
			parObj.gameObject.SetActive(true);
			TimeStartParticle = 0;
		}
		//disable particle
		bool isAudioEnd = true;
		if ((TimeEndParticle > 0 && timeUpdate > TimeEndParticle) || (TimeDestroy > 0 && timeUpdate > TimeDestroy))
		{
			if (parObj != null)
			{
				if (parEmit != null)
				{
					for (int i = 0; i < parEmit.Length; i ++)
					{
						// Emission drops by 0.1 per frame, so a max of 2 reaches zero after 20
						// frames.
						parEmit[i].minEmission -= 0.1f;
						parEmit[i].maxEmission -= 0.1f;
						if (parEmit[i].minEmission < 0)
							parEmit[i].minEmission = 0;
						if (parEmit[i].maxEmission < 0)
							parEmit[i].maxEmission = 0;
						if (parEmit[i].maxEmission > 0)
							isAudioEnd = false;
					}
				}

				if (listParSystem != null)
				{
					for (int i = 0; i < listParSystem.Length; i ++)
					{
						listParSystem[i].emissionRate -= 0.1f;
						if (listParSystem[i].emissionRate > 0)
							isAudioEnd = false;
					}
				}
								
				if (isAudioEnd)
					waitTime += Time.deltaTime;
				// waitTime grows only on frames where all emission is zero, so the particles are
				// hidden five seconds after the fade completes.
				if (waitTime > 5f || (parEmit == null && listParSystem == null))
				{
					waitTime = 0;
					parObj.gameObject.SetActive(false);				
					TimeEndParticle = 0;
					TimeStartParticle = 0;	
				}				
			}
		}	
		//destroy
		if (TimeDestroy > 0 && timeUpdate > TimeDestroy + 5f && isAudioEnd == true)
		{
			if (gameObject != null)
				GameObject.Destroy(gameObject);	
			if (IsClothes && AvatarID != 0)
			{
				Avatar avatar = Load.getAvatar(AvatarID);
				if (avatar != null)
				{
					avatar.removeBonePart(ActionParticleAudio.IDClothes);
					avatar.deleteParticleAction();
				}
			}		
		}
	}

	public void setAvatarID(int ID)
	{
		AvatarID = ID;
	}
}
