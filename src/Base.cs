/*
 * Drives one character in a Unity scene: walking along A* Pathfinding paths, playing body
 * animations from ActionInfo tables, attaching action particles, animating facial blend shapes,
 * and tracking seat, follow, interaction and pet-action state. Each frame, update() refreshes the
 * screen coordinates, then move() and then updateAction(). The setPosTo family starts a Seeker
 * search, and OnPath thins the result into listPointPath. move() then walks it one waypoint at a
 * time through posTemp and, once the list is used up, arrives at posTo. Queued PointMove commands
 * in listMove carry seat, interaction and facing changes. Server calls through ParkService and
 * GlobalService are tied to the local avatar, Canvas.avatar.
 */
using System;
using UnityEngine;
using Pathfinding;

/// <summary>
/// Several methods cast this to Avatar (setMoveStandAction, AddEquipment2, removeBonePart), so
/// those paths assume the runtime object is an Avatar.
/// </summary>
public class Base : MyObject
{ 
	/// <summary>
	/// Direction codes. RIGHT is the value passed to doMove and stored in posTo.direct; a
	/// posTo.direct of -1 means no facing is pending on arrival.
	/// </summary>
	public const sbyte RIGHT = 0;
	public const sbyte LEFT = 1;
	public const sbyte TOP = 2;
	public const sbyte DOWN = 3;
	public const sbyte NOT = -1;
	/// <summary>
	/// Action codes compared in the position-smoothing code: while jumping or climbing, the avatar
	/// glides with the slow 0.05 lerp and reports its position on arrival.
	/// </summary>
	public const short ACTION_JUMP = 80;
	public const short ACTION_CLIMB = 87;
	/// <summary>
	/// Action codes are static fields, not constants, so they can be reassigned. Some share a
	/// value: GHE_CAO and BI_DANH are both 5, SIT and CUOI are both 9, and NAM_GIUONG and TUC_GIAN
	/// are both 14, so a test against one also matches the other.
	/// </summary>
	public static short STAND = 1;
    public static short MOVE = 2;
    public static short SIT = 9;
	
    public static short BE_LEN = 3;
    public static short HIT = 4;
	public static short BI_DANH = 5;
    public static short GHE_CAO = 5;
	
	public static short HON = 7;
	public static short BAT_TAY = 8;
	public static short CUOI = 9;
	public static short KHOC = 10;
	public static short NHAY_1CHO = 11;
    public static short NHAY = 12;
    public static short THAT_VONG = 13;
	public static short TUC_GIAN = 14;
	public static short VO_TAY = 15;
	public static short HELLO = 16;
	public static short NAM_DAT = 17;
	public static short NAM_GIUONG = 14;
	public static short NGOI_WC = 19;
	
	/// <summary>
	/// Movement kinds held in TYPE_MOVE_STAND; isSwimming and isFlying compare against TYPE_SWIM
	/// and TYPE_FLY.
	/// </summary>
	public const short TYPE_WALK = 0;
    public const short TYPE_SWIM = 1;
    public const short TYPE_FLY = 2;
   
	public string name = string.Empty;
	
    /// <summary>
    /// posTo is the final destination and posTemp the current path waypoint, both on the world x/z
    /// plane. A pos of Vector2.zero is treated as "no target", so a destination exactly at the
    /// world origin cannot be expressed.
    /// </summary>
    public Position posTo;
	public Position posTemp = new Position(Vector2.zero);
    /// <summary>
    /// Speed from the current ActionDefault. move() treats any distance under 2*v as arrival; for
    /// example, v = 3 snaps the avatar onto a target once it is within 6 units.
    /// </summary>
    public float v;
   
	/// <summary>
	/// Queue of PointMove commands. move() removes and applies one element per frame, and only
	/// while the avatar stands or sits; updateFaceAnimDance consumes the same queue.
	/// </summary>
	public MyVector listMove = new MyVector();
	
    public float yTo;
    public int timeAction = -1;
    
	/// <summary>
	/// action is the requested action code. currentAction is the code whose animation was last
	/// started; setting it to -1 makes updateAction restart the clip on the next frame.
	/// </summary>
	public short action;
	public short task;
	
    public GameObject playerObj;
    public Transform transform;
    public ChatPopup chat;
	
    public bool isMove;

    public bool isDone;
    public bool isLoadAllPart;
	public bool needLoadAva;
	public Base toPlayer;
    public int ID;
    /// <summary>
    /// Screen-space positions of the body, the head point and the hip, written by updatePosition in
    /// GUI coordinates with y measured from the top.
    /// </summary>
    public int x, y, yTop, xTop, xHip, yHip;
    public int timeCurAction;
    public GameObject hitEffectObj;
	
    /// <summary>
    /// Seat identity (IDChair, indexChair) and the wait point (xToWait, yToWait) are what get sent
    /// with ParkService.setAction; an angle of -1 in that call is how every leave-seat request here
    /// is made.
    /// </summary>
    public short indexChair;
    /// <summary>
    /// Set while a seat request is pending. For the local avatar, updateAction gives up after 8
    /// seconds and sends a leave request.
    /// </summary>
    public bool isWaitChair;
	
	public short IDChair = -1;
	public int IDInteract = -1;
	public int IDObjInteract = -1;
	
	public int IDInvite = -1;
	/// <summary>
	/// State to restore when a one-shot action ends: the action, the yaw and the position. The
	/// sentinels are -1, -1 and Vector3.zero, meaning nothing to restore.
	/// </summary>
	public short lastAction = -1;
	public float lastAngle = -1f;
	public Vector3 lastPosition = Vector3.zero;
										
	public bool isOnActionItem;
	public bool isWaitActionInteract;
	public bool isOnDynamicObj;
	
	public bool isGiftIdol;
	public int xToWait, yToWait;
	
	public Seeker seek;
	public Path path;
	public short currentWayPoint;
	
	public Quaternion lookRotation;
	public bool isPlayAnimMySeft;
	public sbyte gender;
	public bool isPlayer2;
	/// <summary>
	/// isWaitForAction marks an interaction in progress. isControlByAction mirrors it, but for the
	/// local avatar it drops after 10 seconds, and follow mode drops it after about two seconds.
	/// </summary>
	public bool isWaitForAction;
	public bool isControlByAction;
	
	public bool isFromInteract;
	public float TimeInteract;
	public Vector3 sizePlayer;
	public bool isOnActionQuest;
	
	public SubMenuChar subMenu = new SubMenuChar();
	public sbyte ACTION_SEND_COFFEE;
	public bool isShowModel = true;
	public short actionQuest = -1;
	
	private bool isIdle2;
	
	public Transform headTransForm;
	public Transform hipTranForm;
	public Transform RightHandTranform;
	
	/// <summary>
	/// 0 means the main looping clip is playing; n &gt; 0 means the variant clip "&lt;ani&gt;_n" is
	/// playing.
	/// </summary>
	private int currentAnimLoop;
	/// <summary>
	/// Seconds left on the main loop clip before a random variant is tried; refilled with an
	/// integer from 5 to 9.
	/// </summary>
	private float timeLoop;
	private float timeResetChair;
	/// <summary>
	/// Crossfade duration, in seconds, used for every CrossFade call on the avatar and on particle
	/// animations.
	/// </summary>
	private float timeChangeAnim = 0.5f;
	
	/// <summary>
	/// CUR_ID_MOVE_STAND indexes ActionManager's lists. LAST_ID_MOVE_STAND keeps the previous index
	/// unless that was 1. SAVE_ID_MOVE_STAND holds the set to restore after an interaction that
	/// switched sets (-1 means none).
	/// </summary>
	public short TYPE_MOVE_STAND;
	public short CUR_ID_MOVE_STAND;
	public short LAST_ID_MOVE_STAND;
	public short SAVE_ID_MOVE_STAND = -1;
	/// <summary>
	/// Action codes for moving and standing in the current move-stand set. They start at the plain
	/// MOVE (2) and STAND (1) and are replaced by setMoveStandAction.
	/// </summary>
	public short MOVE_ACTION_CURRENT = 2;
	public short STAND_ACTION_CURRENT = 1;
	public short currentAction = -1;
	public bool isMoveUpDownWater;
	
	/// <summary>
	/// The active action particle. ClearEnd says whether it is hidden when the action changes;
	/// IsClothes says it was attached as equipment part 999999 and must be removed through
	/// removeBonePart.
	/// </summary>
	private GameObject currentParticleAction;
	private bool currentParticleActionClearEnd;
	private bool currentParticleActionIsClothes;
	private ActionParticleAudio actParAu;
	public short currentParticleActionID = -1;
	
	private float timeToPlayState = 3f;
	public int FirstDirection = -1;
	private MyVector listObj = new MyVector();
	
	/// <summary>
	/// Set to 10 when leaving a seat or sitting pose and decremented to zero by update, one per
	/// frame.
	/// </summary>
	protected sbyte timeStartRun;
	
	/// <summary>
	/// Switches the avatar to move-stand set `type` and remaps the current action. If it was
	/// standing with the old STAND_ACTION_CURRENT, it ends up on the new set's actionIdle; if it
	/// was moving, on actionMove_type. For example, a standing avatar whose new set has actionIdle
	/// 30 gets action 30, and currentAction is reset so the new clip starts.
	/// </summary>
	public virtual void setMoveStandAction (short type) {
		
		// Out-of-range indexes are ignored, leaving the current set unchanged.
		if(type < 0 || type >= ActionManager.listActionDefault.size())
			return;
		
		// doAction records whether the avatar was standing (1) or moving (2) in the old set's
		// codes; this must be read before those codes are overwritten below.
		short doAction = 0;
		if(action == STAND_ACTION_CURRENT) {
			doAction = 1;
		} else if(action == MOVE_ACTION_CURRENT) {
			doAction = 2;
		}
		
		// Same set again: only re-assert the stand or move code and force an animation restart;
		// LAST_ID_MOVE_STAND and the speed stay unchanged.
		if(CUR_ID_MOVE_STAND == type) {
			if(doAction != 0) {
				if(doAction == 1) {
					action = STAND_ACTION_CURRENT;
				} else if(doAction == 2) {
					action = MOVE_ACTION_CURRENT;
				}
				
				currentAction = -1;
			}
			return;
		}
		
		// Set 1 is never stored as the previous set, so resetAction and the IDChair 101 exit
		// return to the last set other than 1.
		if(CUR_ID_MOVE_STAND != 1) {
			LAST_ID_MOVE_STAND = CUR_ID_MOVE_STAND;
		}
		
		CUR_ID_MOVE_STAND = type;
		
		ActionType actionType = (ActionType)ActionManager.listActionType.elementAt(type);
		TYPE_MOVE_STAND = actionType.TypeMoveStand;
		
		ActionDefault actionDef = (ActionDefault)ActionManager.listActionDefault.elementAt(type);
		MOVE_ACTION_CURRENT = actionDef.actionMove_type;
		STAND_ACTION_CURRENT = actionDef.actionIdle;
		
		v = actionDef.v;
		
		if(doAction != 0) {
			if(doAction == 1) {
				action = STAND_ACTION_CURRENT;
			} else if(doAction == 2) {
				action = MOVE_ACTION_CURRENT;
			}
			
			currentAction = -1;
		}
		
		// Any pending restore action belonged to the old set, so it is dropped.
		lastAction = -1;
	}
	
