/*
 * Plain data record for one wedding step: cut-scene, effect and filter types, groom and bride
 * start and end positions, actions and speeds, camera placement, music, and collections of chat,
 * map item and guest entries.
 */
using UnityEngine;

public class WeddingInfo
{
	public short stepID;
	public sbyte typeCutScene;
	public sbyte typeEffect;
	public sbyte typeFilter;
	public short timeEndStep;
	public short actionGroom;
	public short actionBride;
	public short angleGroom;
	public short angleBride;
	public Vector3 posFromGroom;
	public Vector3 posFromBride;
	public Vector3 posToGroom;
	public Vector3 posToBride;
	public short vMoveGroom;
	public short vMoveBride;
	public short actionFollow;
	public MyVector listCameraID;
	public short MusicID;
	public short angleCam;
	public Vector3 posCam;
	public MyVector listChatInfo;
	public MyVector listWeddingItemMap;
	public bool isFreeActionGuest;
	public bool isFreeChatGuest;
	public MyVector listWeddingActionGuest;
	public MyVector listRandomPosMapObj;
	public MyVector listWeddingCustomGuest;
}
