/*
 * Places a server-described object in the 3D scene and drives its behaviour each frame. The model
 * is loaded on demand from asset bundle group -4: `update()` calls `loadModel()` every frame until
 * a model comes back. Once loaded, the model is named, scaled, tagged, and registered as a seat
 * through `Load.addChair`. What `update()` does next depends on `type`: map items stop after
 * loading, and catch types check the main avatar's distance, with type 2 also walking through
 * `listMove`. Interact objects instead time their animation and send a reset action once it ends.
 * `playAnim`, `stopAnim` and `update` share the `isStartPlayAnim` and `timePlayAnim` state, and
 * `destroy()` unseats every avatar on the object's seat before removing the model.
 */
using System;
using UnityEngine;

public class DynamicObject
{
	public DynamicObject()
	{
	}

	/// <summary>
	/// `sizeModel1` arrives in tenths, so 15 becomes a scale of 1.5.
	/// </summary>
	public DynamicObject(int ID1, sbyte type1, short IDmodel1, sbyte sizeModel1, Vector3 pos)
	{
		Out.Log(string.Concat(new object[]
		{
			"Add DynamicObject ",
			ID1,
			" type ",
			type1,
			" IDmodel ",
			IDmodel1,
			" pos ",
			pos,
			" size ",
			sizeModel1
		}));
		this.ID = ID1;
		this.type = type1;
		this.IDmodel = IDmodel1;
		// A value of 10 gives 1, and 0 or less gives a non-positive size; `loadModel` and
		// `setSize` leave the model's scale unchanged in both cases.
		this.sizeModel = sizeModel1 / 10f;
		this.position = pos;
	}

	/// <summary>
	/// Constructor for moving objects; `listMove1` must be non-null because its `size()` is logged
	/// before anything else.
	/// </summary>
	public DynamicObject(int ID1, sbyte type1, short IDmodel1, sbyte sizeModel1, Vector3 pos, bool isRandomMoveObj1, short v1, MyVector listMove1)
	{
		Out.Log(string.Concat(new object[]
		{
			"Add DynamicObject ",
			ID1,
			" type ",
			type1,
			" IDmodel ",
			IDmodel1,
			" pos ",
			pos,
			" sizeModel1 ",
			sizeModel1,
			" v ",
			v1,
			" listmove ",
			listMove1.size()
		}));
		this.ID = ID1;
		this.type = type1;
		this.IDmodel = IDmodel1;
		this.sizeModel = sizeModel1 / 10f;
		this.position = pos;
		this.isRandomMoveObj = isRandomMoveObj1;
		// `v1` is in thousandths, so 50 gives a per-frame lerp fraction of 0.05; zero or negative
		// keeps the default 0.01.
		if (v1 > 0)
		{
			this.v = v1 / 1000f;
		}
		this.listMove = listMove1;
	}