	/// <summary>
	/// IDs above 1,000,000,000 are treated as NPCs: 1000000001 is an NPC, 1000000000 is not.
	/// </summary>
	public bool isNPC() {
		if(ID > 1000000000)
			return true;
		return false;
	}
	
	/// <summary>
	/// Repeating the current quest action does nothing. Otherwise currentAction is reset so
	/// updateAction picks up the quest animation, and -1 turns quest mode off.
	/// </summary>
	public void setActionQuest(short action) {
		Out.Log("setActionQuest " + action + " " + ID);
		if(actionQuest == action)
			return;
		
		currentAction = -1;
		
		actionQuest = action;
		isOnActionQuest = true;
		if(actionQuest == -1) {
			isOnActionQuest = false;
		}
		
	}
	
	/// <summary>
	/// A missing subMenu counts as not serving or ordering food.
	/// </summary>
	public bool isFoodService() {
		if (subMenu != null && subMenu.isFoodSer ) {
			return true;
		}
		return false;
	}
	public bool isOrderFood() {
		if (subMenu != null && subMenu.isOrderFood) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Projects the world position through Camera.main and flips y, because Unity screen space
	/// starts at the bottom while GUI coordinates start at the top; both axes use ScaleGUI.scaleX.
	/// The head and hip bones are looked up on the first call, so xTop, yTop, xHip and yHip are
	/// filled only from the second call on.
	/// </summary>
	public void updatePosition() {
	    if(transform != null) {
            Vector3 screenPos = Camera.main.WorldToScreenPoint(transform.position + new Vector3(0, 0, 0)); 
			x = (int) ScaleGUI.scaleX(screenPos.x);
			y = (int) ScaleGUI.scaleX((Screen.height - screenPos.y) );
			
			 
			if(!headTransForm) {                 
					headTransForm = playerObj.transform.FindChild("root").FindChild("hip").FindChild("spine1").												FindChild("spine2").FindChild("spine3").FindChild("neck").FindChild("head");                 
					hipTranForm = playerObj.transform.FindChild("root").FindChild("hip");
			} else {
				// The head point is taken 10 world units above the head bone, so it sits above the
				// model.
				Vector3 posTop = Camera.main.WorldToScreenPoint(headTransForm.position + new Vector3(0, 10, 0));
				xTop = (int) ScaleGUI.scaleX(posTop.x);
				yTop = (int) ScaleGUI.scaleX((Screen.height - posTop.y));
				  
				Vector3 posHip = Camera.main.WorldToScreenPoint( hipTranForm.position);
				xHip = (int) ScaleGUI.scaleX(posHip.x);
				yHip = (int) ScaleGUI.scaleX((Screen.height - posHip.y));
			}
		}
	}
	
	/// <summary>
	/// Runs every frame in this order: interaction and seat timers; the pet-action branch, which
	/// returns early; choosing the ActionInfo from the action, follow and quest state; cancelling
	/// food orders; picking and starting or maintaining a clip; wrapping up a finished one-shot
	/// action; position smoothing; and finally updateFollow. Early returns skip smoothing and
	/// following for that frame.
	/// </summary>
	public void updateAction() {
		
		// thoi gian cho action
		if(Canvas.avatar.ID == ID) {
			if(isWaitForAction) {
				isControlByAction = true;
				// TimeInteract stops growing at about 11 seconds, and control is released once it
				// passes 10, even though isWaitForAction may still be set.
				if(TimeInteract < 11f)
					TimeInteract += Time.deltaTime;
				if(TimeInteract > 10f)
					isControlByAction = false;
			} else {
				TimeInteract = 0;
				isControlByAction = false;
			}
			
			// thoi gian cho de dime xuong
			if(isWaitChair) {
				timeResetChair += Time.deltaTime;
				// After 8 seconds without a seat reply, the wait is dropped and, if a seat is
				// held, a leave request is sent.
				if(timeResetChair > 8) {
					timeResetChair = 0;
					isWaitChair = false;
					if(IDChair != -1) {
						ParkService.gI().setAction(IDChair, indexChair, -1, new Vector2(xToWait, yToWait));
					}
				}
			}
		}
		if(Canvas.avatar.ID != ID) {
			// Other players have no timeout: they stay under action control for as long as the
			// server keeps them waiting.
			if(isWaitForAction) {
				isControlByAction = true;
			} else {
				TimeInteract = 0;
				isControlByAction = false;
			}
		}
		
		// The transform is resolved lazily, because playerObj may be assigned after construction.
		if(transform == null && playerObj != null)
			transform = playerObj.transform;
		
		// Pet interaction uses the pet table's IDAnim2 clip, loaded on demand. If the clip cannot
		// be found, the pet action is cleared. A non-looping pet clip clears the pet action when
		// it ends; a looping one plays until cleared elsewhere.
		if(isInteractPet){
			
			PetActionInfo actionInfo = PetManager.getPetActionInfo(actionPet);
			if (actionInfo == null){
				clearActionPet();
				return;
			}
			
			string ani = actionInfo.IDAnim2.Trim();
			if(ani == string.Empty) {
				return;
			}
			
			if (!isPlayActionPet){//begin play
				
				hideParticleAction();
				
				isPlayActionPet = true;
				
				
				if(!playerObj.animation.GetClip(ani)) {
					Canvas.gamedata.getAnimForAvatar(playerObj, ani, gender);
				}
				
				if(!playerObj.animation.GetClip(ani)) {
					clearActionPet();
					return;
				}
				
				playerObj.animation.CrossFade(ani, timeChangeAnim);
				
			}else{
				if (!actionInfo.isLoop){ //not loop, play until the end
					
					if(checkEndAnimation(ani))
					{
						clearActionPet();
					}
					
				}
			}
			
			
			return;
		}
		
		
		ActionInfo actionInfo2 = GameData.getActionInfo(action);
		
		// While following, the follow action replaces the avatar's own. A follower copies the
		// target's action each frame, and while moving switches to the follow action's move
		// variant, IDActionMove.
		if (isFollow && actionFollow != -1){
			actionInfo2 = GameData.getActionInfo(actionFollow);
			if(targetAva != null && isFollowSomeOne) {
				action = targetAva.action;
			}
			
			if(action == MOVE_ACTION_CURRENT || (isFollowSomeOne && action == targetAva.MOVE_ACTION_CURRENT)) {
				actionInfo2 = GameData.getActionInfo((sbyte)actionInfo2.IDActionMove);
			}
		}
			
			
		// A quest action overrides the current one only when the current action loops (loop == 1).
		// For the local avatar in GameScr, the sofa-cafe quest ends as soon as it stops sitting:
		// the food order is cancelled on the server and the food part is removed.
		if (actionQuest > 0 && actionInfo2 != null && actionInfo2.loop == 1){ // just process when having Quest action
			if(Canvas.currentScreen == GameScr.gI() && Canvas.avatar.ID == ID && actionQuest == ActionInfo.ACTION_SOFA_CAFE && action != SIT) {
				GlobalService.gI().cancelFood();
				if(Canvas.avatar.isOrderFood()) {
					Canvas.avatar.subMenu.isOrderFood = false;
					Canvas.avatar.subMenu.curAction = null;
				}
				setActionQuest(-1);
				Canvas.avatar.removePartFood();
			} else {
				actionInfo2 = GameData.getActionInfo(actionQuest);
			}
		}

		// A food order placed by the local avatar is cancelled the same way as soon as it leaves
		// SIT while a looping action is shown.
		if (Canvas.currentScreen == GameScr.gI() && Canvas.avatar.ID == ID && Canvas.avatar.isOrderFood() && actionInfo2 != null && actionInfo2.loop == 1) { // just process when having Quest action
			if (action != SIT) { // cancel order food)
				GlobalService.gI().cancelFood();
				if (Canvas.avatar.isOrderFood()) {
					Canvas.avatar.subMenu.isOrderFood = false;
					Canvas.avatar.subMenu.curAction = null;
				}
				setActionQuest(-1);
				Canvas.avatar.removePartFood();
			}
		}
		
		if(actionInfo2 != null) {
			
			// Clip selection: the second partner in a two-person action uses IDAnim2 when it is
			// set and can be loaded, otherwise IDAnim. The values "", "0" and "-1" mean no clip,
			// which sends the avatar back to standing.
			string ani = actionInfo2.IDAnim.Trim();
			if(isPlayer2) {
				ani = actionInfo2.IDAnim2.Trim();
				if (ani == string.Empty || ani == "0" || ani == "-1") {
					ani = actionInfo2.IDAnim.Trim();
				}
				if(!playerObj.animation.GetClip(ani)) {
					Canvas.gamedata.getAnimForAvatar(playerObj, ani, gender);
					if(!playerObj.animation.GetClip(ani)) {
						ani = actionInfo2.IDAnim.Trim();
					}
				}
			}
			
			if(ani == string.Empty || ani == "0" || ani == "-1") {
				action = STAND_ACTION_CURRENT;
				return;
			}
			
			// If the clip is still missing after a load attempt, the built-in "walk" or
			// "idle_dung" clip is used and any loop variant is reset.
			if(playerObj != null && !playerObj.animation.GetClip(ani)) {
				Canvas.gamedata.getAnimForAvatar(playerObj, ani, gender);
				if(!playerObj.animation.GetClip(ani)) {
					if(action == MOVE_ACTION_CURRENT) {
						ani = "walk";
					} else {
						ani = "idle_dung";
					}
					
					currentAnimLoop = 0;
				}
			}
			
			// A new action, or a forced restart: play the pre-action face, hide a particle that
			// will not be reused, then crossfade into the clip.
			if(currentAction == -1 || currentAction != action) {
				
				if(isPlayer2) {
					if(actionInfo2.IDTextureBefore2 > 0) {
						playFaceAni(actionInfo2.IDTextureBefore2);
					}
				} else {
					if(actionInfo2.IDTextureBefore > 0) {
						playFaceAni(actionInfo2.IDTextureBefore);
					}
				}
				
				// Only particles flagged clear-on-end are hidden here; those with a TimeDestroy
				// keep playing.
				if(currentParticleActionClearEnd) {
					if(actionInfo2.IDParticle == 0 || currentParticleActionID != actionInfo2.IDParticle) {
						hideParticleAction();
					}
				}
				
				
				// A missing non-move clip aborts the action and returns to standing; a missing
				// move clip does not stop movement.
				if(playerObj != null && !playerObj.animation.GetClip(ani)) {
					Canvas.gamedata.getAnimForAvatar(playerObj, ani, gender);
					if(!playerObj.animation.GetClip(ani) && action != MOVE_ACTION_CURRENT) {
						action = STAND_ACTION_CURRENT;
						return;
					}
				}
				
				// The int overload of Random.Range excludes its maximum, so the first variant is
				// tried after 5 to 9 seconds.
				timeLoop = UnityEngine.Random.Range(5, 10);
				
				if(playerObj.animation.GetClip(ani)) {
					playerObj.animation.CrossFade(ani, timeChangeAnim);
					
					// The particle is started at the avatar clip's current time so both stay in
					// step, and only once all body parts are loaded.
					if(actionInfo2.IDParticle > 0 && isLoadAllPart) {
						loadParticleAciton(actionInfo2.IDAction, actionInfo2.IDParticle, playerObj.animation[ani].time);
					}
					
					// The main pet mirrors the owner's action. If it cannot be found, IDmainPet is
					// set to 0 so the lookup is not repeated every frame.
					if(IDmainPet != 0) {
						if(mainPet == null) {
							mainPet = PetManager.getPet(ID, IDmainPet);
						}
						
						if(mainPet == null) {
							IDmainPet = 0;
						} else {
							mainPet.syncAnimFollowMainChar (action, playerObj.animation[ani].time);
							
						}
					}
					
				}
				
				currentAction = action;
				currentAnimLoop = 0;
			} else {
				// Same action still running. Looping actions with no variants are restarted
				// whenever they stop. Actions with numAnimLoop variants count down timeLoop on the
				// main clip, then play a random "<ani>_n" with n from 1 to numAnimLoop; for
				// example, numAnimLoop = 3 picks "sit_1" to "sit_3", and when it ends the main
				// clip resumes.
				if(actionInfo2.loop == 1) {
					if(actionInfo2.numAnimLoop == 0){
						if(playerObj != null && playerObj.animation[ani] && !playerObj.animation.IsPlaying(ani)) {
							playerObj.animation.CrossFade(ani, timeChangeAnim);
						}
					} else {
						if(currentAnimLoop > 0 && checkEndAnimation(ani + "_" + currentAnimLoop)) {
							playerObj.animation.CrossFade(ani, timeChangeAnim);
							currentAnimLoop = 0;
							timeLoop = UnityEngine.Random.Range(5, 10);
						} else if(playerObj != null && !playerObj.animation.isPlaying){
							playerObj.animation.CrossFade(ani, timeChangeAnim);
							currentAnimLoop = 0;
							timeLoop = UnityEngine.Random.Range(5, 10);
						}
						
						// The countdown runs only on the main clip, so a variant is never
						// interrupted by another.
						if(currentAnimLoop == 0) {
							timeLoop -= Time.deltaTime;
						}
						if(timeLoop < 0) {
							timeLoop = UnityEngine.Random.Range(5, 10);
							currentAnimLoop = UnityEngine.Random.Range(1, actionInfo2.numAnimLoop + 1);
							if(playerObj != null && playerObj.animation[ani+"_"+currentAnimLoop]) {
								playerObj.animation.CrossFade(ani + "_" + currentAnimLoop, timeChangeAnim);
							} else {
								currentAnimLoop = 0;
							}
						}
					}
					
				} else if(playerObj != null && playerObj.animation[ani] && checkEndAnimation(ani)) {
				
					// A one-shot action has finished: play the post-action face, go back to
					// standing and, if requested, restore the saved action, facing, position and
					// move-stand set; then release the interaction and the dynamic-object seat.
					if(isPlayer2) {
						if(actionInfo2.IDTextureAfter2 > 0) {
							playFaceAni(actionInfo2.IDTextureAfter2);
						}
					} else {
						if(actionInfo2.IDTextureAfter > 0) {
							playFaceAni(actionInfo2.IDTextureAfter);
						}
					}
					
					action = STAND_ACTION_CURRENT;
					currentAction = -1;
					
					isPlayer2 = false;
					
					// A restored action that loops stays in lastAction so the next one-shot
					// returns to it again; a non-looping one is consumed.
					if(lastAction != -1) {
						action = lastAction;
						if(lastAction == STAND_ACTION_CURRENT) {
							lastAction = -1;
						} else {
							ActionInfo actionInfo = GameData.getActionInfo(lastAction);
							if(actionInfo != null) {
								if (actionInfo.loop == 0) {
									lastAction = -1;
								}
								
							}
						}
						
					}
					
					// The saved facing and position are applied only when restoring to a real
					// action, but they are cleared either way.
					if(lastAngle != -1) {
						if(action != STAND_ACTION_CURRENT) {
							setRotateAngle(lastAngle);
						}
						lastAngle = -1;
					}
					
					if(lastPosition != Vector3.zero) {
						if(action != STAND_ACTION_CURRENT) {
							setPosition(lastPosition);
						}
						lastPosition = Vector3.zero;
					}
					
					if(SAVE_ID_MOVE_STAND != -1) {
						((Avatar)this).setMoveStandAction(SAVE_ID_MOVE_STAND);
                        SAVE_ID_MOVE_STAND = -1;
					}
					
					// The interaction is released both by the local avatar and by an NPC that was
					// interacting with it; food-service interactions are not cleared on the
					// server.
					if(Canvas.avatar.ID == ID || (isNPC() && IDInteract == Canvas.avatar.ID)) {
						if(isWaitForAction && IDInteract != -1) {
							if(!isFoodService()) {
								ParkService.gI().clearInteract(IDInteract);
							}
							IDInteract = -1;
							isWaitForAction = false;
							isControlByAction = false;
							if(isFromInteract) {
								isFromInteract = false;
							}
						}
					}
				
					// On a dynamic object the local avatar asks to leave the seat after each
					// one-shot and waits for the reply.
					if(Canvas.avatar.ID == ID && Canvas.avatar.isOnDynamicObj && Canvas.avatar.IDChair != -1 && Canvas.avatar.IDObjInteract != -1 ) {
						ParkService.gI().setAction(Canvas.avatar.IDChair, Canvas.avatar.indexChair, -1, new Vector2(Canvas.avatar.xToWait, Canvas.avatar.yToWait));
						Canvas.avatar.isWaitChair = true;
					}
				}
			}
		} else {
			// Unknown action code: fall back to standing and restart the animation.
			action = STAND_ACTION_CURRENT;
			currentAction = -1;
		}
		
		// Smoothing toward SetPositionSmoothPos. It is cancelled the moment the avatar starts
		// moving. In non-full mode it snaps when more than 50 units away or after 3 seconds.
		// Otherwise it lerps by 0.15 per frame plus a boost: 0.3 total beyond 50 units, 0.45
		// beyond 75 and 0.6 beyond 100. Swimming, jumping and climbing use 0.05. The boosts above
		// 50 units only ever apply in full mode.
		if(isSetPositionSmooth) {
			if(action == MOVE_ACTION_CURRENT) {
				isSetPositionSmooth = false;
				isSetPositionSmoothFull =false;
				SetPositionSmoothPos = Vector3.zero;
				isWaitChair = false;
				timeSetPosSmooth = 0;
				return;
			} else {
                timeSetPosSmooth += Time.deltaTime;
				// isWaitChair is held true during the glide, so seat logic treats the avatar as
				// busy.
				isWaitChair = true;
				float distance = Mathf.Abs(Vector3.Distance(SetPositionSmoothPos, transform.position));
				if(!isSetPositionSmoothFull) {
					if(distance > 50 || timeSetPosSmooth > 3) {
						transform.position = SetPositionSmoothPos;
						isSetPositionSmooth = false;
						SetPositionSmoothPos = Vector3.zero;
						isWaitChair = false;
						timeSetPosSmooth = 0;
						// Once the glide lands, the local avatar reports its new position, but
						// only when standing, swimming, jumping or climbing.
						if(Canvas.avatar.ID == ID) {
							if(action == STAND_ACTION_CURRENT || isSwimming() || this.action == ACTION_JUMP || this.action == ACTION_CLIMB) {
								ParkService.gI().doMove(playerObj.transform.position, RIGHT, lookRotation.eulerAngles.y);
							}
							
						}
					}
				}
				
				if(isSetPositionSmooth) {
					// neu khoang cach xa qua thi tang toc
					float di = 0;
					if(distance > 100) {
						di = 0.45f;
					} else if(distance > 75) {
						di = 0.3f;
					} else if(distance > 50) {
						di = 0.15f;
					}
					if(isSwimming() || this.action == ACTION_JUMP || this.action == ACTION_CLIMB) {
						transform.position = Vector3.Lerp(transform.position, SetPositionSmoothPos, .05f);
					} else {
						transform.position = Vector3.Lerp(transform.position, SetPositionSmoothPos, .15f + di);
					}
                    
                    // Under 1 unit counts as arrived; the same report as the snap case follows.
                    if (distance < 1) {
                        isSetPositionSmooth = false;
                        isSetPositionSmoothFull = false;
                        SetPositionSmoothPos = Vector3.zero;
                        isWaitChair = false;
                        timeSetPosSmooth = 0;
                        if(Canvas.avatar.ID == ID) {
                            if(action == STAND_ACTION_CURRENT || isSwimming() || this.action == ACTION_JUMP || this.action == ACTION_CLIMB) {
                                ParkService.gI().doMove(playerObj.transform.position, RIGHT, lookRotation.eulerAngles.y);
                            }
                        }
					}
				}
			}
		}
		
		updateFollow();
	}
	
	/// <summary>
	/// Shows the particle for an action, chosen by ID range. Above 20000 is a bone attachment:
	/// bundle kind 1, item ID-20000, equipped as part 999999. Above 10000 is a world particle: kind
	/// -4, ID-10000. Anything else uses kind -3. For example, 20005 loads bone 5 and 10012 loads
	/// world particle 12, while exactly 20000 falls into the world branch as item 10000.
	/// </summary>
	public void loadParticleAciton(short action, short IDpar, float time) {
		// Same particle already loaded: reuse it, unless its flags exclude the avatar's role in
		// the action.
		if(this.currentParticleActionID == IDpar && currentParticleAction != null) {
			if(actParAu != null) {
				if(isPlayer2 && !actParAu.LoadPlayer2) {
					hideParticleAction();
					return;
				} else if(!isPlayer2 && !actParAu.LoadPlayer1) {
					hideParticleAction();
					return;
				}
			}
			currentParticleAction.SetActive(true);
			playParticleActionAnim(action, time);
			return;
		}
		
		deleteParticleAction();
		
		this.currentParticleActionID = IDpar;
		
		if(IDpar > 20000) { // add bone
			short boneID = (short)(IDpar - 20000);
			
			currentParticleAction = LoadAssetFromBundle.main.getObjectBytesNOW(1, boneID + "");
			
			if(currentParticleAction != null) {
				currentParticleActionClearEnd = true;
				
				ActionParticleAudio actParAuBone = currentParticleAction.GetComponentInChildren<ActionParticleAudio>();
				if(actParAuBone != null) {
					actParAu = actParAuBone;
					actParAuBone.setAvatarID(ID);
					
					if(actParAuBone.TimeDestroy > 0) {
						currentParticleActionClearEnd = false;
					}
					
					if(isPlayer2) {
						if(!actParAuBone.LoadPlayer2) {
							deleteParticleAction();
							return;
						}
						// The second partner may be redirected to IDModelPlayer2, which is loaded
						// recursively. Comparing it with IDpar stops a particle from redirecting
						// to itself.
						if(actParAuBone.IDModelPlayer2 > 0 && actParAuBone.IDModelPlayer2 != IDpar) {
							loadParticleAciton(action, (short)actParAuBone.IDModelPlayer2, time);
							return;
						}
					} else if(!actParAuBone.LoadPlayer1) {
						deleteParticleAction();
						return;
					}
				}
				
				currentParticleActionIsClothes = true;
				((Avatar)this).AddEquipment2(ref currentParticleAction, "ActionParticleAudioObj", 99, 999999);
				playParticleActionAnim(action, time);
			}
			// The bone branch returns here even when nothing loaded, so the world-particle setup
			// below never runs for IDs above 20000.
			return;
		} else if(IDpar > 10000) { // world particle
			currentParticleAction = LoadAssetFromBundle.main.getObjectBytesNOW(-4, (IDpar - 10000) + "");
		} else {
			currentParticleAction = LoadAssetFromBundle.main.getObjectBytesNOW(-3, IDpar + "");
		}
		
		if(currentParticleAction != null) {
			
			currentParticleActionClearEnd = true;
			
			ActionParticleAudio actParAuPlayer = currentParticleAction.GetComponentInChildren<ActionParticleAudio>();
			if(actParAuPlayer != null) {
				actParAu = actParAuPlayer;
				
				if(isPlayer2) {
					if(!actParAuPlayer.LoadPlayer2) {
						deleteParticleAction();
						return;
					}
					if(actParAuPlayer.IDModelPlayer2 > 0 && actParAuPlayer.IDModelPlayer2 != IDpar) {
						loadParticleAciton(action, (short)actParAuPlayer.IDModelPlayer2, time);
						return;
					}
				} else if(!actParAuPlayer.LoadPlayer1) {
					deleteParticleAction();
					return;
				}
				if(actParAuPlayer.TimeDestroy > 0) {
					currentParticleActionClearEnd = false;
				}
				if(actParAuPlayer.IsClothes) {
					currentParticleActionIsClothes = true;
					((Avatar)this).AddEquipment2(ref currentParticleAction, "ActionParticleAudioObj", 99, 999999);
					actParAuPlayer.setAvatarID(ID);
					return;
				}
			}
			// Particles that are not equipped as clothes are parented to the avatar at its current
			// pose, so they follow it.
			currentParticleAction.transform.position = playerObj.transform.position;
			currentParticleAction.transform.rotation = playerObj.transform.rotation;
			currentParticleAction.transform.parent = playerObj.transform;
			playParticleActionAnim(action, time);
		}
	}
	
	/// <summary>
	/// Starts the particle's own animation: the first state whose name contains
	/// "&lt;IDAnimParticle&gt;_" is jumped to the given time and crossfaded. An IDAnimParticle of
	/// -1 stops the animation; 0 leaves it as it is.
	/// </summary>
	private void playParticleActionAnim(short action, float time) {
		if(currentParticleAction == null)
			return;
		ActionInfo actionInfo = GameData.getActionInfo(action);
		Animation ani = currentParticleAction.GetComponentInChildren<Animation>();
		if(ani != null) {
			if(actionInfo.IDAnimParticle > 0) {
				foreach (AnimationState state in ani) {
					if(state.name.Contains(actionInfo.IDAnimParticle + "_")) {
						ani[state.name].time = time;
						ani.CrossFade(state.name, timeChangeAnim);
						break;
					}
				}
			} else if(actionInfo.IDAnimParticle == -1) {
				ani.Stop();
			}
		}
	}
	
	/// <summary>
	/// Adopts a particle object that was loaded elsewhere, with the same role checks and ID ranges
	/// as loadParticleAciton. When deleteOldObj is false, the previous particle is not destroyed,
	/// and a rejected new one is not removed either.
	/// </summary>
	public void setParticleAction(short IDpar, GameObject parObj, bool deleteOldObj) {
		if(deleteOldObj) {
			deleteParticleAction();
		}
		
		if(parObj == null)
			return;
		
		currentParticleAction = parObj;
		currentParticleAction.SetActive(true);
		currentParticleActionClearEnd = true;
		
		ActionParticleAudio actParAuPlayer = currentParticleAction.GetComponentInChildren<ActionParticleAudio>();
		if(actParAuPlayer != null) {
			if(isPlayer2) {
				if(!actParAuPlayer.LoadPlayer2) {
					if(deleteOldObj) {
						deleteParticleAction();
					}
					return;
				}
				if(actParAuPlayer.IDModelPlayer2 > 0 && actParAuPlayer.IDModelPlayer2 != IDpar) {
					loadParticleAciton(this.action, (short)actParAuPlayer.IDModelPlayer2, 0);
					return;
				}
			}
			
			if(actParAuPlayer.TimeDestroy > 0) {
				currentParticleActionClearEnd = false;
			}
			if(actParAuPlayer.IsClothes) {
				currentParticleActionIsClothes = true;
				((Avatar)this).AddEquipment2(ref currentParticleAction, "ActionParticleAudioObj", 99, 999999);
                actParAuPlayer.setAvatarID(ID);
				return;
			}
			
		} else if(isPlayer2) {
			if(deleteOldObj) {
				deleteParticleAction();
			}
			return;
		}
		if(IDpar > 20000) { // add bone
			currentParticleActionIsClothes = true;
			((Avatar)this).AddEquipment2(ref currentParticleAction, "ActionParticleAudioObj", 99, 999999);
		} else {
			currentParticleAction.transform.position = playerObj.transform.position;
			currentParticleAction.transform.rotation = playerObj.transform.rotation;
			currentParticleAction.transform.parent = playerObj.transform;
		}
	}
	
	/// <summary>
	/// Hiding keeps the object and its ID, so loadParticleAciton can reactivate it without
	/// reloading.
	/// </summary>
	public void hideParticleAction() {
		if(currentParticleAction != null) {
			currentParticleAction.SetActive(false);
		}
	}
	
	public void showParticleAction() {
		if(currentParticleAction != null) {
			currentParticleAction.SetActive(true);
		}
	}
	
	/// <summary>
	/// Full teardown: removes equipment part 999999 if the particle was attached that way, destroys
	/// the object and resets every tracking field, so the next load starts fresh.
	/// </summary>
	public void deleteParticleAction() {
		if(currentParticleActionIsClothes) {
			((Avatar)this).removeBonePart(999999);
		}
		
		if(currentParticleAction != null) {
			UnityEngine.Object.Destroy(currentParticleAction);
		}
		currentParticleAction = null;
		currentParticleActionClearEnd = false;
		currentParticleActionIsClothes = false;
		currentParticleActionID = -1;
		
		actParAu = null;
	}
	
	public bool isSwimming() {
		if(TYPE_MOVE_STAND == TYPE_SWIM)
			return true;
		
		return false;
	}
	
	public bool isFlying() {
		if(TYPE_MOVE_STAND == TYPE_FLY)
			return true;
		
		return false;
	}
	
	//follow
	public Avatar targetAva;
	public bool isFollowSomeOne;
	public bool isSomeOneFollow;
	public bool isFollow;
	private float TimeStartFollow;
	
	/// <summary>
	/// Any previous follow is cleared first, so an avatar follows at most one target.
	/// </summary>
	public void setFollowSomeOne(Avatar ava, short action) {
		clearFollow();
		targetAva = ava;
		isFollowSomeOne = true;
		isFollow = true;
		TimeStartFollow = 1;
		actionFollow = action;
	}
	
	public void setSomeOneFollow(Avatar ava, short action) {
		clearFollow();
		targetAva = ava;
		isSomeOneFollow = true;
		isFollow = true;
		
		TimeStartFollow = 1;
		actionFollow = action;
	}
	
	/// <summary>
	/// Detaches the model from any parent unless it rides an action item or dynamic object. A local
	/// follower outside WeddingScr sends its position twice, first with angle -1 and then with its
	/// real yaw. currentAction is reset so the next frame restarts the animation.
	/// </summary>
	public void clearFollow() {
		//set parent
		if(playerObj != null && !isOnActionItem && !isOnDynamicObj) {
			playerObj.transform.parent = null;
		}
		targetAva = null;
		
		if(isFollowSomeOne) {
			if(Canvas.avatar.ID == ID && Canvas.currentScreen != WeddingScr.me) {
				ParkService.gI().doMove(playerObj.transform.position, Base.RIGHT, -1);
				ParkService.gI().doMove(playerObj.transform.position, Base.RIGHT, this.lookRotation.eulerAngles.y);
			}
		}

		isFollowSomeOne = false;
		isSomeOneFollow = false;
		isFollow = false;
		TimeStartFollow = 0;
		actionFollow = -1;
		currentAction = -1;
		isPlayer2 = false;
		
	}
	/// <summary>
	/// Beyond clearFollow, this forces standing and, for the local avatar, releases the server
	/// interaction.
	/// </summary>
	public void endFollow() {
		clearFollow();
		action = STAND_ACTION_CURRENT;
		if(Canvas.avatar.ID == ID && IDInteract != -1) {
			ParkService.gI().clearInteract(IDInteract);
			IDInteract = -1;
			isWaitForAction = false;
			isControlByAction = false;
			if(isFromInteract) {
				isFromInteract = false;
			}
		}
	}
	
	private short actionFollow = -1;
	
	/// <summary>
	/// TimeStartFollow runs from 1 until it passes 3, about two seconds, then releases action
	/// control. A follower then zeroes the counter and drops posTo, and from then on faces the
	/// opposite way to its target (yaw + 180) every frame.
	/// </summary>
	public void updateFollow() {
		
		if(!isFollow)
			return;
		
		if(TimeStartFollow > 0) {
			TimeStartFollow += Time.deltaTime;
		}
		
		if(TimeStartFollow > 3) {
			isControlByAction = false;
		}
		
		if(isFollowSomeOne && targetAva != null) {
			
			if(TimeStartFollow > 3) {
				TimeStartFollow = 0;
				posTo = null;
			}
			
			lookRotation.eulerAngles = targetAva.lookRotation.eulerAngles + new Vector3(0f, 180f, 0f);
		}
	}
	
	/// <summary>
	/// Resets every action, seat, interaction and follow flag and returns to standing. A swimming
	/// avatar is switched back to its last move-stand set.
	/// </summary>
	public void resetAction() {
		
		Out.Log("resetAction player " + ID);
		clearFollow();
		
		isWaitChair = false;
		
		isWaitForAction = false;
		isControlByAction = false;
		isFromInteract = false;
		IDInteract = -1;
		lastAngle = -1;
        lastPosition = Vector3.zero;
		lastAction = -1;
		IDChair = -1;
		isOnActionItem = false;
									
		isWaitActionInteract = false;
		isOnDynamicObj = false;
		
		if(playerObj != null) {
			playerObj.transform.parent = null;
		}
			
		hideParticleAction();
		
		action = STAND_ACTION_CURRENT;
		currentAction = -1;
		
		if (TYPE_MOVE_STAND == TYPE_SWIM) { // set lai action mac quan
			setMoveStandAction(LAST_ID_MOVE_STAND);
		}
	}
	
	/// <summary>
	/// A clip counts as ended once it stops playing. In the inventory, shop, item-rotation and gift
	/// screens it must also reach its full length; elsewhere it ends 0.5 seconds early, so a
	/// 2-second clip is done at 1.5 seconds and the next crossfade can overlap it.
	/// </summary>
	public bool checkEndAnimation(string ani) {
		
		if(!playerObj.animation.IsPlaying(ani))
			return true;
		
		if(Canvas.currentScreen == InventoryScr.me || Canvas.currentScreen == ShopScr.me || Canvas.currentScreen == SelectRotateItem.me || Canvas.currentScreen == GiftClothScreen.me) {
			if (playerObj.animation[ani].time >= playerObj.animation[ani].length) {
				
				return true;
			}
		} else {
			if (playerObj.animation[ani].time >= playerObj.animation[ani].length - 0.5f) {
				
				return true;
			}
		}
		
		return false;
	}
	
	public override void paint(MyGraphics g) {
	    
	}
	
	/// <summary>
	/// Nothing runs until isDone. Screen coordinates are refreshed first; move() runs before
	/// updateAction so an arrival's switch to standing shows in the same frame.
	/// </summary>
	public override void update()
	{
	    base.update();
        
	    if (!isDone)
	        return;
		
	    updatePosition();
		
	    if (timeStartRun > 0)
	        timeStartRun--;
	    else 
			timeStartRun = 0;
			
	    move();
		updateAction();
	}
	
	/// <summary>
	/// Moving: measure the distance to the current waypoint (posTemp), or else to posTo, and snap
	/// once within 2*v. Then advance to the next waypoint, or finish the arrival. If neither target
	/// is set, dis stays 0 and the move ends at once. Standing or sitting: apply one queued
	/// PointMove.
	/// </summary>
	public void move() {
		
		if (action == MOVE_ACTION_CURRENT) {
			
			float dis = 0;
			if(posTemp != null && posTemp.pos != Vector2.zero) {
				
				dis = Mathf.Abs(Vector3.Distance(transform.position, new Vector3(posTemp.pos.x, transform.position.y, posTemp.pos.y)));
				
				if(dis < v * 2) {
					transform.position = new Vector3(posTemp.pos.x, transform.position.y, posTemp.pos.y);
				}
				
			} else if(posTo != null && posTo.pos != Vector2.zero) {
				
				
					dis = Mathf.Abs(Vector3.Distance(transform.position, new Vector3(posTo.pos.x, transform.position.y, posTo.pos.y)));
				if(dis < v * 2) {
					transform.position = new Vector3(posTo.pos.x, transform.position.y, posTo.pos.y);
				}
			}
			
			if (dis < v * 2) {
				
				// More waypoints: updatePath loads the next one into posTemp. Otherwise a finished
				// waypoint is cleared first, and the final arrival runs on a later frame.
				if(listPointPath != null){
					updatePath();
				} else 
				if(posTemp.pos != Vector2.zero) {
					posTemp.pos = Vector2.zero;
				}
				else {
					if(posTo != null) {
						// Arriving at a point that carries a join target triggers GameScr.doJoin
						// with it.
						if(posTo.sJoin != null) {
							GameScr.gI().doJoin(posTo.sJoin);
						}
						
						// A pending facing is applied once; setting direct to -1 marks it as used.
						if(posTo != null && posTo.direct != -1) {
							lookRotation = posTo.angle;
							posTo.direct = -1;
						}
						
						// The own avatar at a seat or action item (not at another player: IDuser2) asks to
						// sit (59, or the dynamic object's ask) and waits at posCur; GameScr.onSetAction seats it.
						if(posTo != null && posTo.action != -1 && !posTo.isNPCInteract && posTo.IDuser2 == -1 && ID == Canvas.avatar.ID) {
							// The dynamic object is used only when an interaction with it was
							// pending; otherwise the seat request goes straight to ParkService.
							DynamicObject dynObj = isWaitActionInteract ? Load.getDynamicObj(IDObjInteract) : null;
							if(dynObj != null)
								dynObj.askDoActionInteract(IDChair, indexChair, lookRotation.eulerAngles.y, posTo.posCur);
							else
								ParkService.gI().setAction(IDChair, indexChair, lookRotation.eulerAngles.y, posTo.posCur);
							isWaitChair = true;
							xToWait = (int)posTo.posCur.x;
							yToWait = (int)posTo.posCur.y;
							posTo.action = -1;
						}
					}
					
					
					// The final arrival always ends in standing; setTask may turn the avatar to
					// face toPlayer.
					action = STAND_ACTION_CURRENT;
					setTask();
				}
			}
		} else if(action == STAND_ACTION_CURRENT || action == SIT || action == GHE_CAO || action == NAM_GIUONG) {
			if (listMove.size() > 0) {
				
				PointMove point = (PointMove)listMove.elementAt(0);
				listMove.removeElementAt(0);
				
				// NPC interaction command: stop, mark the avatar as waiting, then place it.
				// typeMove -1 or above means walk there, and values above -1 also switch the
				// move-stand set, saving the old one. -3 glides without snapping, -2 teleports.
				// With a partner (IDuser2 set) and walking, the interaction details ride in posTo
				// until arrival; otherwise the interaction starts now.
				if(point.isNPCInteract) {
					resetMove();
					removeAction();
					isWaitForAction = true;
					TimeInteract = 0;
					if(point.IDuser2 == -1) {
						if(point.Pos_Interact != Vector3.zero) {
							if(point.typeMove >= -1) {
								if(point.typeMove > -1 && point.typeMove != CUR_ID_MOVE_STAND) {
									// setMoveStandAction clears lastAction, so it is kept and put
									// back around the call.
									short oldAction = lastAction;
									SAVE_ID_MOVE_STAND = CUR_ID_MOVE_STAND;
									((Avatar)this).setMoveStandAction(point.typeMove);
									lastAction = oldAction;
								}
								
								setPosTo(point.Pos_Interact.x, point.Pos_Interact.z, -1);
								if(point.angle_interact != -1)
									posTo.setAngle(point.angle_interact);	
							} else {
								if(point.typeMove == -3) {
									setPositionSmoothFull(point.Pos_Interact);
								} else if(point.typeMove == -2) {
									setPosition(point.Pos_Interact);
								}
								
								if(point.angle_interact != -1) {
									setRotateAngle(point.angle_interact);
								}
							}
						} else if(point.angle_interact != -1) {
							setRotateAngle(point.angle_interact);
						}
					} else if(point.Pos_Interact != Vector3.zero) {
						
						if(point.typeMove >= -1) {
							if(point.typeMove > -1 && point.typeMove != CUR_ID_MOVE_STAND) {
								short oldAction = lastAction;
								SAVE_ID_MOVE_STAND = CUR_ID_MOVE_STAND;
								((Avatar)this).setMoveStandAction(point.typeMove);
								lastAction = oldAction;
							}
							
							setPosTo(point.Pos_Interact.x, point.Pos_Interact.z,-1);
						
							posTo.action = point.action;
							posTo.posExactly = new Vector2(point.Pos_Interact.x, point.Pos_Interact.z);
							posTo.IDuser2 = point.IDuser2;
							posTo.Pos_Interact = point.Pos_Interact;
							posTo.Pos_Interact2 = point.Pos_Interact2;
							posTo.angle_interact = point.angle_interact;
							posTo.angle_interact2 = point.angle_interact2;
							posTo.endActionFrom = point.endActionFrom;
							posTo.endActionTo = point.endActionTo;
							posTo.IDFlyObj = point.IDFlyObj;
							posTo.isNPCInteract = true;
						}  else {
							if(point.typeMove == -3) {
								setPositionSmoothFull(point.Pos_Interact);
							} else if(point.typeMove == -2) {
								setPosition(point.Pos_Interact);
							}
							
							if(point.angle_interact != -1) {
								setRotateAngle(point.angle_interact);
							}
							
							GameScr.gI().onActionInterractNPC(ID, point.IDuser2, point.action, point.Pos_Interact, point.Pos_Interact2, point.angle_interact, point.angle_interact2,
				point.endActionFrom, point.endActionTo, point.IDFlyObj);
						}
					}else {
						if(point.angle_interact != -1) {
								setRotateAngle(point.angle_interact);
						}
						GameScr.gI().onActionInterractNPC(ID, point.IDuser2, point.action, point.Pos_Interact, point.Pos_Interact2, point.angle_interact, point.angle_interact2,
							point.endActionFrom, point.endActionTo,  point.IDFlyObj);
					}
					return;
				}
				// Seats 100 and 101 are exits: apply the given facing, action and exact spot, then
				// switch to move-stand set 1 (seat 100) or back to the last set (seat 101), and
				// release the seat.
				if(IDChair == 100 || IDChair == 101) {
					if(point.angle != -1)
						lookRotation.eulerAngles = new Vector3(0f, point.angle, 0f);
					if(point.action != -1)
						action = point.action;
					
					if(point.posExactly != Vector2.zero) {
						posTo = null;
						setPositionSmooth(new Vector3(point.posExactly.x, transform.position.y, point.posExactly.y));
					}
					
					if(IDChair == 100) {
						setMoveStandAction(1);
					} else {
						setMoveStandAction(LAST_ID_MOVE_STAND);
					}
					IDChair = -1;
					indexChair = -1;
					currentAction = -1;
					return;
				}
				
				// A point with neither action nor angle is a plain walk order, pathfound from the
				// current spot.
				if(point.action == -1 && point.angle == -1) {
					setPosToCur(point.x, point.z);
					if(point.angle_interact != -1 && posTo != null)
						posTo.setAngle(point.angle_interact);
				}
				
				if(point.angle != -1 || point.action != -1) {
					// For an NPC's send-food command, posExactly.x carries the customer ID rather
					// than a coordinate.
					if(isNPC() && point.action == ActionInfo.ACTION_SENDFOOD) {
                        int IDCust = (int)point.posExactly.x;
						GameScr.gI().onActionInterract(ID, IDCust, point.action, new Vector3(point.x, point.y, point.z), point.angle);
						return;
					}
					
					ActionInfo action2 = GameData.getActionInfo(point.action);
					// Face-type actions only play the face texture; the body action and position
					// stay as they are.
					if(action2 != null && action2.type == ActionInfo.Type_Face) {
						if(isPlayer2) {
							if(action2.IDTextureBefore2 > 0) {
								playFaceAni(action2.IDTextureBefore2);
							}
						} else {
							if(action2.IDTextureBefore > 0) {
								playFaceAni(action2.IDTextureBefore);
							}
						}
						return;
					}
					
					if(point.angle != -1)
						lookRotation.eulerAngles = new Vector3(0f, point.angle, 0f);
					
					if(point.action != -1) {
						action = point.action;
						currentAction = -1;
					}
					if(point.posExactly != Vector2.zero) {
						posTo = null;
						setPositionSmooth(new Vector3(point.posExactly.x, transform.position.y, point.posExactly.y));
					}
					
					// Riding an item: the model is parented to it with zero local rotation and
					// takes the parent's yaw; the chair's isDynamicObj flag marks dynamic-object
					// riding.
					if(point.parent != null && playerObj != null) {
						playerObj.transform.parent = point.parent;
						playerObj.transform.localEulerAngles = Vector3.zero;
						lookRotation.eulerAngles = point.parent.eulerAngles;
						
						isOnActionItem = true;
						
						if(IDChair != -1) {
							ChairObj chairObj = (ChairObj)Load.listChairs.elementAt(IDChair);
							if(chairObj != null && chairObj.isDynamicObj)
								isOnDynamicObj = true;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Consumes one queued command per call but applies only its face expression, ignoring movement
	/// and body actions.
	/// </summary>
	public void updateFaceAnimDance() {
		
		if (listMove.size() > 0) {
				
			PointMove point = (PointMove)listMove.elementAt(0);
			listMove.removeElementAt(0);
			
			if(point.action != -1) {
				ActionInfo actionInfo = GameData.getActionInfo(point.action);
				if(actionInfo.type == ActionInfo.Type_Face && actionInfo.IDTextureBefore > 0) {
					playFaceAni(actionInfo.IDTextureBefore);
				}
			}
			
		}
	}
	
	//move
    public void setTask() {
		// With no target player, the avatar ends standing; otherwise both avatars turn to face
		// each other.
		if(toPlayer == null) {
		    task = STAND_ACTION_CURRENT;
		    action = STAND_ACTION_CURRENT;
		} else {
            toPlayer.setFirDirect(transform.position);
			setFirDirect(toPlayer.transform.position);
		}
	}
	
	public void setFirDirect(Vector3 posTO) {
        setFirDirect(posTO, true);
	}
    /// <summary>
    /// The target is levelled to the avatar's height, so only yaw changes. A zero offset leaves the
    /// facing untouched. With applyNow false, only lookRotation is updated.
    /// </summary>
    public void setFirDirect(Vector3 posTO, bool applyNow) {
		posTO.y = transform.position.y;
		Vector3 q = posTO - transform.position;
		if(q != Vector3.zero) {
			lookRotation = Quaternion.LookRotation(q, Vector3.up);
			if(applyNow)
				transform.rotation = lookRotation;
		}
	}
	
	public void setRotateAngle(float angle) {
		lookRotation.eulerAngles = new Vector3(0f, angle, 0f);
		transform.rotation = lookRotation;
	}
	
    /// <summary>
    /// Stores the direction code that CRes.angle gives for the offset to the waypoint, with z
    /// negated, in FirstDirection.
    /// </summary>
    public void setPosTemp(Position pos) {
		posTemp = pos;
        setFirDirect(CRes.angle((int)(posTemp.pos.x - transform.position.x), -(int)(posTemp.pos.y - transform.position.z)));
	}

	public void setFirDirect(int dir) {
		FirstDirection = dir;
    }

	/// <summary>
	/// If seated, this only asks to stand up and returns false, so the caller must retry once the
	/// seat is released. Otherwise any held seat is released, invites and partner links are
	/// dropped, and pathfinding starts.
	/// </summary>
	public bool setPosTo(float xTo, float yTo) {
		if(isSitOnSomeThing()) {
			timeStartRun = 10;
			
			if(ID == Canvas.avatar.ID) {
				ParkService.gI().setAction(IDChair, indexChair, -1, new Vector2(xToWait, yToWait));
				isWaitChair = true;
			}
			return false;
		} else {
			if(ID == Canvas.avatar.ID && IDChair != -1) {
				ParkService.gI().setAction(IDChair, indexChair, -1, new Vector2(xToWait, yToWait));
			}
		}
		
		IDChair = -1;
		IDInvite = -1;
		
		if(posTo != null) {
			posTo.IDuser2 = -1;
		}
		
		setPosToCur(xTo, yTo);
		
		return true;
	}
	
	/// <summary>
	/// Drops the destination and path, restores a move-stand set saved for an interaction, and
	/// stands; for the local avatar, pending seat and action waits are cancelled too.
	/// </summary>
	public void resetMove() {
		posTo = null;
		resetPath();
		
		if(SAVE_ID_MOVE_STAND != -1) {
			setMoveStandAction(SAVE_ID_MOVE_STAND);
            SAVE_ID_MOVE_STAND = -1;
		}
		
		action = STAND_ACTION_CURRENT;
		currentAction = -1;
		
		if(Canvas.avatar != null && ID == Canvas.avatar.ID) {
			Canvas.avatar.isWaitChair = false;
			Canvas.avatar.isWaitForAction = false;
		}
	}
	
	/// <summary>
	/// Seeker callback. A failed search is ignored and the previous targets stay. Waypoint 0 is the
	/// start position, so walking begins at index 1.
	/// </summary>
	private void OnPath (Path pathNew) {
		if (!pathNew.error) {
            path = pathNew;
            setSmoothPath();
			currentWayPoint = 1;
			updatePath();
		}
	}
    
    /// <summary>
    /// Keeps only the even-indexed waypoints, plus none that lies exactly at the world origin. Five
    /// points keep indexes 0, 2 and 4; four points keep 0 and 2. posTo.pos is replaced by the last
    /// kept point, so with an even count the destination becomes the second-to-last node.
    /// </summary>
    private void setSmoothPath() {
        listPointPath = new MyVector();
        for(int i = 1; i < path.vectorPath.Count; i+=2) {
            path.vectorPath[i] = Vector3.zero;
        }
        
        Vector2 lastPoint = Vector2.zero;
        for(int i =0 ; i < path.vectorPath.Count; i++) {
            if(path.vectorPath[i] != Vector3.zero) {
                listPointPath.addElement(path.vectorPath[i]);
                lastPoint = new Vector2(path.vectorPath[i].x, path.vectorPath[i].z);
            }
        }
        
        path.vectorPath = null;
			
		if(posTo == null) {
			posTo = new Position(lastPoint);
		} else {
			posTo.pos = lastPoint;
		}
			
        
		// The Seeker is torn down after each path, and the raw path is dropped.
		seek.OnDestroy();
		path = null;
    }
	
    MyVector listPointPath = null;
	/// <summary>
	/// Walks straight to the point with no pathfinding or waypoint list. A seated avatar only asks
	/// to stand up and stays where it is.
	/// </summary>
	public void setPosToNotFind(float xTo, float yTo) {
		if(isSitOnSomeThing()) {
			timeStartRun = 10;
			
			if(ID == Canvas.avatar.ID) {
				ParkService.gI().setAction(IDChair, indexChair, -1, new Vector2(xToWait, yToWait));
				isWaitChair = true;
			}
			
			return;
		}
		
        IDChair = -1;
		
		if(transform == null) {
			return;
		}
		
        listPointPath = null;
        currentWayPoint = 0;
		
		posTemp = new Position(Vector2.zero);
		posTo = new Position(new Vector2(xTo, yTo));
        posTo.direct = RIGHT;
		action = MOVE_ACTION_CURRENT;
	}
	
	/// <summary>
	/// Loads the next waypoint into posTemp and switches standing to moving. When the list is used
	/// up, posTemp and the list are cleared, so move() finishes the arrival on a following frame.
	/// </summary>
	public void updatePath() {
		if(listPointPath == null || currentWayPoint >= listPointPath.size()) {
			posTemp.pos = Vector2.zero;
			listPointPath = null;
			return;
		}
		Vector3 wp = (Vector3)listPointPath.elementAt(currentWayPoint);
		currentWayPoint++;
		posTemp = new Position(new Vector2(wp.x, wp.z));
		
		if(action == STAND_ACTION_CURRENT)
            action = MOVE_ACTION_CURRENT;
	}
	
	/// <summary>
	/// Restarts pathfinding. Until OnPath arrives, posTemp is empty and move() measures against
	/// posTo.
	/// </summary>
	public void setPosToCur(float xTo, float yTo) {
		if(transform == null) {
			return;
		}
		
        listPointPath = null;
        currentWayPoint = 0;
        setPathFinding(xTo, yTo);
		posTemp = new Position(Vector2.zero);
		posTo = new Position(new Vector2(xTo, yTo));
		action = MOVE_ACTION_CURRENT;
	}
	
	/// <summary>
	/// Unlike setPosTo(x, y), this does not release a seat; it only sets timeStartRun when sitting.
	/// </summary>
	public void setPosTo(float xTo, float yTo, int dir) {
		if(this.action == SIT || this.action == GHE_CAO) {
			timeStartRun = 10;
		}
		
		setPathFinding(xTo, yTo);
		posTemp = new Position(Vector2.zero);
		posTo = new Position(new Vector2(xTo, yTo));
        posTo.direct = dir;
		action = MOVE_ACTION_CURRENT;
	}
	
	public void setPosTo(float xTo, float yTo, Quaternion angle) {
		if(this.action == SIT || this.action == GHE_CAO) {
			timeStartRun = 10;
		}
		
		setPathFinding(xTo, yTo); 
		posTemp = new Position(Vector2.zero);
		posTo = new Position(new Vector2(xTo, yTo));
        posTo.angle = angle;
		posTo.direct = RIGHT;
		action = MOVE_ACTION_CURRENT;
	}
	
	/// <summary>
	/// Like setPosTo with an angle, but completion goes through OnPathItemHouse, which keeps the
	/// exact target. A seated local avatar also sends a leave request.
	/// </summary>
	public void setPosToItemHouse(float xTo, float yTo, Quaternion angle) {
		
		if(isSitOnSomeThing()) {
			timeStartRun = 10;
			if(ID == Canvas.avatar.ID) {
				ParkService.gI().setAction(IDChair, indexChair, -1, new Vector2(xToWait, yToWait));
				isWaitChair = true;
				IDChair = -1;
			}
		}
		
		if(this.action == SIT || this.action == GHE_CAO) {
			timeStartRun = 10;
		}
		
		if(transform == null && playerObj != null) {
			transform = playerObj.transform;
		}
		
		if(transform != null) {
			seek.StartPath(transform.position, new Vector3(xTo, transform.position.y, yTo), OnPathItemHouse);
		}
		posTemp = new Position(Vector2.zero);
		posTo = new Position(new Vector2(xTo, yTo));
        posTo.angle = angle;
		posTo.direct = RIGHT;
		action = MOVE_ACTION_CURRENT;
	}
	
	private void OnPathItemHouse (Path pathNew) {
		if (!pathNew.error) {
            path = pathNew;
            setSmoothPathItemHouse();
			currentWayPoint = 1;
			updatePath();
		}
	}
    
    /// <summary>
    /// Same thinning as setSmoothPath. Then, if the thinned path stops short of posTo, the exact
    /// target is appended twice at the path's last height, and posTo keeps its original point.
    /// </summary>
    private void setSmoothPathItemHouse() {
        listPointPath = new MyVector();
        for(int i = 1; i < path.vectorPath.Count; i+=2) {
            path.vectorPath[i] = Vector3.zero;
        }
        
        Vector2 lastPoint = Vector2.zero;
        for(int i =0 ; i < path.vectorPath.Count; i++) {
            if(path.vectorPath[i] != Vector3.zero) {
                listPointPath.addElement(path.vectorPath[i]);
                lastPoint = new Vector2(path.vectorPath[i].x, path.vectorPath[i].z);
            }
        }
        
		if(posTo != null && listPointPath.size() > 0) {
			Vector3 posEndPath = (Vector3)listPointPath.elementAt(listPointPath.size() - 1);
			Vector2 _pos = new Vector2(posEndPath.x, posEndPath.z);
			
			if(_pos != posTo.pos) {
				listPointPath.addElement(new Vector3(posTo.pos.x, posEndPath.y, posTo.pos.y));
				listPointPath.addElement(new Vector3(posTo.pos.x, posEndPath.y, posTo.pos.y));
			}
		}
		
        path.vectorPath = null;
			
		if(posTo == null) {
			posTo = new Position(lastPoint);
		}
		
		seek.OnDestroy();
		path = null;
    }
	
	/// <summary>
	/// Without a transform, no search is started and the caller's new targets are left with no
	/// path.
	/// </summary>
	private void setPathFinding(float xTo, float yTo) {
		if(transform == null && playerObj != null) {
			transform = playerObj.transform;
		}
		
		if(transform != null) {
			seek.StartPath(transform.position, new Vector3(xTo, transform.position.y, yTo), OnPath);
		}
		
		
	}
	
	/// <summary>
	/// Destroys any hit effect, drops every queued command and the destination; the action itself
	/// is not changed.
	/// </summary>
	public void removeAction() {
		if(hitEffectObj != null)
			UnityEngine.Object.DestroyObject(hitEffectObj);
		
		listMove.removeAllElements();
		posTo = null;
	}
	
	public void resetPath() {
		currentWayPoint = 0;
        listPointPath = null;
        if(posTemp != null)
            posTemp.pos = Vector2.zero;
	}
	
	/// <summary>
	/// Teleports both the cached transform and the model, then drops the path so no stale waypoint
	/// pulls the avatar back.
	/// </summary>
	public void setPosition(Vector3 posTo) {
		transform.position = posTo;
		
		if(playerObj != null)
			playerObj.transform.position = posTo;
		
		resetPath();
	}
	
	public bool isSetPositionSmooth;
	public bool isSetPositionSmoothFull;
	private Vector3 SetPositionSmoothPos = Vector3.zero;
	private float timeSetPosSmooth;
	
	/// <summary>
	/// The target is first projected onto the ground by Avatar.getRayCastToY; updateAction then
	/// glides toward it. Non-full mode may snap; full mode only glides.
	/// </summary>
	public void setPositionSmooth(Vector3 posTo) {
		posTo = Avatar.getRayCastToY(posTo);
		isSetPositionSmooth = true;
		isSetPositionSmoothFull = false;
		SetPositionSmoothPos = posTo;
		
		resetPath();
	}
	
	public void setPositionSmoothFull(Vector3 posTo) {
		setPositionSmooth(posTo);
		isSetPositionSmoothFull = true;
	}
	
	// face
	public GameObject faceObj;
    public Renderer faceRenderer;
	public SkinnedMeshRenderer faceSkinRenderer;
	
	public int blendshapeCount = 0;
	private static bool isLoadFaceTexture = false;
	
	/// <summary>
	/// Blend-shape indexes: 0 is the default face, 1 the talking mouth and 2 closed eyes.
	/// </summary>
	private static short Type_faceDefault = 0;
	private static short Type_faceTalk = 1;
	private static short Type_faceCloseEye = 2;
	
	/// <summary>
	/// mainFace is the resting expression and currentTypeFace the one shown now. curWeight ramps
	/// from 0 to 100. stepWeight is reset to 0 by every face call; values 1 and 2 pulse the weight
	/// between 80 and 100.
	/// </summary>
	private int mainFace = Type_faceDefault;
	private int currentTypeFace = Type_faceDefault;
	
	private float timePlayAniFace = 0f;
	private float timeRandCloseEyes = 0f;
	private bool isPlayFaceAni = false;
    private int curWeight = 0;
    private int stepWeight = 0;
    
    private int curWeightChat = 0;
    private int stepWeightChat = 0;
	
	public void changeBlendShapeFace(int type, int weight) {
		if(faceSkinRenderer == null)
			return;
		faceSkinRenderer.SetBlendShapeWeight(type, weight);
	}
	
	// load texture
	
	
	public void changeFace(short type, short IDtexture) {
		// A positive texture ID swaps the face texture when it exists. The blend-shape change
		// below then happens independently.
		if(IDtexture > 0) {
			short IDface = IDtexture;
			if(faceRenderer != null && GameData.getTextureFaceInfo(IDface) != null 
				&& GameData.getTextureFaceInfo(IDface).getTexture() != null) {
				faceRenderer.material.mainTexture = GameData.getTextureFaceInfo(IDface).getTexture();
    	    }
		} 
    
		
		// Sets a new resting expression that fades in from 0, while the old one is queued in
		// stopBlendShapeType to fade out. Types at or beyond blendshapeCount, or equal to the
		// current resting face, are ignored after the texture swap.
		if(type >= blendshapeCount)
			return;
		
		if(mainFace == type)
			return;
		
		mainFace = type;
		if(stopBlendShapeType != -1 && stopBlendShapeType != currentTypeFace) {
			changeBlendShapeFace(stopBlendShapeType, 0);
		}
		if(currentTypeFace != mainFace) {
			stopBlendShapeType = currentTypeFace;
		}
		
		if(stopBlendShapeType == type) {
			stopBlendShapeType = -1;
		}
		
		curWeight = 0;
		stepWeight = 0;
		
		changeBlendShapeFace(type, curWeight);
		
		isPlayFaceAni = true;
		timePlayAniFace = 0f;
		
		currentTypeFace = mainFace;
	}
	
	/// <summary>
	/// Plays a temporary expression. Only one shape fades out at a time: a shape still fading from
	/// earlier is zeroed at once before the current one takes its place.
	/// </summary>
	public void playFaceAni(int type) {
		if(type >= blendshapeCount)
			return;
		
		if(mainFace == type)
			return;
		
		if(stopBlendShapeType != -1 && stopBlendShapeType != currentTypeFace) {
			changeBlendShapeFace(stopBlendShapeType, 0);
		}
		if(currentTypeFace != mainFace) {
			stopBlendShapeType = currentTypeFace;
		}
		
		if(stopBlendShapeType == type) {
			stopBlendShapeType = -1;
		}
		
		curWeight = 0;
		stepWeight = 0;
		
		changeBlendShapeFace(type, curWeight);
		currentTypeFace = type;
		
		isPlayFaceAni = true;
		timePlayAniFace = 0f;
	}
	
	/// <summary>
	/// Returns to the resting expression immediately at weight 0, so it ramps back in, and queues
	/// the temporary shape to fade out.
	/// </summary>
	public void stopFaceAni() {
		
		if(stopBlendShapeType != -1 && stopBlendShapeType != currentTypeFace) {
			changeBlendShapeFace(stopBlendShapeType, 0);
		}
		
		if(currentTypeFace != mainFace) {
			stopBlendShapeType = currentTypeFace;
		}
		
		curWeight = 0;
		stepWeight = 0;
		
		changeBlendShapeFace(mainFace, curWeight);
		
		isPlayFaceAni = false;
		timePlayAniFace = 0f;
		currentTypeFace = mainFace;
	}
	
	/// <summary>
	/// Per-frame face update. While chat is set, the talking shape moves in a triangle wave of 15
	/// per frame, from 0 up past 100 to 105, then down below 0 to -15, and so on. After chat ends
	/// it eases down in steps of 15.
	/// </summary>
	public void updateFace() {
		if(faceObj == null || faceSkinRenderer == null)
			return;
		
		//update mouth
		if(chat != null) {
			if(stepWeightChat == 0) {
				curWeightChat += 15;
				if(curWeightChat > 100) {
					stepWeightChat = 1;
				}
			}
			if(stepWeightChat == 1) {
				curWeightChat -= 15;
				if(curWeightChat < 0) {
					stepWeightChat = 0;
				}
			}
            changeBlendShapeFace(Type_faceTalk, curWeightChat);
		} else {
			if(curWeightChat > 0) {
				curWeightChat -= 15;
                changeBlendShapeFace(Type_faceTalk, curWeightChat);
                
			}
			
		}
		
        // The timer stops growing at about 20 seconds, which is above every threshold used below.
        if (timePlayAniFace < 20f) {
            timePlayAniFace += Time.deltaTime;
            
        }
     
		// Resting face: ramp to 100 in steps of 20, then blink (close-eye shape) after a random 5
		// to 10 seconds.
		if(mainFace == currentTypeFace) {
			
			
			if(!isPlayFaceAni) {
				if(curWeight < 100) {
					curWeight += 20;
				} 
				
				if(curWeight > 100) {
					curWeight = 100;
				}
				
				faceSkinRenderer.SetBlendShapeWeight(mainFace, curWeight);
				
				
					
				if(timeRandCloseEyes == 0) {
					timeRandCloseEyes = UnityEngine.Random.Range(5f, 10f);
				}
				
				if(timePlayAniFace >= timeRandCloseEyes) {
					timePlayAniFace = 0;
					timeRandCloseEyes = UnityEngine.Random.Range(5f, 10f);
					playFaceAni(Type_faceCloseEye);
				}
			}
		} else {
			// While a temporary expression shows, the resting shape fades out by 20 per frame.
			float weightMain = faceSkinRenderer.GetBlendShapeWeight(mainFace);
			
			if(weightMain > 0) {
				weightMain -= 20;
			}
			
			if(weightMain < 0) {
				weightMain = 0;
			}
			
			faceSkinRenderer.SetBlendShapeWeight(mainFace, weightMain);
		}
		
		// The queued shape fades by 20 per frame and is released once it would go below 0.
		if(stopBlendShapeType != -1) {
			float weightTemp = faceSkinRenderer.GetBlendShapeWeight(stopBlendShapeType);
			
			if(weightTemp > 0) {
				weightTemp -= 20;
			}
			
			if(weightTemp < 0) {
				weightTemp = 0;
				stopBlendShapeType = -1;
			} else {
				faceSkinRenderer.SetBlendShapeWeight(stopBlendShapeType, weightTemp);
			} 
		}
		
		if(isPlayFaceAni || currentTypeFace != mainFace) {
			
			if(stepWeight == 0 && curWeight < 100) {
				curWeight += 20;
				if(curWeight > 100) {
					curWeight = 100;
				}
				changeBlendShapeFace(currentTypeFace, curWeight);
			}
			
			
			if(stepWeight > 0) {
				if(stepWeight == 1) {
					curWeight--;
					if(curWeight < 80) {
						stepWeight = 2;
					}
				} else if(stepWeight == 2) {
					curWeight++;
					if(curWeight >= 100) {
						stepWeight = 1;
					}
				}
				
				changeBlendShapeFace(currentTypeFace, curWeight);
			}
			

			// Temporary expressions end on their own: closed eyes after 0.3 seconds, which makes a
			// blink; anything else after 7 seconds, or 15 on SeftfieScr.me.
			switch (currentTypeFace) {

                case 2:
					if(timePlayAniFace >= 0.3f) {
						stopFaceAni();
					}
				break;
				default:
					float timeStopFace = 7;
				
					if(Canvas.currentScreen == SeftfieScr.me) {
						timeStopFace = 15;
					}
					
					if(timePlayAniFace >= timeStopFace) {
						stopFaceAni();
					}
					break;
			}
		} 
	}
	
	private int stopBlendShapeType = -1;
	
	//Pet	
    public int IDplayer = -1;
	public short IDpet = -1;
	
	
    public Pet mainPet;
	public short actionPet;
	public short IDmainPet;
	
	public bool isInteractPet;
	public bool isPlayActionPet = false;
	
	/// <summary>
	/// Counts as seated in any sit, high-seat or bed pose, the sofa-cafe action, or while riding an
	/// action item that holds a seat.
	/// </summary>
	public bool isSitOnSomeThing() {
		if(action == SIT || action == GHE_CAO || action == NAM_GIUONG || action == ActionInfo.ACTION_SOFA_CAFE || (isOnActionItem && IDChair != -1)) {
			return true;
		}
		return false;
	}
	public bool isInteractOnChair() {
		ActionInfo actionInfo = GameData.getActionInfo(action);
		if(actionInfo == null) {
			return false;
		}
		if(actionInfo.type == ActionInfo.Type_TT_Giuong1 ||
		   actionInfo.type == ActionInfo.Type_TT_Giuong2 ||
		   actionInfo.type == ActionInfo.Type_TT_Ghe1 ||
		   actionInfo.type == ActionInfo.Type_TT_Ghe2) {
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Acts on Canvas.avatar, whichever avatar it is called on.
	/// </summary>
	public void resetSitOnSomeThing() {
		if(Canvas.avatar.isSitOnSomeThing()) {
			ParkService.gI().setAction(Canvas.avatar.IDChair, Canvas.avatar.indexChair, -1, new Vector2(Canvas.avatar.xToWait, Canvas.avatar.yToWait));
		}
	}
	
	/// <summary>
	/// Returns true for other avatars without doing anything. For the local avatar it returns false
	/// only while riding a dynamic object, after asking to stop; the caller must wait for that.
	/// Otherwise every quest, food, follow, interaction and seat state is released before returning
	/// true.
	/// </summary>
	public bool clearActionBeforeChangeMap() {
		
		if(ID != Canvas.avatar.ID) {
			return true;
		}
		
		Out.Log("--clearActionBeforeChangeMap!");
		
		if(Canvas.avatar.isOnDynamicObj) { // on cable
			
			Canvas.load.askStopInteract();
			
			return false;
		}
		
		Canvas.avatar.setActionQuest(-1);
		if(Canvas.avatar.isOrderFood()) {
			Canvas.avatar.subMenu.isOrderFood = false;
			Canvas.avatar.subMenu.curAction = null;
		}
		Canvas.avatar.removePartFood();
		if(isFollow) {
			endFollow();
		}
		if(Canvas.avatar.IDInteract != -1) {
          ParkService.gI().clearInteract(Canvas.avatar.IDInteract);
		}
		
		if(Canvas.avatar.isSitOnSomeThing()) {
			ParkService.gI().setAction(Canvas.avatar.IDChair, Canvas.avatar.indexChair, -1, new Vector2(Canvas.avatar.xToWait, Canvas.avatar.yToWait));
		}
		Canvas.avatar.targetAva = null;
		
		return true;
	}
	
	/// <summary>
	/// Same cleanup as clearActionBeforeChangeMap, but it stops at the first step that needs the
	/// server (follow, interaction or seat) and returns false. Each call undoes one layer, and the
	/// new action should go ahead only once this returns true. Quest and food state are always
	/// cleared.
	/// </summary>
	public bool clearActionBeforeDoSomething() {
		
		if(ID != Canvas.avatar.ID) {
			return true;
		}
		
		Out.Log("--clearActionBeforeDoSomething!");

		if(Canvas.avatar.isOnDynamicObj) { // on cable
			
			Canvas.load.askStopInteract();
			
			return false;
		}
		
		Canvas.avatar.setActionQuest(-1);
		if(Canvas.avatar.isOrderFood()) {
			Canvas.avatar.subMenu.isOrderFood = false;
			Canvas.avatar.subMenu.curAction = null;
		}
		Canvas.avatar.removePartFood();
		if(isFollow) {
			endFollow();
			
			return false;
		}
		if(Canvas.avatar.IDInteract != -1) {
          ParkService.gI().clearInteract(Canvas.avatar.IDInteract);
			
			return false;
		}
		
		if(Canvas.avatar.isSitOnSomeThing()) {
			ParkService.gI().setAction(Canvas.avatar.IDChair, Canvas.avatar.indexChair, -1, new Vector2(Canvas.avatar.xToWait, Canvas.avatar.yToWait));
		
			return false;
		}
		
		Canvas.avatar.targetAva = null;
		
		return true;
	}
	
	/// <summary>
	/// Runs every cleanup step without stopping, starting with a leave request when on a dynamic
	/// object; only the local avatar is affected.
	/// </summary>
	public void clearAllAction() {
		if(ID != Canvas.avatar.ID) {
			return;
		}
		
		Out.Log("--clearAllAction!");
		
		if(Canvas.avatar.isOnDynamicObj && Canvas.avatar.IDChair != -1) {
			ParkService.gI().setAction(Canvas.avatar.IDChair, Canvas.avatar.indexChair, -1, new Vector2(Canvas.avatar.xToWait, Canvas.avatar.yToWait));
		}
		
		Canvas.avatar.setActionQuest(-1);
		if(Canvas.avatar.isOrderFood()) {
			Canvas.avatar.subMenu.isOrderFood = false;
			Canvas.avatar.subMenu.curAction = null;
		}
		Canvas.avatar.removePartFood();
		if(isFollow) {
			endFollow();
		}
		if(Canvas.avatar.IDInteract != -1) {
           ParkService.gI().clearInteract(Canvas.avatar.IDInteract);
		}
		
		if(Canvas.avatar.isSitOnSomeThing()) {
			ParkService.gI().setAction(Canvas.avatar.IDChair, Canvas.avatar.indexChair, -1, new Vector2(Canvas.avatar.xToWait, Canvas.avatar.yToWait));
		}
		Canvas.avatar.targetAva = null;
	}

	/// <summary>
	/// Any previous pet action is cleared, and the server is notified for the local avatar, even if
	/// the new action then turns out to be unknown or has no IDAnim2 clip. On success, updateAction
	/// takes the pet branch from the next frame.
	/// </summary>
	public void setActionWithPet(short action, int IDplayer1, short IDpet1){
		Out.Log("setActionWithPet " + action + " " + IDpet1);
	    clearActionPet();
		
		PetActionInfo actionInfo = PetManager.getPetActionInfo(action);
		if (actionInfo == null){
			return;
		}
		string ani = actionInfo.IDAnim2.Trim();
		if(ani == string.Empty) {
			return;
		}
		
		isInteractPet=true;
		isPlayActionPet=false;
		actionPet=action;
		IDplayer = IDplayer1;
		IDpet = IDpet1;
		
		isWaitForAction = true;
	}
	
	/// <summary>
	/// The server is notified only for the local avatar and only when a pet interaction is
	/// recorded.
	/// </summary>
	public void clearActionPet(){
		if(ID == Canvas.avatar.ID && IDplayer != -1 && IDpet != -1) {
			GlobalService.gI().clearInteractPet(IDplayer, IDpet, IDmainPet);
		}
		
		isInteractPet = false;
		isPlayActionPet = false;
		IDplayer = -1;
		IDpet = -1;
		actionPet = -1;
		isWaitForAction = false;
	}
}
