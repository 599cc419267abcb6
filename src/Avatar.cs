using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

/// <summary>
/// A player character. The body is a copy of the gender's skeleton (GameData.objGender) onto which
/// the worn parts (listPart) and extra parts (flowers, food) are loaded a few per frame; the avatar
/// acts (isDone) once all are in. Money, levels, clan and name-label icons come from the server.
/// </summary>
public class Avatar : Base
{
	public static bool isOnlyRotateAva;
	public static sbyte[] idTitle;
	/// <summary>
	/// The actions the player owns; null until the server sends them.
	/// </summary>
	public static MyVector listMyAction;

	public MyVector listPart = new MyVector();
	private MyVector listPartPlus = new MyVector();
	private MyVector listHideType = new MyVector();
	private Dictionary<int, GameObject> listBonePart = new Dictionary<int, GameObject>();
	public SeriPart[] listDefaultCloth, listDefaultCloth2;
	private short idPartFood = -1;
	private bool isShowParticle = true;

	public Vector3 position;
	public float currentY;
	public bool isRayCast, isJoin, isBeingControl, isBeginAnim;

	public int money1, money2, money3, xp;
	public short myDanceLevel, myFarmLevel;
	public sbyte myDancePercentLevel, myFarmPercentLevel;
	public string Address = string.Empty;

	public short idClan = -1, idImgClan = -1;
	public sbyte permissionClan, positionInClan;
	public Image imgClan, imgRankClan, imgWeddingRing, imgVip;
	public int nameColor, chatColor;
	public NameScript nScript;
	public short[] idTabEmotion;
	public MyVector listEmotion = new MyVector();
	public short faceDefault, faceTextureDefault;

	// dance
	public int IDCouple = -1;
	public bool isPlay, isReady, isMissFinish;
	public sbyte state;
	public short nhip;
	public int score, scoreHeart;
	public GameObject circleDance, circleWaitRoom;
	public ChangeColorScript colorScript;

	private string infoFly;
	private float timeInfoFly;

	public void setMoveStandAction(int type)
	{
		base.setMoveStandAction((short)type);
	}

	// body

	/// <summary>
	/// Builds the body at position, facing FirstDirection when set. Parts load later, in update.
	/// </summary>
	public void createBody()
	{
		if (playerObj != null)
		{
			removeModel();
		}
		GameObject bone = GameData.objGender[gender == 1 ? GameData.BOY : GameData.GIRL];
		playerObj = bone != null ? (GameObject)Object.Instantiate(bone) : newSkeleton();
		playerObj.name = "Player " + ID;
		if (playerObj.animation == null)
		{
			playerObj.AddComponent<Animation>();
		}
		transform = playerObj.transform;
		transform.position = position;
		if (sizePlayer != Vector3.zero)
		{
			transform.localScale = sizePlayer;
		}
		lookRotation = transform.rotation;
		if (FirstDirection != -1)
		{
			setRotateAngle(FirstDirection);
		}
		seek = playerObj.AddComponent<Seeker>();
		if (Canvas.avatar == this)
		{
			playerObj.AddComponent<CollisionChar>().player = this;
		}
		Transform face = ParticleManager.findBone("face", transform);
		if (face != transform)
		{
			faceObj = face.gameObject;
			faceSkinRenderer = faceObj.GetComponent<SkinnedMeshRenderer>();
			faceRenderer = faceObj.renderer;
			blendshapeCount = faceSkinRenderer != null ? faceSkinRenderer.sharedMesh.blendShapeCount : 0;
			changeFace(faceDefault, faceTextureDefault);
		}
		createName();
		isLoadAllPart = false;
		isBeginAnim = false;
		currentAction = -1;
		if (!isShowModel)
		{
			setRenderers(playerObj, false);
		}
	}