	/// <summary>
	/// Returns at once if `IDmodel` is below 1 or a model is already held. When the bundle call
	/// returns null, `modelObj` stays null and the next `update()` tries again.
	/// </summary>
	public void loadModel()
	{
		if (this.IDmodel < 1 || this.modelObj != null)
		{
			return;
		}
		if (this.LoadModelNOW)
		{
			this.modelObj = LoadAssetFromBundle.main.getObjectBytesNOW(-4, string.Empty + this.IDmodel);
		}
		else
		{
			this.modelObj = LoadAssetFromBundle.main.getObjectBytes(-4, string.Empty + this.IDmodel, string.Empty + this.IDmodel);
		}
		if (this.modelObj != null)
		{
			// Below graphics level 3, particle components are removed from the loaded model.
			if (SettingPopup.realLevelGraphics < 3)
			{
				ParticleSystem[] particleSystems = this.modelObj.GetComponentsInChildren<ParticleSystem>();
				for (int i = 0; i < particleSystems.Length; i++)
				{
					UnityEngine.Object.Destroy(particleSystems[i]);
				}
				ParticleRenderer[] particleRenderers = this.modelObj.GetComponentsInChildren<ParticleRenderer>();
				for (int j = 0; j < particleRenderers.Length; j++)
				{
					UnityEngine.Object.Destroy(particleRenderers[j]);
				}
			}
			// IDs from 1000000000 up, and interact objects, are named by the bare ID; ID 7 of
			// another type becomes "Dynamic_Obj_7".
			if (this.ID >= 1000000000 || this.type == Type_ActionInteract)
			{
				this.modelObj.name = string.Empty + this.ID;
			}
			else
			{
				this.modelObj.name = "Dynamic_Obj_" + this.ID;
			}
			// A size of 1 or less than or equal to 0 leaves the model's own scale.
			if (this.sizeModel > 0f && this.sizeModel != 1f)
			{
				this.modelObj.transform.localScale = new Vector3(this.sizeModel, this.sizeModel, this.sizeModel);
			}
			// The stored `position` is replaced by the `RayCastToY` result so the field matches
			// where the model is placed.
			this.position = Load.RayCastToY(this.position);
			this.modelObj.transform.position = this.position;
			this.modelObj.layer = 13;
			// Interact objects are tagged "ActionItem" before `addChair` so they take its
			// "ActionItem" branch. High IDs get "Interact" and no seat. Any other object keeps the
			// tag it came with, which `addChair` then reads.
			if (this.type == Type_ActionInteract)
			{
				this.modelObj.tag = "ActionItem";
				this.addChair();
			}
			else if (this.ID >= 1000000000)
			{
				this.modelObj.tag = "Interact";
			}
			else
			{
				this.addChair();
			}
			this.isLoadModel = true;
			this.listAnim = this.modelObj.GetComponentsInChildren<Animation>();
			// `timeAnimRun` starts as the default clip's length and is overridden by the "run"
			// clip when one exists. `isLoopAnim` is only updated when a "run" clip exists.
			if (this.type == Type_ActionInteract)
			{
				this.stopAnim();
				if (this.modelObj.animation != null)
				{
					if (this.modelObj.animation.GetClip("idle"))
					{
						this.modelObj.animation.CrossFade("idle");
					}
					if (this.modelObj.animation.clip != null)
					{
						this.timeAnimRun = this.modelObj.animation.clip.length;
					}
					if (this.modelObj.animation.GetClip("run"))
					{
						this.timeAnimRun = this.modelObj.animation.GetClip("run").length;
						if (this.modelObj.animation.GetClip("run").wrapMode == WrapMode.Loop)
						{
							this.isLoopAnim = true;
						}
						else
						{
							this.isLoopAnim = false;
						}
					}
				}
			}
			// `isHaveAnim` becomes true if any `Animation` has a default clip; `playAnim` and both
			// timers in `update` need it.
			if (this.listAnim != null && this.listAnim.Length > 0)
			{
				for (int k = 0; k < this.listAnim.Length; k++)
				{
					if (this.listAnim[k].clip != null)
					{
						this.isHaveAnim = true;
						break;
					}
				}
			}
			Load.scanItem(this.modelObj);
			DownloadObjDynamic downloadObjDynamic = this.modelObj.GetComponent<DownloadObjDynamic>();
			// Only a `DownloadObjDynamic` of type 1 with a non-zero texture ID swaps the texture.
			if (downloadObjDynamic != null && downloadObjDynamic.type == 1)
			{
				this.IDtexture = (short)downloadObjDynamic.ID;
				this.versionTexture = (short)downloadObjDynamic.version;
				if (this.IDtexture != 0)
				{
					this.setTexture(GameData.getTextureDynamic(this.IDtexture, this.versionTexture));
				}
			}
		}
	}

