/*
 * Attaches particle prefabs from Resources to a character's bones and tunes their legacy
 * ParticleEmitter settings. loadListParticle turns each row of settings into a loadParticle call.
 * That call maps a type code to one or two bone names, instantiates "Particle/"+ID, parents or
 * places it at the bone, and applies texture "Particle/texture/"+IDImage. setStyleParticle then
 * sets velocity, colours, spin, size and emission count. Types that name a left and a right bone
 * get a clone for the second bone. The second loadParticle overload skips loading and bone lookup
 * and only styles objects it is given.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour
{
	private static string particlePath = "Particle/";

	public static int numberParticle = 12;

	/// <summary>
	/// These are the style codes for setStyleParticle; 0 leaves the emitter's velocities unchanged.
	/// </summary>
	public const int style_Normal = 0;

	public const int style_Big = 1;

	public const int style_Up = 2;

	public const int style_UpRandom = 3;

	public const int style_Down = 4;

	public const int style_DownRandom = 5;

	public const int style_LeftRight = 6;

	public const int style_UpDown = 7;

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Each row needs at least seven entries, in order: ID, image, style, colour mode, rotate, size
	/// and number. Rows whose first entry is 0 or negative are skipped, and null or empty info does
	/// nothing.
	/// </summary>
	public static void loadListParticle(GameObject charObj, sbyte type, sbyte[][] info)
	{
		sbyte iD = 0;
		sbyte iDImage = 0;
		sbyte style = 0;
		sbyte isRandomColor = 0;
		sbyte rotate = 0;
		sbyte size = 0;
		sbyte number = 0;
		if (info == null || info.Length <= 0)
		{
			return;
		}
		foreach (sbyte[] row in info)
		{
			if (row[0] > 0)
			{
				iD = row[0];
				iDImage = row[1];
				style = row[2];
				isRandomColor = row[3];
				rotate = row[4];
				size = row[5];
				number = row[6];
				loadParticle(charObj, type, iD, iDImage, style, isRandomColor, rotate, size, number);
			}
		}
	}

	public static void loadParticle(GameObject charObj, sbyte type, int ID, int IDImage, int style, int isRandomColor, int Rotate, int size, int number)
	{
		// This local hides the static prefix; for example, ID 12 gives "Particle/12".
		string particlePath = ParticleManager.particlePath + ID;
		string boneName = string.Empty;
		string boneNameRight = string.Empty;
		Transform bone = null;
		Transform boneRight = null;
		Vector3 position = Vector3.zero;
		// Types 5 and 6 choose a pair of bones. position is a local offset that is used only when
		// the particle is parented. Any unlisted type, including 0, attaches to charObj's own
		// transform.
		switch (type)
		{
		case 1:
			boneName = "head";
			break;
		case 2:
			boneName = "head";
			position = new Vector3(0f, 3f, -2f);
			break;
		case 3:
			boneName = "spine2";
			break;
		case 4:
			boneName = "hip";
			position = new Vector3(0f, -3f, 0f);
			break;
		case 5:
			boneName = "Left_foot";
			boneNameRight = "Right_foot";
			break;
		case 6:
			boneName = "Left_Hand";
			boneNameRight = "Right_Hand";
			break;
		case 7:
			boneName = "spine3";
			position = new Vector3(0f, 0f, -6f);
			break;
		case 8:
			boneName = "neck";
			position = new Vector3(0f, -0.5f, 1f);
			break;
		case 9:
			boneName = "Right_Hand";
			position = new Vector3(0f, -2f, 0f);
			break;
		case 10:
			boneName = "joint1";
			break;
		case 20:
			boneName = "root";
			break;
		default:
			bone = charObj.transform;
			break;
		}
		Debug.Log("loadParticle type:" + type + " ID:" + ID + " IDImage:" + IDImage + " style:" + style + " color:" + isRandomColor + " Rotate:" + Rotate + " size:" + size + " number:" + number);
		// If the prefab fails to load, the method returns before any bone lookup.
		GameObject particle = loadObject(particlePath);
		if (particle == null)
		{
			return;
		}
		if (boneName != string.Empty)
		{
			// findBone returns charObj.transform when no bone matches, so a missing bone puts the
			// particle on the character's root, not nowhere.
			bone = findBone(boneName, charObj.transform);
		}
		if (boneNameRight != string.Empty)
		{
			boneRight = findBone(boneNameRight, charObj.transform);
		}
		bool isWorldPos = false;
		// A negative style means the particle is placed once at the bone's world position without
		// parenting, so it does not follow the bone. The sign is then dropped; for example, -2
		// becomes style 2.
		if (style < 0)
		{
			style *= -1;
			isWorldPos = true;
		}
		if (bone != null)
		{
			if (!isWorldPos)
			{
				particle.transform.parent = bone;
				particle.transform.rotation = bone.rotation;
				particle.transform.localPosition = position;
			}
			else
			{
				particle.transform.position = bone.position;
			}
			// type is also used as the Unity layer index, so it must be a valid layer (0 to 31).
			particle.layer = type;
			if (type == 8)
			{
				particle.transform.localEulerAngles = new Vector3(30f, 0f, 0f);
			}
			getTexture(particle, IDImage);
			setStyleParticle(particle, style, isRandomColor, Rotate, size, number);
		}
		if (boneRight != null)
		{
			// The clone copies the first particle's components as they stand, and is then textured
			// and styled again for the right bone.
			GameObject particleRight = Object.Instantiate(particle) as GameObject;
			if (!isWorldPos)
			{
				particleRight.transform.parent = boneRight;
				particleRight.transform.rotation = boneRight.rotation;
				particleRight.transform.localPosition = position;
			}
			particleRight.transform.position = boneRight.position;
			particleRight.layer = type;
			getTexture(particleRight, IDImage);
			setStyleParticle(particleRight, style, isRandomColor, Rotate, size, number);
		}
	}

	/// <summary>
	/// If no texture is found, the prefab's own material texture is kept.
	/// </summary>
	private static void getTexture(GameObject obj, int id)
	{
		if (obj == null)
		{
			return;
		}
		string path = "Particle/texture/" + id;
		Texture texture = Resources.Load(path) as Texture;
		if (texture != null)
		{
			obj.renderer.material.mainTexture = texture;
		}
	}

	private static void setStyleParticle(GameObject objPar, int style, int isRandomColor, int isRotate, int size, int number)
	{
		// Without an emitter, the method returns before any colour, spin, size or count settings
		// are applied.
		ParticleEmitter emitter = objPar.GetComponent<ParticleEmitter>();
		if (emitter == null)
		{
			return;
		}
		if (style > 0)
		{
			// Values above 50 switch on world space and then map to the base style; for example,
			// 53 gives world space with style 3.
			if (style > 50)
			{
				style -= 50;
				emitter.useWorldSpace = true;
			}
			switch (style)
			{
			case style_Big:
				emitter.rndVelocity = new Vector3(3f, 3f, 3f);
				break;
			case style_Up:
				emitter.worldVelocity = new Vector3(0f, 5f, 0f);
				break;
			case style_UpRandom:
				emitter.rndVelocity = new Vector3(3f, 1f, 3f);
				emitter.worldVelocity = new Vector3(0f, 5f, 0f);
				break;
			case style_Down:
				emitter.worldVelocity = new Vector3(0f, -5f, 0f);
				break;
			case style_DownRandom:
				emitter.rndVelocity = new Vector3(3f, 1f, 3f);
				emitter.worldVelocity = new Vector3(0f, -5f, 0f);
				break;
			case style_LeftRight:
				emitter.rndVelocity = new Vector3(6f, 0f, 6f);
				break;
			case style_UpDown:
				emitter.rndVelocity = new Vector3(0f, 6f, 0f);
				break;
			}
		}
		if (isRandomColor > 0)
		{
			if (isRandomColor == 1)
			{
				// Mode 1 replaces the ParticleAnimator colour cycle with five colours whose first
				// and last have alpha 0.1, so particles fade in and out. The object must have a
				// ParticleAnimator.
				Color[] colors = new Color[5]
				{
					Color.magenta,
					Color.green,
					Color.red,
					Color.blue,
					Color.yellow
				};
				colors[0].a = (colors[4].a = 0.1f);
				colors[1].a = (colors[2].a = (colors[3].a = 1f));
				objPar.GetComponent<ParticleAnimator>().colorAnimation = colors;
			}
			else if (isRandomColor > 1)
			{
				Color color = new Color();
				switch (isRandomColor)
				{
				// Mode 2 swaps in a new Transparent/Diffuse material that keeps the texture and is
				// tinted black. Modes 3 to 7 are fixed tints. Values above 7 leave the default
				// all-zero Color, which _TintColor still receives below.
				case 2:
					color = Color.black;
					Material material = new Material(Shader.Find("Transparent/Diffuse"));
					material.mainTexture = objPar.renderer.material.mainTexture;
					objPar.renderer.material = material;
					objPar.renderer.material.color = color;
					break;
				case 3:
					color = Color.magenta;
					break;
				case 4:
					color = Color.red;
					break;
				case 5:
					color = Color.yellow;
					break;
				case 6:
					color = Color.green;
					break;
				case 7:
					color = Color.blue;
					break;
				}
				objPar.renderer.material.SetColor("_TintColor", color);
			}
		}
		if (isRotate > 0)
		{
			// The rotate value is scaled by 10; for example, 3 gives a random angular velocity of
			// 30.
			emitter.rndAngularVelocity = isRotate * 10;
		}
		if (size > 0)
		{
			emitter.maxSize = size;
			if (size > 2)
			{
				// Integer division: size 5 gives a range of 2 to 5, and size 1 or 2 gives a
				// minimum of 1.
				emitter.minSize = size / 2;
			}
			else
			{
				emitter.minSize = 1f;
			}
		}
		if (number <= 0)
		{
			return;
		}
		if (number > 20)
		{
			// The count is capped at 20 and the minimum is half the count: 7 gives 3 to 7, 25
			// gives 10 to 20, and 1 or 2 gives a minimum of 1.
			number = 20;
		}
		emitter.maxEmission = number;
		if (number > 2)
		{
			emitter.minEmission = number / 2;
		}
		else
		{
			emitter.minEmission = 1f;
		}
	}

	/// <summary>
	/// This overload does no loading, bone search or positioning, and a negative style only loses
	/// its sign, with no world placement. The texture is applied only when tex and the renderer
	/// exist. particle2 is styled only when particle is not null.
	/// </summary>
	public static void loadParticle(GameObject particle, GameObject particle2, Texture tex, sbyte type, int ID, int style, int isRandomColor, int Rotate, int size, int number)
	{
		if (particle == null)
		{
			return;
		}
		if (style < 0)
		{
			style *= -1;
		}
		if (particle != null)
		{
			particle.layer = type;
			if (type == 8)
			{
				particle.transform.localEulerAngles = new Vector3(30f, 0f, 0f);
			}
			if (tex != null && particle.renderer != null)
			{
				particle.renderer.material.mainTexture = tex;
			}
			setStyleParticle(particle, style, isRandomColor, Rotate, size, number);
		}
		if (particle2 != null)
		{
			particle2.layer = type;
			if (tex != null && particle2.renderer != null)
			{
				particle2.renderer.material.mainTexture = tex;
			}
			setStyleParticle(particle2, style, isRandomColor, Rotate, size, number);
		}
	}

	private static GameObject loadObject(string path)
	{
		Debug.Log("loadObject " + path);
		try
		{
			// Resources.Load returns null for a missing path, and Instantiate throws on null; the
			// catch turns both cases into a null result.
			GameObject instance = Object.Instantiate(Resources.Load(path), new Vector3(0f, 0f, 0f), Quaternion.Euler(0f, 0f, 0f)) as GameObject;
			if (instance != null)
			{
				return instance;
			}
		}
		catch (System.Exception)
		{
			Debug.Log("load Object error!!!!!");
		}
		return null;
	}

	/// <summary>
	/// Searches descendants depth-first, not the parent itself. A match is an exact name, or for
	/// "joint1" any name that contains it. On a miss it logs the name and returns parent, so
	/// callers never receive null.
	/// </summary>
	public static Transform findBone(string name, Transform parent)
	{
		foreach (Transform item in parent)
		{
			if (item.name == name || (name == "joint1" && item.name.Contains(name)))
			{
				return item;
			}
			// findBone2 returns its own argument when nothing matches below it, so the name check
			// tells a real hit from that fallback.
			Transform found = findBone2(name, item);
			if (found.name == name || (name == "joint1" && found.name.Contains(name)))
			{
				return found;
			}
		}
		Debug.Log("Didnt find bone " + name);
		return parent;
	}

	/// <summary>
	/// Works like findBone without the log; on a miss it returns the transform it was passed.
	/// </summary>
	public static Transform findBone2(string name, Transform parent)
	{
		foreach (Transform item in parent)
		{
			if (item.name == name || (name == "joint1" && item.name.Contains(name)))
			{
				return item;
			}
			Transform found = findBone2(name, item);
			if (found.name == name || (name == "joint1" && found.name.Contains(name)))
			{
				return found;
			}
		}
		return parent;
	}
}