	/// <summary>
	/// Before the skeletons are loaded: the bare bone chain Base.updatePosition walks.
	/// </summary>
	private static GameObject newSkeleton()
	{
		GameObject body = new GameObject();
		Transform parent = body.transform;
		string[] bones = { "root", "hip", "spine1", "spine2", "spine3", "neck", "head" };
		for (int i = 0; i < bones.Length; i++)
		{
			Transform t = new GameObject(bones[i]).transform;
			t.parent = parent;
			parent = t;
		}
		return body;
	}

	/// <summary>
	/// The floating name label, with the child objects NameScript lays out.
	/// </summary>
	private void createName()
	{
		GameObject label = new GameObject("NameChar " + ID);
		string[] child = { "iconClan", "iconRing", "iconVip", "rankClan", "nameOwner" };
		for (int i = 0; i < child.Length; i++)
		{
			new GameObject(child[i]).transform.parent = label.transform;
		}
		GameObject owner = label.transform.FindChild("nameOwner").gameObject;
		owner.AddComponent<MeshRenderer>();
		owner.AddComponent<TextMesh>();
		nScript = label.AddComponent<NameScript>();
		nScript.rootObj = playerObj;
		nScript.myName = name;
		nScript.highText = 15;
		nScript.iconClan = imgClan;
		nScript.iconRankClan = imgRankClan;
		nScript.iconRing = imgWeddingRing;
		nScript.iconVip = imgVip;
		setNameColor(nameColor);
		showHideName(!Main.HIDE_NAMECHAR && isShowModel);
	}

	public void showHideName(bool isShow)
	{
		if (nScript != null)
		{
			nScript.gameObject.SetActive(isShow);
		}
	}

	public void setNameColor(int color)
	{
		nameColor = color;
		TextMesh txt = nScript == null ? null : nScript.GetComponentInChildren<TextMesh>();
		if (txt != null && color != 0)
		{
			txt.renderer.material.color = new Color((color >> 16 & 255) / 255f, (color >> 8 & 255) / 255f, (color & 255) / 255f);
		}
	}

	/// <summary>
	/// Destroys the body and everything on it; the parts stay listed and load again with the next
	/// createBody.
	/// </summary>
	public void removeModel()
	{
		deleteParticleAction();
		deleteModels(listPart);
		deleteModels(listPartPlus);
		listBonePart.Clear();
		if (nScript != null)
		{
			Object.Destroy(nScript.gameObject);
			nScript = null;
		}
		if (playerObj != null)
		{
			Object.Destroy(playerObj);
		}
		playerObj = null;
		transform = null;
		headTransForm = hipTranForm = null;
		faceObj = null;
		faceRenderer = null;
		faceSkinRenderer = null;
		blendshapeCount = 0;
		isLoadAllPart = false;
		isBeginAnim = false;
		isDone = false;
	}

	public void removePlayer()
	{
		removeModel();
		desTroyCircleDance();
		desTroyCircleWaitRoom();
		chat = null;
	}

	public void hideModel()
	{
		setShowModel(false);
	}

	public void showModel()
	{
		setShowModel(true);
	}

	private void setShowModel(bool show)
	{
		isShowModel = show;
		if (playerObj != null)
		{
			setRenderers(playerObj, show);
		}
		showHideName(show && !Main.HIDE_NAMECHAR);
	}

	private static void setRenderers(GameObject obj, bool enabled)
	{
		foreach (Renderer r in obj.GetComponentsInChildren<Renderer>())
		{
			r.enabled = enabled;
		}
	}

	public void clearShadow()
	{
		Transform shadow = playerObj == null ? null : playerObj.transform.FindChild("shadow");
		if (shadow != null)
		{
			Object.Destroy(shadow.gameObject);
		}
	}

	/// <summary>
	/// Puts a particle texture on every renderer of the body (display avatars).
	/// </summary>
	public void changeTexture(int IDTexture)
	{
		byte[] data = Canvas.gamedata.getDataTexturePar(IDTexture);
		if (data == null || playerObj == null)
		{
			return;
		}
		Texture2D tex = new Texture2D(1, 1);
		tex.LoadImage(data);
		foreach (Renderer r in playerObj.GetComponentsInChildren<Renderer>())
		{
			r.material.mainTexture = tex;
		}
	}