	/// <summary>
	/// With a non-empty `askInfo` and an "AnimObj/posS0" child, the object registers as a type 1
	/// "Dynamic_Chair" that uses `actionInteract`. Otherwise the tag picks the seat type and
	/// action. A tag that matches nothing registers no seat, leaving `idChair` at -1.
	/// </summary>
	public void addChair()
	{
		if (this.modelObj == null)
		{
			return;
		}
		if (this.askInfo != string.Empty && this.modelObj.transform.Find("AnimObj/posS0") != null)
		{
			this.modelObj.tag = "ActionItem";
			this.idChair = this.modelObj.transform.GetInstanceID();
			Load.addChair(1, "Dynamic_Chair", this.actionInteract, this.idChair, 1, this.modelObj, this.ID);
		}
		else
		{
			// Seat table: "chair" gives type 1 `SIT`; "chairForward", "ghe2" and "ghe3" give type
			// 2 `SIT`; "ghebar" gives type 1 `GHE_CAO`; "giuong1" gives type 1 `NAM_GIUONG`;
			// "giuong2" gives type 2 `NAM_GIUONG`; "ActionItem" gives type 1 with
			// `actionInteract`.
			int type = 1;
			short action = Base.SIT;
			string tag = this.modelObj.tag;
			bool isSeat = false;
			if (tag == "chair")
			{
				isSeat = true;
			}
			if (tag == "chairForward" || tag == "ghe2")
			{
				type = 2;
				isSeat = true;
			}
			else if (tag == "ghe3")
			{
				type = 2;
				isSeat = true;
			}
			else if (tag == "ghebar")
			{
				isSeat = true;
				action = Base.GHE_CAO;
			}
			else if (tag == "giuong1")
			{
				isSeat = true;
				action = Base.NAM_GIUONG;
			}
			else if (tag == "giuong2")
			{
				type = 2;
				isSeat = true;
				action = Base.NAM_GIUONG;
			}
			else if (tag == "ActionItem")
			{
				isSeat = true;
				action = this.actionInteract;
			}
			if (isSeat)
			{
				// The transform's instance ID is the key that `Load.getChairObj` and `destroy` use
				// to find this seat.
				this.idChair = this.modelObj.transform.GetInstanceID();
				Load.addChair(type, tag, action, this.idChair, type, this.modelObj, this.ID);
			}
		}
	}

	/// <summary>
	/// Unlike `loadModel`, this does not pass the position through `RayCastToY`.
	/// </summary>
	public void setPosition(Vector3 pos)
	{
		this.position = pos;
		if (this.modelObj != null)
		{
			this.modelObj.transform.position = this.position;
		}
	}

	/// <summary>
	/// `size` is used directly, not in tenths; 1 or a value at or below 0 leaves the current
	/// `localScale` in place.
	/// </summary>
	public void setSize(float size)
	{
		this.sizeModel = size;
		if (this.modelObj != null && this.sizeModel > 0f && this.sizeModel != 1f)
		{
			this.modelObj.transform.localScale = new Vector3(this.sizeModel, this.sizeModel, this.sizeModel);
		}
	}

