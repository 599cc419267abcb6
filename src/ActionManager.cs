using UnityEngine;

/// <summary>
/// The move/stand sets sent after login (indexed by set id) and the per-avatar defaults: move/stand
/// set, resting face and body size.
/// </summary>
public class ActionManager
{
	public static MyVector listActionDefault = new MyVector();
	public static MyVector listActionType = new MyVector();
	/// <summary>
	/// Actions that open the selfie screen.
	/// </summary>
	public static MyVector listEmotion = new MyVector();
	/// <summary>
	/// The id sent after the tables; 0 when the message has none.
	/// </summary>
	public static short id;

	public static void setData(MyVector listActionDefault, MyVector listActionType, MyVector listEmotion, short id)
	{
		ActionManager.listActionDefault = listActionDefault;
		ActionManager.listActionType = listActionType;
		ActionManager.listEmotion = listEmotion;
		ActionManager.id = id;
	}

	public static bool checkActionSelfie(short action)
	{
		for (int i = 0; i < listEmotion.size(); i++)
		{
			if ((short)listEmotion.elementAt(i) == action)
			{
				return true;
			}
		}
		return false;
	}

	private static Avatar getAvatar(int idAvatar)
	{
		if (Canvas.avatar != null && Canvas.avatar.ID == idAvatar)
		{
			return Canvas.avatar;
		}
		return Load.getAvatar(idAvatar);
	}

	public static void setStateDefault(int idAvatar, short idModel)
	{
		Avatar ava = getAvatar(idAvatar);
		if (ava != null)
		{
			ava.setMoveStandAction(idModel);
		}
	}

	/// <summary>
	/// idModel is the blend shape of the resting face, idIcon its texture.
	/// </summary>
	public static void setFaceDefault(int idAvatar, short idIcon, short idModel)
	{
		Avatar ava = getAvatar(idAvatar);
		if (ava != null)
		{
			ava.faceDefault = idModel;
			ava.faceTextureDefault = idIcon;
			ava.changeFace(idModel, idIcon);
		}
	}

	public static void setSizePlayer(int idAvatar, Vector3 size)
	{
		Avatar ava = getAvatar(idAvatar);
		if (ava != null)
		{
			ava.sizePlayer = size;
			if (ava.playerObj != null)
			{
				ava.playerObj.transform.localScale = size;
			}
		}
	}
}