	/// <summary>
	/// Binds the skinned meshes of obj to this skeleton's bones of the same names and parents it
	/// to the body.
	/// </summary>
	private void attach(GameObject obj)
	{
		foreach (SkinnedMeshRenderer smr in obj.GetComponentsInChildren<SkinnedMeshRenderer>())
		{
			Transform[] bones = smr.bones;
			for (int i = 0; i < bones.Length; i++)
			{
				if (bones[i] != null)
				{
					bones[i] = ParticleManager.findBone(bones[i].name, transform);
				}
			}
			smr.bones = bones;
			if (smr.rootBone != null)
			{
				smr.rootBone = ParticleManager.findBone(smr.rootBone.name, transform);
			}
		}
		obj.transform.parent = transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localRotation = Quaternion.identity;
		if (!isShowModel)
		{
			setRenderers(obj, false);
		}
	}

	/// <summary>
	/// Attaches an extra object to the skeleton under the key ID, replacing the one held there.
	/// </summary>
	public void AddEquipment2(ref GameObject obj, string name, int zOrder, int ID)
	{
		if (obj == null || playerObj == null)
		{
			return;
		}
		GameObject old;
		if (listBonePart.TryGetValue(ID, out old) && old != null && old != obj)
		{
			Object.Destroy(old);
		}
		obj.name = name;
		attach(obj);
		listBonePart[ID] = obj;
	}

	/// <summary>
	/// Forgets the object under key ID; the caller destroys it.
	/// </summary>
	public void removeBonePart(int ID)
	{
		listBonePart.Remove(ID);
	}

	// parts

	public void addSeri(SeriPart seri)
	{
		listPart.addElement(seri);
		isLoadAllPart = false;
	}

	/// <summary>
	/// A part from the server takes the place of the worn part of the same zOrder.
	/// </summary>
	public void addSeriPartFromSv(SeriPart seri)
	{
		for (int i = listPart.size() - 1; i >= 0; i--)
		{
			SeriPart s = (SeriPart)listPart.elementAt(i);
			if (s.zOrder == seri.zOrder)
			{
				s.deleteModel();
				listPart.removeElementAt(i);
			}
		}
		addSeri(seri);
	}

	public void addNewSeriPart(ItemPart part)
	{
		SeriPart seri = new SeriPart(part.ID, part.zOrder);
		seri.sub_Cmd = 1;
		addSeriPartFromSv(seri);
	}

	/// <summary>
	/// An extra part shown over the worn ones; it is not part of listPart, so it is neither sent
	/// nor recorded.
	/// </summary>
	public void addSeriPlus(SeriPart seri)
	{
		listPartPlus.addElement(seri);
		isLoadAllPart = false;
	}

	public void deletePart(sbyte sub_Cmd, short idPart, sbyte zOrder)
	{
		if (!deletePart(listPartPlus, sub_Cmd, idPart, zOrder))
		{
			deletePart(listPart, sub_Cmd, idPart, zOrder);
		}
	}

	private static bool deletePart(MyVector list, sbyte sub_Cmd, short idPart, sbyte zOrder)
	{
		for (int i = 0; i < list.size(); i++)
		{
			SeriPart s = (SeriPart)list.elementAt(i);
			if (s.sub_Cmd == sub_Cmd && s.idPart == idPart && s.zOrder == zOrder)
			{
				s.deleteModel();
				list.removeElementAt(i);
				return true;
			}
		}
		return false;
	}

	public void removePartAll()
	{
		deleteModels(listPart);
		listPart.removeAllElements();
		isLoadAllPart = false;
	}

	/// <summary>
	/// Drops every part model so each is loaded again.
	/// </summary>
	public void removeModelPartAll()
	{
		deleteModels(listPart);
		deleteModels(listPartPlus);
		isLoadAllPart = false;
	}

