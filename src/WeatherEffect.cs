using UnityEngine;

/// <summary>
/// A weather particle effect (rain, snow, petals...) from Resources "Weather/ID". At position, or
/// following the player when position is zero; number is how many particles it emits; it lasts
/// timeLive seconds, or always when 0. desTroy() frees only its object: update() makes it again,
/// so a map change (MyScreen.reloadWeather) keeps the weather.
/// </summary>
public class WeatherEffect
{
	public short ID;

	public short number;

	public float timeLive;

	public Vector3 position;

	public bool isDestroy;

	private float time;

	private GameObject obj;

	public WeatherEffect(short ID, short number, short time, Vector3 position)
	{
		this.ID = ID;
		this.number = number;
		timeLive = time;
		this.position = position;
		create();
	}

	private void create()
	{
		Object res = Resources.Load("Weather/" + ID);
		if (res == null)
		{
			return;
		}
		obj = Object.Instantiate(res, place(), Quaternion.identity) as GameObject;
		if (obj == null)
		{
			return;
		}
		ParticleEmitter[] emitters = obj.GetComponentsInChildren<ParticleEmitter>();
		for (int i = 0; i < emitters.Length; i++)
		{
			emitters[i].minEmission = number;
			emitters[i].maxEmission = number;
		}
	}

	private Vector3 place()
	{
		if (position == Vector3.zero && Canvas.avatar != null && Canvas.avatar.transform != null)
		{
			return Canvas.avatar.transform.position;
		}
		return position;
	}

	/// <summary>
	/// Starts its time again (the server sent the same weather once more).
	/// </summary>
	public void reset()
	{
		time = 0f;
		isDestroy = false;
	}

	public void update()
	{
		if (timeLive > 0f)
		{
			time += Time.deltaTime;
			if (time >= timeLive)
			{
				isDestroy = true;
				return;
			}
		}
		if (obj == null)
		{
			create();
		}
		else if (position == Vector3.zero)
		{
			obj.transform.position = place();
		}
	}

	public void desTroy()
	{
		if (obj != null)
		{
			Object.Destroy(obj);
			obj = null;
		}
	}
}