	public void update()
	{
		this.loadModel();
		// Map items do nothing per frame beyond loading.
		if (this.type == Type_MapItem)
		{
			return;
		}
		if (this.IDmodel < 1 || this.modelObj == null)
		{
			return;
		}
		if (this.type != Type_ActionInteract)
		{
			if (this.type == Type_CatchMove)
			{
				this.updateMove();
			}
			this.checkHitMainChar();
		}
		else
		{
			// A non-looping animation is stopped once the accumulated time passes the clip length;
			// a 2.5 s "run" clip stops after 2.5 s of frames. If the main avatar sits on this
			// object's seat, an action of -1 is sent and the avatar waits.
			if (this.isStartPlayAnim && !this.isLoopAnim && this.isHaveAnim)
			{
				this.timePlayAnim += Time.deltaTime;
				if (this.timePlayAnim > this.timeAnimRun)
				{
					this.stopAnim();
					this.timePlayAnim = 0f;
					if (this.idChair != -1)
					{
						ChairObj chairObj = Load.getChairObj(this.idChair);
						if (chairObj != null && Canvas.avatar.IDChair == chairObj.ID)
						{
							this.isStartPlayAnim = false;
							Out.Log("RESET Interact dynamic obj!");
							ParkService.gI().setAction(Canvas.avatar.IDChair, Canvas.avatar.indexChair, -1f, new Vector2(Canvas.avatar.xToWait, Canvas.avatar.yToWait));
							Canvas.avatar.isWaitChair = true;
						}
					}
				}
			}
			// A 3-second fallback stop that applies while `isPlayAnim()` reports false.
			if (this.isStartPlayAnim && this.isHaveAnim && !this.isPlayAnim())
			{
				this.timePlayAnim += Time.deltaTime;
				if (this.timePlayAnim > 3f)
				{
					this.stopAnim();
					this.timePlayAnim = 0f;
					this.isStartPlayAnim = false;
					if (this.idChair != -1)
					{
						ChairObj chairObj = Load.getChairObj(this.idChair);
						if (chairObj != null && Canvas.avatar.IDChair == chairObj.ID)
						{
							Out.Log("RESET Interact dynamic obj!");
							ParkService.gI().setAction(Canvas.avatar.IDChair, Canvas.avatar.indexChair, -1f, new Vector2(Canvas.avatar.xToWait, Canvas.avatar.yToWait));
							Canvas.avatar.isWaitChair = true;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Alternates between two states. While waiting, it collects 2 s, moves `curPos` to the next
	/// waypoint (wrapping to 0), faces the waypoint and plays the animation. While moving, it lerps
	/// toward the target until within 5 units, then stops. With three waypoints and `curPos`
	/// starting at 0, the targets run 1, 2, 0, 1.
	/// </summary>
	public void updateMove()
	{
		if (this.isCatching)
		{
			return;
		}
		// At least two waypoints are needed unless a server move is pending.
		if (!this.isMoveFromSV && (this.listMove == null || this.listMove.size() < 2))
		{
			return;
		}
		if (!this.isMove)
		{
			this.timeMove += Time.deltaTime;
			if (this.timeMove > 2f)
			{
				this.curPos += 1;
				if (this.curPos > this.listMove.size() - 1)
				{
					this.curPos = 0;
				}
				this.newPos = (Vector3)this.listMove.elementAt(this.curPos);
				this.newPos = Load.RayCastToY(this.newPos);
				this.modelObj.transform.LookAt(this.newPos);
				this.isMove = true;
				this.timeMove = 0f;
				this.playAnim();
			}
		}
		else
		{
			// Arrival is measured on the XZ plane only, because Y is set separately by ray
			// casting.
			Vector2 here = new Vector2(this.modelObj.transform.position.x, this.modelObj.transform.position.z);
			Vector2 target = new Vector2(this.newPos.x, this.newPos.z);
			if (Mathf.Abs(Vector2.Distance(here, target)) < 5f)
			{
				this.isMove = false;
				this.timeMove = 0f;
				this.isMoveFromSV = false;
				this.stopAnim();
			}
			else
			{
				// Each frame covers the fraction `v` of the remaining distance; at 0.01, a target
				// 100 units away is 99 away after one frame.
				this.modelObj.transform.position = Vector3.Lerp(this.modelObj.transform.position, this.newPos, this.v);
				// Every third moving frame, the height is re-snapped through `RayCastToY`.
				this.countUpdateY++;
				if (this.countUpdateY > 2)
				{
					this.countUpdateY = 0;
					this.modelObj.transform.position = Load.RayCastToY(this.modelObj.transform.position);
				}
			}
		}
	}

	/// <summary>
	/// Sets a server-given target; `modelObj` must exist. `isMoveFromSV` lets `updateMove` run
	/// without waypoints until arrival clears it, and clearing `isCatching` re-enables catch
	/// checks.
	/// </summary>
	public void move(Vector3 pos)
	{
		Out.Log(string.Concat(new object[]
		{
			"DynamicObj move ",
			this.ID,
			" ",
			pos
		}));
		this.newPos = Load.RayCastToY(pos);
		this.modelObj.transform.LookAt(this.newPos);
		this.isMove = true;
		this.timeMove = 0f;
		this.isMoveFromSV = true;
		this.isCatching = false;
	}

	public bool isPlayAnim()
	{
		return this.modelObj != null && this.listAnim != null && this.isHaveAnim && this.isStartPlayAnim;
	}

	/// <summary>
	/// Clears `isCatching` even when it returns early, and does nothing more while an animation is
	/// already started. Each `Animation` crossfades to "run" if it has one; one with neither clip
	/// plays its default, and one with only "idle" is left as is.
	/// </summary>
	public void playAnim()
	{
		Out.Log("DynamicObj playAnim " + this.ID);
		this.isCatching = false;
		if (this.modelObj == null || !this.isHaveAnim || this.isStartPlayAnim)
		{
			return;
		}
		AudioSource sound = this.modelObj.GetComponentInChildren<AudioSource>();
		if (sound != null)
		{
			sound.Play();
		}
		this.isStartPlayAnim = true;
		this.timePlayAnim = 0f;
		if (this.listAnim != null && this.listAnim.Length > 0)
		{
			for (int i = 0; i < this.listAnim.Length; i++)
			{
				if (this.listAnim[i].GetClip("run"))
				{
					this.listAnim[i].CrossFade("run");
				}
				else if (!this.listAnim[i].GetClip("idle"))
				{
					this.listAnim[i].Play();
				}
			}
		}
		if (this.idChair != -1)
		{
			ChairObj chairObj = Load.getChairObj(this.idChair);
			if (chairObj != null && Canvas.avatar.IDChair == chairObj.ID)
			{
				Main.myCamera.resetMoveCamera();
			}
		}
	}

	/// <summary>
	/// The timing flags are cleared even when no model is loaded. Animations with "idle" loop it
	/// and the rest stop.
	/// </summary>
	public void stopAnim()
	{
		Out.Log("DynamicObj stopAnim " + this.ID);
		this.timePlayAnim = 0f;
		this.isStartPlayAnim = false;
		if (this.modelObj == null)
		{
			return;
		}
		AudioSource sound = this.modelObj.GetComponentInChildren<AudioSource>();
		if (sound != null)
		{
			sound.Stop();
		}
		ChairObj chairObj = Load.getChairObj(this.idChair);
		if (chairObj != null && Canvas.avatar.IDChair == chairObj.ID)
		{
			Out.Log("RESET Interact dynamic obj!");
			ParkService.gI().setAction(Canvas.avatar.IDChair, Canvas.avatar.indexChair, -1f, new Vector2(Canvas.avatar.xToWait, Canvas.avatar.yToWait));
			Canvas.avatar.isWaitChair = true;
		}
		if (this.listAnim != null && this.listAnim.Length > 0)
		{
			for (int i = 0; i < this.listAnim.Length; i++)
			{
				if (this.listAnim[i].GetClip("idle"))
				{
					this.listAnim[i].wrapMode = WrapMode.Loop;
					this.listAnim[i].CrossFade("idle");
				}
				else
				{
					this.listAnim[i].Stop();
				}
			}
		}
	}

	/// <summary>
	/// Only catch types report a catch, when the main avatar is within 2 units in 3D. `isCatching`
	/// then blocks repeats until `move` or `playAnim` clears it.
	/// </summary>
	public void checkHitMainChar()
	{
		if (this.isCatching)
		{
			return;
		}
		if (this.type != Type_CatchMove && this.type != Type_CatchStand)
		{
			return;
		}
		if (Canvas.avatar == null || Canvas.avatar.playerObj == null)
		{
			return;
		}
		if (Mathf.Abs(Vector3.Distance(this.modelObj.transform.position, Canvas.avatar.playerObj.transform.position)) < 2f)
		{
			this.sendCatchObj();
		}
	}

	public void sendCatchObj()
	{
		this.isCatching = true;
		ParkService.gI().catchDynamicObj(this.ID);
	}

	/// <summary>
	/// Ignored while a non-looping animation runs. With no `askInfo` the request goes straight out
	/// with invite -1; a pending invite above 0 is sent with the request; otherwise the player
	/// confirms in a popup. `IDInvite` is reset to -1 on every non-ignored call.
	/// </summary>
	public void askDoActionInteract(short id1, short index, float direct, Vector2 pos)
	{
		Out.Log("askDoActionInteract " + id1);
		if (this.isStartPlayAnim && !this.isLoopAnim)
		{
			return;
		}
		if (this.askInfo == string.Empty)
		{
			ParkService.gI().setActionInteract(id1, index, direct, pos, this.ID, -1);
		}
		else if (Canvas.avatar.IDInvite > 0)
		{
			ParkService.gI().setActionInteract(id1, index, direct, pos, this.ID, Canvas.avatar.IDInvite);
		}
		else
		{
			InfoPopup.gI().start(this.askInfo, new Command(MyTT.yes, new DynamicObject.IActionAccept(id1, index, direct, pos, this.ID, this)), new Command(MyTT.no, new DynamicObject.IActionEnd2()));
		}
		Canvas.avatar.IDInvite = -1;
	}

	public void askInviteInteract()
	{
		if (Canvas.avatar.isOnDynamicObj && Canvas.avatar.IDChair != -1)
		{
			if (this.inviteInfo == string.Empty)
			{
				ParkService.gI().sendInvitePlayAction(Canvas.avatar.IDObjInteract, Load.focusPlayer.ID, Canvas.avatar.IDChair, Canvas.avatar.indexChair);
			}
			else
			{
				string text = this.inviteInfo;
				if (text.Contains("@NAME"))
				{
					text = text.Replace("@NAME", Load.focusPlayer.name);
				}
				InfoPopup.gI().start(text, new Command(MyTT.yes, new DynamicObject.IActionAccept3()), new Command(MyTT.no, new DynamicObject.IActionEnd2()));
			}
		}
	}

	public bool isFreeObj()
	{
		return this.askInfo == string.Empty && this.inviteInfo == string.Empty;
	}

	/// <summary>
	/// Uses the same 1000000000 threshold that `loadModel` applies for naming and the "Interact"
	/// tag.
	/// </summary>
	public void doInteract()
	{
		if (this.ID >= 1000000000)
		{
			MenuNPC.gI().startInteractObj(this.ID, this.modelObj);
		}
	}

	/// <summary>
	/// Only renderers under a child named "changeTex" get the texture, set through each renderer's
	/// `material`.
	/// </summary>
	public void setTexture(Texture2D tex)
	{
		Out.Log("setTexture DynamicObj " + this.ID);
		if (tex == null || this.modelObj == null)
		{
			return;
		}
		Transform changeTex = this.modelObj.transform.FindChild("changeTex");
		if (changeTex == null)
		{
			return;
		}
		Renderer[] renderers = changeTex.gameObject.GetComponentsInChildren<Renderer>();
		if (renderers != null)
		{
			for (int i = 0; i < renderers.Length; i++)
			{
				renderers[i].material.mainTexture = tex;
			}
		}
	}

	/// <summary>
	/// Finds the first seat whose `idObj` matches `idChair`. Avatars on it, the main one and any in
	/// `Load.listPlayer`, are unparented and moved to the seat's `getPosTo()` at height 0. The seat
	/// is then removed and the model destroyed.
	/// </summary>
	public void destroy()
	{
		if (this.idChair != -1)
		{
			for (int i = 0; i < Load.listChairs.size(); i++)
			{
				ChairObj chairObj = (ChairObj)Load.listChairs.elementAt(i);
				if (chairObj.idObj == this.idChair)
				{
					Out.Log(string.Concat(new object[]
					{
						"RemoveDynamicObj Chair ",
						chairObj.ID,
						" ",
						chairObj.idObj
					}));
					Vector3 posTo = chairObj.getPosTo();
					if (Canvas.avatar.IDChair == chairObj.ID)
					{
						Canvas.avatar.action = Canvas.avatar.STAND_ACTION_CURRENT;
						Canvas.avatar.IDChair = -1;
						Canvas.avatar.IDObjInteract = -1;
						Canvas.avatar.playerObj.transform.parent = null;
						Canvas.avatar.setPositionSmooth(new Vector3(posTo.x, 0f, posTo.z));
						Canvas.avatar.isOnActionItem = false;
						Canvas.avatar.isOnDynamicObj = false;
						Main.myCamera.resetMoveCamera();
					}
					for (int j = 0; j < Load.listPlayer.size(); j++)
					{
						Avatar avatar = (Avatar)Load.listPlayer.elementAt(j);
						if (avatar.IDChair == chairObj.ID)
						{
							avatar.action = avatar.STAND_ACTION_CURRENT;
							avatar.IDChair = -1;
							avatar.IDObjInteract = -1;
							avatar.playerObj.transform.parent = null;
							avatar.setPositionSmooth(new Vector3(posTo.x, 0f, posTo.z));
							avatar.isOnActionItem = false;
							avatar.isOnDynamicObj = false;
							if (avatar.ID == Canvas.avatar.ID)
							{
								Main.myCamera.resetMoveCamera();
							}
						}
					}
					// Removing at `i` shifts later entries, so the loop stops here.
					Load.listChairs.removeElementAt(i);
					break;
				}
			}
		}
		if (this.modelObj != null)
		{
			UnityEngine.Object.Destroy(this.modelObj);
		}
		// With `modelObj` null, a later `update()` would load the model again.
		this.modelObj = null;
		if (this.listAnim != null)
		{
			this.listAnim = null;
		}
		this.isLoadModel = false;
	}

	/// <summary>
	/// Type codes 0 to 3 select the branches in `update()`.
	/// </summary>
	public const sbyte Type_MapItem = 0;

	public const sbyte Type_CatchStand = 1;

	public const sbyte Type_CatchMove = 2;

	public const sbyte Type_ActionInteract = 3;

	public int ID;

	public short IDmodel;

	public short IDtexture;

	public short versionTexture;

	public Vector3 position;

	public GameObject modelObj;

	public sbyte type;

	public float sizeModel = 1f;

	private bool isRandomMoveObj;

	private MyVector listMove;

	public bool isLoadModel;

	public bool isLoopAnim;

	public bool isHaveAnim;

	public bool LoadModelNOW;

	/// <summary>
	/// Set while a catch request is outstanding; blocks movement and hit checks.
	/// </summary>
	public bool isCatching;

	private float timeAnimRun;

	private Animation[] listAnim;

	private float timeMove;

	/// <summary>
	/// Index into `listMove` of the current target waypoint.
	/// </summary>
	private sbyte curPos;

	private bool isMove;

	private int countUpdateY;

	private bool isMoveFromSV;

	private float timePlayAnim;

	private bool isStartPlayAnim;

	public short actionInteract = Base.SIT;

	public string askInfo = string.Empty;

	public string inviteInfo = string.Empty;

	/// <summary>
	/// -1 means no seat was registered.
	/// </summary>
	public int idChair = -1;

	private Vector3 newPos = Vector3.zero;

	/// <summary>
	/// Per-frame lerp fraction used in `updateMove`.
	/// </summary>
	private float v = 0.01f;

	/// <summary>
	/// Confirm handler; it re-checks the animation state because the popup may be answered later.
	/// </summary>
	private class IActionAccept : IAction
	{
		public IActionAccept(short id1, short index1, float direct1, Vector2 pos1, int IDInteract1, DynamicObject Dobj)
		{
			this.ID = id1;
			this.index = index1;
			this.direct = direct1;
			this.pos = pos1;
			this.IDInteractObj = IDInteract1;
			this.obj = Dobj;
		}

		public void perform()
		{
			if (!this.obj.isStartPlayAnim || this.obj.isLoopAnim)
			{
				ParkService.gI().setActionInteract(this.ID, this.index, this.direct, this.pos, this.IDInteractObj, -1);
			}
			InfoPopup.end();
		}

		private short ID;

		private short index;

		private float direct;

		private Vector2 pos;

		private int IDInteractObj;

		private DynamicObject obj;
	}

	/// <summary>
	/// Decline handler that stops the avatar waiting for a seat.
	/// </summary>
	private class IActionEnd2 : IAction
	{
		public IActionEnd2()
		{
		}

		public void perform()
		{
			Canvas.avatar.isWaitChair = false;
			InfoPopup.end();
		}
	}

	/// <summary>
	/// Sends the invite using the avatar state at click time.
	/// </summary>
	private class IActionAccept3 : IAction
	{
		public IActionAccept3()
		{
		}

		public void perform()
		{
			ParkService.gI().sendInvitePlayAction(Canvas.avatar.IDObjInteract, Load.focusPlayer.ID, Canvas.avatar.IDChair, Canvas.avatar.indexChair);
			InfoPopup.end();
		}
	}
}
