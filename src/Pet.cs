using UnityEngine;

/// <summary>
/// A player's pet in the scene, kept in PetManager.listPet. Its model is the PetInfo model of its
/// kind. It stands with ACT_STAND, walks to the point the server gives (onMove) with ACT_MOVE at v
/// units a frame, and plays each action's pet clip (PetActionInfo.IDAnim).
/// </summary>
public class Pet
{
	public short ID;
	public int IDPlayer;
	public short IDinfo;
	public string name = string.Empty;
	public short IDtexture;
	public short IDParticle;
	public float size = 1f;
	public float v = 1f;
	public sbyte typeMove;
	public short ACT_STAND;
	public short ACT_MOVE;
	public bool isUse;
	public Vector3 position;
	public MyVector listInfo = new MyVector();
	public GameObject modelObj;
	public short action;
	public short curAction = -1;
	public int xHip, yHip;
	/// <summary>
	/// False while the position still has to be dropped onto the ground.
	/// </summary>
	public bool isRayCast;
	public bool isMove;
	/// <summary>
	/// The avatar or pet this pet follows (PetManager.onFollowChar, onFollowPet), if any.
	/// </summary>
	public Avatar avatarFollow;
	public Pet petFollow;
	public sbyte typeFollow;
	public short timeStop;
	public short timeInteract;
	private Vector3 posTo;

	public void loadModel()
	{
		if (modelObj != null)
		{
			return;
		}
		PetInfo info = PetManager.getPetInfo(IDinfo);
		if (info == null || info.IDmodel < 1)
		{
			return;
		}
		modelObj = LoadAssetFromBundle.main.getObjectBytes(-4, info.IDmodel + string.Empty, info.IDmodel + string.Empty);
		if (modelObj == null)
		{
			return;
		}
		modelObj.name = "Pet_" + IDPlayer + "_" + ID;
		modelObj.transform.localScale = new Vector3(size, size, size);
		modelObj.transform.position = position;
		curAction = -1;
	}

	/// <summary>
	/// Loads the model when it can, snaps it to the ground once, walks towards the target and
	/// keeps the current action's clip playing. A cleared curAction restarts it with ACT_STAND or
	/// ACT_MOVE.
	/// </summary>
	public void update()
	{
		loadModel();
		if (modelObj == null)
		{
			return;
		}
		if (!isRayCast)
		{
			setPosition(Load.RayCastToY(position));
			isRayCast = true;
		}
		updateFollow();
		if (isMove)
		{
			Vector3 to = new Vector3(posTo.x, position.y, posTo.z);
			if (Vector3.Distance(position, to) <= v)
			{
				isMove = false;
				action = ACT_STAND;
				setPosition(to);
			}
			else
			{
				modelObj.transform.LookAt(to);
				setPosition(Vector3.MoveTowards(position, to, v));
			}
		}
		if (curAction == -1)
		{
			action = isMove ? ACT_MOVE : ACT_STAND;
		}
		playAction();
		updatePosition();
	}

	/// <summary>
	/// A following pet walks after its target when farther than PetManager.distanceFollow and
	/// stops within distanceStop of it.
	/// </summary>
	private void updateFollow()
	{
		Vector3 target;
		if (avatarFollow != null && avatarFollow.transform != null)
		{
			target = avatarFollow.transform.position;
		}
		else if (petFollow != null && petFollow.modelObj != null)
		{
			target = petFollow.position;
		}
		else
		{
			return;
		}
		float dis = Vector2.Distance(new Vector2(position.x, position.z), new Vector2(target.x, target.z));
		if (dis > PetManager.distanceFollow)
		{
			posTo = target;
			isMove = true;
			action = ACT_MOVE;
		}
		else if (isMove && dis <= PetManager.distanceStop)
		{
			isMove = false;
			action = ACT_STAND;
		}
	}

	/// <summary>
	/// Screen position of the model for touch tests, in the same scale as Base.
	/// </summary>
	public void updatePosition()
	{
		if (modelObj == null || Camera.main == null)
		{
			return;
		}
		Vector3 p = Camera.main.WorldToScreenPoint(modelObj.transform.position);
		xHip = (int)ScaleGUI.scaleX(p.x);
		yHip = (int)ScaleGUI.scaleX(Screen.height - p.y);
	}

	/// <summary>
	/// Cross-fades to the clip of action when it changed; an action without a pet clip is ignored.
	/// </summary>
	public void playAction()
	{
		if (curAction == action || modelObj == null || modelObj.animation == null)
		{
			return;
		}
		PetActionInfo info = PetManager.getPetActionInfo(action);
		curAction = action;
		if (info != null && info.IDAnim != string.Empty && modelObj.animation.GetClip(info.IDAnim))
		{
			modelObj.animation.CrossFade(info.IDAnim);
		}
	}

	/// <summary>
	/// The server moves the pet to pos playing moveAction on the way; it stands again on arrival.
	/// </summary>
	public void onMove(sbyte typeMove, short moveAction, Vector3 pos)
	{
		this.typeMove = typeMove;
		posTo = pos;
		action = moveAction;
		isMove = true;
	}

	/// <summary>
	/// Plays the pet clip of the owner's action from the owner's clip time, so both stay in step.
	/// </summary>
	public void syncAnimFollowMainChar(short ownerAction, float time)
	{
		PetActionInfo info = PetManager.getPetActionInfo(ownerAction);
		if (info == null || modelObj == null || modelObj.animation == null || info.IDAnim == string.Empty || !modelObj.animation.GetClip(info.IDAnim))
		{
			return;
		}
		action = curAction = ownerAction;
		modelObj.animation.CrossFade(info.IDAnim);
		modelObj.animation[info.IDAnim].time = time;
	}

	/// <summary>
	/// Stops any walk and stands where it is.
	/// </summary>
	public void resetPos()
	{
		isMove = false;
		action = ACT_STAND;
	}

	public void setPosition(Vector3 pos)
	{
		position = pos;
		if (modelObj != null)
		{
			modelObj.transform.position = pos;
		}
	}

	/// <summary>
	/// Destroys the model so it is built again from the current fields, its position dropped again.
	/// </summary>
	public void deleteData()
	{
		if (modelObj != null)
		{
			Object.Destroy(modelObj);
		}
		modelObj = null;
		isMove = false;
		isRayCast = false;
		curAction = -1;
		listInfo.removeAllElements();
	}
}
