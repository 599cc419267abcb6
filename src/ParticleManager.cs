using UnityEngine;

public class ParticleManager : MonoBehaviour
{
	private static string particlePath = "Particle/";

	public static int numberParticle = 12;

	/// <summary>
	/// These values match the cases in setStyleParticle.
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
	/// Each row holds ID, image, style, colour, rotate, size and number, so it needs at least 7
	/// entries. Rows with ID 0 or below are skipped. Null or empty info does nothing.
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
		foreach (sbyte[] array in info)
		{
			if (array[0] > 0)
			{
				iD = array[0];
				iDImage = array[1];
				style = array[2];
				isRandomColor = array[3];
				rotate = array[4];
				size = array[5];
				number = array[6];
				loadParticle(charObj, type, iD, iDImage, style, isRandomColor, rotate, size, number);
			}
		}
	}

	/// <summary>
	/// type picks the bone. Types 5 and 6 add a second copy on the right side, and unknown types
	/// attach to the character root. A negative style places the effect at the bone once without
	/// parenting, so it does not follow the bone.
	/// </summary>
	public static void loadParticle(GameObject charObj, sbyte type, int ID, int IDImage, int style, int isRandomColor, int Rotate, int size, int number)
	{
		string particlePath = ParticleManager.particlePath + ID;
		string text = string.Empty;
		string text2 = string.Empty;
		Transform transform = null;
		Transform transform2 = null;
		Vector3 position = Vector3.zero;
		switch (type)
		{
		case 1:
			text = "head";
			break;
		case 2:
			text = "head";
			position = new Vector3(0f, 3f, -2f);
			break;
		case 3:
			text = "spine2";
			break;
		case 4:
			text = "hip";
			position = new Vector3(0f, -3f, 0f);
			break;
		case 5:
			text = "Left_foot";
			text2 = "Right_foot";
			break;
		case 6:
			text = "Left_Hand";
			text2 = "Right_Hand";
			break;
		case 7:
			text = "spine3";
			position = new Vector3(0f, 0f, -6f);
			break;
		case 8:
			text = "neck";
			position = new Vector3(0f, -0.5f, 1f);
			break;
		case 9:
			text = "Right_Hand";
			position = new Vector3(0f, -2f, 0f);
			break;
		case 10:
			text = "joint1";
			break;
		case 20:
			text = "root";
			break;
		default:
			transform = charObj.transform;
			break;
		}
		Debug.Log("loadParticle type:" + type + " ID:" + ID + " IDImage:" + IDImage + " style:" + style + " color:" + isRandomColor + " Rotate:" + Rotate + " size:" + size + " number:" + number);
		// Loads prefab Particle/<ID>. If it is missing, nothing is attached.
		GameObject gameObject = loadObject(particlePath);
		if (gameObject == null)
		{
			return;
		}
		if (text != string.Empty)
		{
			// findBone returns charObj.transform when the bone is absent, so a missing bone falls
			// back to the root.
			transform = findBone(text, charObj.transform);
		}
		if (text2 != string.Empty)
		{
			transform2 = findBone(text2, charObj.transform);
		}
		bool flag = false;
		if (style < 0)
		{
			style *= -1;
			flag = true;
		}
		if (transform != null)
		{
			if (!flag)
			{
				gameObject.transform.parent = transform;
				gameObject.transform.rotation = transform.rotation;
				gameObject.transform.localPosition = position;
			}
			else
			{
				gameObject.transform.position = transform.position;
			}
			// type doubles as the layer number, so it must be a valid layer (0..31).
			gameObject.layer = type;
			if (type == 8)
			{
				// Neck effects are tilted 30 degrees about x, replacing the bone rotation.
				gameObject.transform.localEulerAngles = new Vector3(30f, 0f, 0f);
			}
			getTexture(gameObject, IDImage);
			setStyleParticle(gameObject, style, isRandomColor, Rotate, size, number);
		}
		if (transform2 != null)
		{
			// Cloned from the first copy after that copy is styled. Texture and style are still
			// applied again.
			GameObject gameObject2 = Object.Instantiate(gameObject) as GameObject;
			if (!flag)
			{
				gameObject2.transform.parent = transform2;
				gameObject2.transform.rotation = transform2.rotation;
				gameObject2.transform.localPosition = position;
			}
			gameObject2.transform.position = transform2.position;
			gameObject2.layer = type;
			getTexture(gameObject2, IDImage);
			setStyleParticle(gameObject2, style, isRandomColor, Rotate, size, number);
		}
	}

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

	/// <summary>
	/// A style above 50 switches to world space and then uses style-50, e.g. 53 becomes world-space
	/// UpRandom. Styles outside 1..7 change no velocity.
	/// </summary>
	private static void setStyleParticle(GameObject objPar, int style, int isRandomColor, int isRotate, int size, int number)
	{
		ParticleEmitter component = objPar.GetComponent<ParticleEmitter>();
		if (component == null)
		{
			return;
		}
		if (style > 0)
		{
			if (style > 50)
			{
				style -= 50;
				component.useWorldSpace = true;
			}
			switch (style)
			{
			case 1:
				component.rndVelocity = new Vector3(3f, 3f, 3f);
				break;
			case 2:
				component.worldVelocity = new Vector3(0f, 5f, 0f);
				break;
			case 3:
				component.rndVelocity = new Vector3(3f, 1f, 3f);
				component.worldVelocity = new Vector3(0f, 5f, 0f);
				break;
			case 4:
				component.worldVelocity = new Vector3(0f, -5f, 0f);
				break;
			case 5:
				component.rndVelocity = new Vector3(3f, 1f, 3f);
				component.worldVelocity = new Vector3(0f, -5f, 0f);
				break;
			case 6:
				component.rndVelocity = new Vector3(6f, 0f, 6f);
				break;
			case 7:
				component.rndVelocity = new Vector3(0f, 6f, 0f);
				break;
			}
		}
		if (isRandomColor > 0)
		{
			if (isRandomColor == 1)
			{
				// Requires a ParticleAnimator or this throws. Alpha 0.1 at both ends and 1 in
				// between fades particles in and out.
				Color[] array = new Color[5]
				{
					Color.magenta,
					Color.green,
					Color.red,
					Color.blue,
					Color.yellow
				};
				array[0].a = (array[4].a = 0.1f);
				array[1].a = (array[2].a = (array[3].a = 1f));
				objPar.GetComponent<ParticleAnimator>().colorAnimation = array;
			}
			else if (isRandomColor > 1)
			{
				Color color = new Color();
				switch (isRandomColor)
				{
				// Swaps in a Transparent/Diffuse material that keeps the current texture. Values
				// above 7 tint with default Color, which is all zero.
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
			// 10 degrees per unit, e.g. 3 gives 30.
			component.rndAngularVelocity = isRotate * 10;
		}
		if (size > 0)
		{
			// Integer halving, e.g. 5 gives min 2. Sizes of 1 or 2 keep min at 1.
			component.maxSize = size;
			if (size > 2)
			{
				component.minSize = size / 2;
			}
			else
			{
				component.minSize = 1f;
			}
		}
		if (number <= 0)
		{
			return;
		}
		// Emission is capped at 20, and min is half of it, e.g. 15 gives 7.
		if (number > 20)
		{
			number = 20;
		}
		component.maxEmission = number;
		if (number > 2)
		{
			component.minEmission = number / 2;
		}
		else
		{
			component.minEmission = 1f;
		}
	}

	/// <summary>
	/// For objects already created: no bone lookup or parenting. particle2 is styled only when
	/// particle is non-null.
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

	/// <summary>
	/// Returns null when the resource is missing or instantiation throws.
	/// </summary>
	private static GameObject loadObject(string path)
	{
		Debug.Log("loadObject " + path);
		try
		{
			GameObject gameObject = Object.Instantiate(Resources.Load(path), new Vector3(0f, 0f, 0f), Quaternion.Euler(0f, 0f, 0f)) as GameObject;
			if (gameObject != null)
			{
				return gameObject;
			}
		}
		catch (System.Exception)
		{
			Debug.Log("load Object error!!!!!");
		}
		return null;
	}

	/// <summary>
	/// Depth-first search. "joint1" matches any name containing it. When nothing is found, parent
	/// itself is returned, not null.
	/// </summary>
	public static Transform findBone(string name, Transform parent)
	{
		foreach (Transform item in parent)
		{
			if (item.name == name || (name == "joint1" && item.name.Contains(name)))
			{
				return item;
			}
			Transform transform = findBone2(name, item);
			// findBone2 returns its own argument on a miss, so the name is checked again.
			if (transform.name == name || (name == "joint1" && transform.name.Contains(name)))
			{
				return transform;
			}
		}
		Debug.Log("Didnt find bone " + name);
		return parent;
	}

	public static Transform findBone2(string name, Transform parent)
	{
		foreach (Transform item in parent)
		{
			if (item.name == name || (name == "joint1" && item.name.Contains(name)))
			{
				return item;
			}
			Transform transform = findBone2(name, item);
			if (transform.name == name || (name == "joint1" && transform.name.Contains(name)))
			{
				return transform;
			}
		}
		return parent;
	}
}