	private static void deleteModels(MyVector list)
	{
		for (int i = 0; i < list.size(); i++)
		{
			((SeriPart)list.elementAt(i)).deleteModel();
		}
	}

	public SeriPart getSeriByID(short idPart)
	{
		for (int i = 0; i < listPart.size(); i++)
		{
			SeriPart s = (SeriPart)listPart.elementAt(i);
			if (s.idPart == idPart)
			{
				return s;
			}
		}
		return null;
	}

	public void hidePart(sbyte zOrder)
	{
		if (!isHideType(zOrder))
		{
			listHideType.addElement(zOrder);
		}
		refreshParts();
	}

	public void showPart(sbyte zOrder)
	{
		listHideType.removeElement(zOrder);
		refreshParts();
	}

	private bool isHideType(sbyte zOrder)
	{
		for (int i = 0; i < listHideType.size(); i++)
		{
			if ((sbyte)listHideType.elementAt(i) == zOrder)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// A part is hidden when its zOrder is hidden or another worn part covers that type
	/// (GameData.GetClotherPart, a dress covering the trousers).
	/// </summary>
	private bool isHidden(SeriPart s)
	{
		if (isHideType(s.zOrder))
		{
			return true;
		}
		for (int i = 0; i < listPart.size(); i++)
		{
			SeriPart o = (SeriPart)listPart.elementAt(i);
			ClothesPart cp = o == s ? null : GameData.GetClotherPart(o.idPart);
			if (cp != null && System.Array.IndexOf(cp.listType, s.zOrder) >= 0)
			{
				return true;
			}
		}
		return false;
	}

	private void refreshParts()
	{
		for (int k = 0; k < 2; k++)
		{
			MyVector list = k == 0 ? listPart : listPartPlus;
			for (int i = 0; i < list.size(); i++)
			{
				SeriPart s = (SeriPart)list.elementAt(i);
				bool show = !isHidden(s);
				if (s.obj != null)
				{
					s.obj.SetActive(show);
				}
				if (s.objComponent != null)
				{
					s.objComponent.SetActive(show);
				}
			}
		}
	}

	public void addPartFood(short idPart)
	{
		if (idPartFood == idPart)
		{
			return;
		}
		removePartFood();
		idPartFood = idPart;
		SeriPart seri = new SeriPart(idPart);
		seri.sub_Cmd = 1;
		addSeriPlus(seri);
	}

	public void removePartFood()
	{
		for (int i = listPartPlus.size() - 1; idPartFood != -1 && i >= 0; i--)
		{
			SeriPart s = (SeriPart)listPartPlus.elementAt(i);
			if (s.idPart == idPartFood)
			{
				s.deleteModel();
				listPartPlus.removeElementAt(i);
			}
		}
		idPartFood = -1;
	}

	public void setDefaultCloth(SeriPart[] listCloth, SeriPart[] listCloth2)
	{
		listDefaultCloth = listCloth;
		listDefaultCloth2 = listCloth2;
	}

	public void updateLoadObject()
	{
		updateLoadObject(true);
	}

	/// <summary>
	/// showParticle false leaves out the parts' effects (display avatars with their own texture).
	/// </summary>
	public void updateLoadObject(bool showParticle)
	{
		isShowParticle = showParticle;
		loadObject();
	}

	/// <summary>
	/// Other avatars share the per-frame load budget of Load.canLoadPlayer. Once every part is in,
	/// the stand clip starts (isBeginAnim) and the effects follow their bones.
	/// </summary>
	private void loadObject()
	{
		if (playerObj == null)
		{
			return;
		}
		if (!isLoadAllPart)
		{
			if (Canvas.avatar != this && !Load.canLoadPlayer())
			{
				return;
			}
			Load.numPlayerLoad++;
			bool all = loadParts(listPart);
			isLoadAllPart = loadParts(listPartPlus) && all;
			if (!isLoadAllPart)
			{
				return;
			}
			refreshParts();
		}
		if (!isBeginAnim)
		{
			isBeginAnim = true;
			currentAction = -1;
		}
		for (int k = 0; k < 2 && isShowParticle; k++)
		{
			MyVector list = k == 0 ? listPart : listPartPlus;
			for (int i = 0; i < list.size(); i++)
			{
				MyVector pars = ((SeriPart)list.elementAt(i)).listPartical;
				for (int j = 0; j < pars.size(); j++)
				{
					ParticalObj par = (ParticalObj)pars.elementAt(j);
					if (!par.isLoad)
					{
						par.loadParticle();
					}
					par.updatePosition();
				}
			}
		}
	}

	/// <summary>
	/// Fetches the models of the parts not yet in (bundle sub_Cmd, named by idData and
	/// idDataComponent). A part unknown to the catalogue counts as in. True when all are in.
	/// </summary>
	private bool loadParts(MyVector list)
	{
		bool all = true;
		for (int i = 0; i < list.size(); i++)
		{
			SeriPart s = (SeriPart)list.elementAt(i);
			if (s.isGet)
			{
				continue;
			}
			ItemPart p = GameData.listPart == null ? null : GameData.getPart(s.idPart);
			if (p == null)
			{
				s.isGet = true;
				continue;
			}
			if (s.obj == null && p.idData > 0)
			{
				s.obj = LoadAssetFromBundle.main.getObjectBytes(s.sub_Cmd, p.idData + string.Empty, p.idData + string.Empty);
			}
			if (s.objComponent == null && p.idDataComponent > 0)
			{
				s.objComponent = LoadAssetFromBundle.main.getObjectBytes(s.sub_Cmd, p.idDataComponent + string.Empty, p.idDataComponent + string.Empty);
			}
			if ((p.idData > 0 && s.obj == null) || (p.idDataComponent > 0 && s.objComponent == null))
			{
				all = false;
				continue;
			}
			if (s.obj != null)
			{
				attach(s.obj);
			}
			if (s.objComponent != null)
			{
				attach(s.objComponent);
			}
			s.isGet = true;
			ClothesPart face = GameData.GetFaceInfoPart(p.ID);
			if (face != null)
			{
				changeFace(face.IDface, face.IDtextureFace);
			}
			s.deleteParticle();
			for (int j = 0; p.partical != null && j < p.partical.Length; j++)
			{
				addParticle(s, p.partical[j], (sbyte)(j + 1));
			}
			for (int j = 0; s.particalUpgrade != null && j < s.particalUpgrade.Length; j++)
			{
				addParticle(s, s.particalUpgrade[j], 0);
			}
		}
		return all;
	}

	private void addParticle(SeriPart s, ParticalInfo info, sbyte type)
	{
		if (info == null || info.ID <= 0)
		{
			return;
		}
		ParticalObj par = new ParticalObj(info.ID);
		par.type = type;
		par.IDImg = info.IDImg;
		par.style = info.style;
		par.color = info.color;
		par.rotation = info.rotation;
		par.size = info.size;
		par.count = info.count;
		par.typePar = info.typePar;
		par.setParent(playerObj);
		s.listPartical.addElement(par);
	}

	// animation

	/// <summary>
	/// speed is the clip's target duration in seconds; 0 keeps its own speed.
	/// </summary>
	public void AddClip(AnimationClip clip, string name, float speed)
	{
		if (playerObj == null)
		{
			return;
		}
		playerObj.animation.AddClip(clip, name);
		playerObj.animation[name].speed = speed != 0 ? playerObj.animation[name].length / speed : 1;
	}

	public void removeAllAnim()
	{
		if (playerObj == null)
		{
			return;
		}
		List<string> names = new List<string>();
		foreach (AnimationState st in playerObj.animation)
		{
			names.Add(st.name);
		}
		for (int i = 0; i < names.Count; i++)
		{
			playerObj.animation.RemoveClip(names[i]);
		}
		currentAction = -1;
	}

	public void playActionLookClothes(short act)
	{
		lastAction = -1;
		action = act;
		currentAction = -1;
	}

	/// <summary>
	/// Asks the server to play an action; it comes back through GameScr.onAction.
	/// </summary>
	public void doFeelingAction(short act)
	{
		ParkService.gI().doAction(act, -1);
	}

	/// <summary>
	/// Plays the level-up effect on the body; a level-up lasts 5 s, other effects time seconds.
	/// </summary>
	public void CreateLevelUpParticle(int time, int num, int type, bool is11, int typeTime)
	{
		if (playerObj == null)
		{
			return;
		}
		GameObject obj = Main.loadmap("Particle/lvUp" + (type == 2 ? 2 : 1));
		if (obj == null)
		{
			return;
		}
		obj.transform.position = playerObj.transform.position;
		obj.transform.parent = playerObj.transform;
		Object.Destroy(obj, is11 || typeTime != 0 || time <= 0 ? 5f : time);
	}

	public void addInfoFly(string info)
	{
		infoFly = info;
		timeInfoFly = 0;
	}

	// dance circles

	public void createCirleDance()
	{
		desTroyCircleDance();
		circleDance = Main.loadmap("Avatar/circleDance");
		if (circleDance == null)
		{
			return;
		}
		colorScript = circleDance.GetComponent<ChangeColorScript>();
		if (colorScript == null)
		{
			colorScript = circleDance.AddComponent<ChangeColorScript>();
		}
		colorScript.target = transform;
		if (transform != null)
		{
			circleDance.transform.position = transform.position;
		}
	}

	public void desTroyCircleDance()
	{
		if (circleDance != null)
		{
			Object.Destroy(circleDance);
		}
		circleDance = null;
		colorScript = null;
	}

	public void desTroyCircleWaitRoom()
	{
		if (circleWaitRoom != null)
		{
			Object.Destroy(circleWaitRoom);
		}
		circleWaitRoom = null;
	}

	// position

	/// <summary>
	/// Casts down from 50 units above pos; false when nothing is below.
	/// </summary>
	private static bool rayDown(Vector3 pos, out float y)
	{
		RaycastHit hit;
		y = pos.y;
		if (Physics.Raycast(new Ray(pos + Vector3.up * 50f, Vector3.down), out hit, 1000f))
		{
			y = hit.point.y;
			return true;
		}
		return false;
	}

	public static Vector3 getRayCastToY(Vector3 pos)
	{
		float y;
		rayDown(pos, out y);
		pos.y = y;
		return pos;
	}

	/// <summary>
	/// currentY is left as it is when there is no ground below.
	/// </summary>
	public void RayCastToY()
	{
		float y;
		if (transform != null && rayDown(transform.position, out y))
		{
			currentY = y;
		}
		isRayCast = true;
	}

	public void RayCastToCollision()
	{
		float y;
		if (transform != null && rayDown(transform.position, out y))
		{
			transform.position = new Vector3(transform.position.x, y, transform.position.z);
		}
	}

	public void setPosFirtTimeJoin()
	{
		if (transform == null)
		{
			return;
		}
		setPosition(getRayCastToY(position));
		if (FirstDirection != -1)
		{
			setRotateAngle(FirstDirection);
		}
	}

	// update

	public override void update()
	{
		loadObject();
		if (!isDone && isLoadAllPart)
		{
			isDone = true;
		}
		// Base never applies the set an avatar starts on (0), so it gets that set's speed here.
		if (v == 0 && CUR_ID_MOVE_STAND < ActionManager.listActionDefault.size())
		{
			v = ((ActionDefault)ActionManager.listActionDefault.elementAt(CUR_ID_MOVE_STAND)).v;
		}
		base.update();
		if (chat != null && !chat.update())
		{
			chat = null;
		}
		if (!isDone || transform == null)
		{
			return;
		}
		if (!isRayCast && !isBeingControl)
		{
			currentY = transform.position.y;
			RayCastToY();
			transform.position = new Vector3(transform.position.x, currentY, transform.position.z);
		}
		walk();
		updateFace();
		if (infoFly != null)
		{
			timeInfoFly += Time.deltaTime;
			if (timeInfoFly > 2f)
			{
				infoFly = null;
			}
		}
	}

	/// <summary>
	/// Steps v units a frame toward the current waypoint (posTemp) or target (posTo) on the
	/// ground, then turns the body toward lookRotation. Seated, display and standing-up avatars
	/// don't step.
	/// </summary>
	private void walk()
	{
		if (isBeingControl || isOnActionItem)
		{
			return;
		}
		Vector2 to = posTemp != null && posTemp.pos != Vector2.zero ? posTemp.pos : (posTo != null ? posTo.pos : Vector2.zero);
		if (action == MOVE_ACTION_CURRENT && timeStartRun == 0 && to != Vector2.zero)
		{
			Vector3 target = new Vector3(to.x, transform.position.y, to.y);
			setFirDirect(target, false);
			Vector3 p = Vector3.MoveTowards(transform.position, target, v);
			float y;
			if (!isSwimming() && !isFlying() && rayDown(p, out y))
			{
				p.y = y;
			}
			transform.position = p;
		}
		transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, 0.3f);
	}

	public override void paint(MyGraphics g)
	{
		if (chat != null && isShowModel)
		{
			chat.paint(g, xTop, yTop);
		}
		if (subMenu != null && isShowModel)
		{
			subMenu.paint(g, xTop, yTop);
		}
		if (infoFly != null && isShowModel)
		{
			Canvas.normalWhiteFont.drawString(g, infoFly, xTop, yTop - 20 - (int)(timeInfoFly * 20f), 2);
		}
	}

	// money, emotions, own actions

	public void AddMoney(sbyte type, int add)
	{
		if (type == 1)
		{
			money1 += add;
		}
		else if (type == 2)
		{
			money2 += add;
		}
		else if (type == 3)
		{
			money3 += add;
		}
	}

	/// <summary>
	/// Lists every emoticon of the owned tabs (idTabEmotion).
	/// </summary>
	public void updateListEmotion()
	{
		listEmotion.removeAllElements();
		for (int i = 0; idTabEmotion != null && i < idTabEmotion.Length; i++)
		{
			EmotionTab tab = GameData.listEmotionTab == null ? null : GameData.getEmotionTab(idTabEmotion[i]);
			for (int j = 0; tab != null && tab.listEmotionID != null && j < tab.listEmotionID.Length; j++)
			{
				EmoInfo emo = new EmoInfo();
				emo.id = tab.listEmotionID[j];
				listEmotion.addElement(emo);
			}
		}
	}

	public static MyVector getListMyAction()
	{
		return listMyAction;
	}

	public static void setMyAction(MyVector list)
	{
		listMyAction = list;
	}

	public static void onListMyAction(MyVector list)
	{
		listMyAction = list;
	}

	/// <summary>
	/// An action already owned takes the new count.
	/// </summary>
	public static void addListMyAction(MyVector list)
	{
		if (listMyAction == null)
		{
			listMyAction = new MyVector();
		}
		for (int i = 0; i < list.size(); i++)
		{
			MyActionInfo item = (MyActionInfo)list.elementAt(i);
			MyActionInfo old = getMyAction(item.IDAction);
			if (old != null)
			{
				old.count = item.count;
				old.isFree = item.isFree;
			}
			else
			{
				listMyAction.addElement(item);
			}
		}
	}

	public static void removeListMyAction(MyVector list)
	{
		for (int i = 0; listMyAction != null && i < list.size(); i++)
		{
			MyActionInfo old = getMyAction(((MyActionInfo)list.elementAt(i)).IDAction);
			if (old != null)
			{
				listMyAction.removeElement(old);
			}
		}
	}

	private static MyActionInfo getMyAction(short IDAction)
	{
		for (int i = 0; i < listMyAction.size(); i++)
		{
			MyActionInfo item = (MyActionInfo)listMyAction.elementAt(i);
			if (item.IDAction == IDAction)
			{
				return item;
			}
		}
		return null;
	}
}
