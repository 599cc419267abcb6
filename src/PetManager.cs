using UnityEngine;

/// <summary>
/// The pets on the map (listPet, every player's, keyed by owner and pet ID), the pet catalogues
/// GameData reads, the player's pet items, and the server's pet commands (-89). A pet moves and
/// animates in its own update while in use; stopUpdatePet freezes them all. petInfo is the pet a
/// profile shows. The show/hide calls take a flag that callers name hide but that shows the models
/// when true: DanceScr passes false to put the pets away for a round.
/// </summary>
public class PetManager
{
	public static MyVector listPet = new MyVector();
	public static MyVector listPetInfo = new MyVector();
	public static MyVector listPetActionInfo = new MyVector();
	/// <summary>PetItemInfo: the kinds of pet item.</summary>
	public static MyVector listItemInfo = new MyVector();
	/// <summary>PetItem: the player's own items.</summary>
	public static MyVector listItemMainChar = new MyVector();
	public static sbyte countPetHome, countPetUse;
	/// <summary>Server settings of the follow behaviour, in map units.</summary>
	public static sbyte distanceFollow, distanceStop, distanceInteract;
	public static bool stopUpdatePet = false;
	public static Pet petInfo;

	public static Pet getPet(int IDPlayer, short ID)
	{
		for (int i = 0; i < listPet.size(); i++)
		{
			Pet p = (Pet)listPet.elementAt(i);
			if (p.IDPlayer == IDPlayer && p.ID == ID)
			{
				return p;
			}
		}
		return null;
	}

	public static PetInfo getPetInfo(short IDinfo)
	{
		for (int i = 0; i < listPetInfo.size(); i++)
		{
			PetInfo p = (PetInfo)listPetInfo.elementAt(i);
			if (p.IDInfo == IDinfo)
			{
				return p;
			}
		}
		return null;
	}

	public static PetActionInfo getPetActionInfo(short action)
	{
		for (int i = 0; i < listPetActionInfo.size(); i++)
		{
			PetActionInfo p = (PetActionInfo)listPetActionInfo.elementAt(i);
			if (p.ID == action)
			{
				return p;
			}
		}
		return null;
	}

	public static void AddPet(Pet pet)
	{
		listPet.addElement(pet);
	}

	public static void updatePet()
	{
		if (stopUpdatePet)
		{
			return;
		}
		for (int i = 0; i < listPet.size(); i++)
		{
			Pet p = (Pet)listPet.elementAt(i);
			if (p.isUse)
			{
				p.update();
			}
		}
	}

	public static void resetPosAllPet()
	{
		for (int i = 0; i < listPet.size(); i++)
		{
			Pet p = (Pet)listPet.elementAt(i);
			if (p.isUse)
			{
				p.resetPos();
			}
		}
	}

	/// <summary>
	/// The player's pets stop being used and lose their models; the server then marks the ones in
	/// use again, and those build theirs anew in updatePet.
	/// </summary>
	public static void hidePet(int IDPlayer)
	{
		for (int i = 0; i < listPet.size(); i++)
		{
			Pet p = (Pet)listPet.elementAt(i);
			if (p.IDPlayer == IDPlayer)
			{
				p.isUse = false;
				p.deleteData();
			}
		}
	}

	/// <summary>
	/// Puts the pet away (as hidePet), or only hides its model while its owner rides a dynamic
	/// object (byDynamic).
	/// </summary>
	public static void showHidePet(int IDPlayer, short ID, bool byDynamic)
	{
		Pet p = getPet(IDPlayer, ID);
		if (p == null)
		{
			return;
		}
		if (byDynamic)
		{
			setModelActive(p, false);
			return;
		}
		p.isUse = false;
		p.deleteData();
	}

	/// <summary>
	/// All the player's pets, or only pet ID when one is given. hide true shows them.
	/// </summary>
	public static void showHideModelPet(int IDPlayer, bool hide, short ID = -1)
	{
		for (int i = 0; i < listPet.size(); i++)
		{
			Pet p = (Pet)listPet.elementAt(i);
			if (p.IDPlayer == IDPlayer && (ID == -1 || p.ID == ID))
			{
				setModelActive(p, hide);
			}
		}
	}

	public static void showHideAllModelPet(bool hide)
	{
		for (int i = 0; i < listPet.size(); i++)
		{
			setModelActive((Pet)listPet.elementAt(i), hide);
		}
	}

	/// <summary>
	/// The avatar's main pet; 0 means none. The main pet is in use.
	/// </summary>
	public static void setMainPet(int IDPlayer, short ID)
	{
		Pet p = ID == 0 ? null : getPet(IDPlayer, ID);
		if (p != null)
		{
			p.isUse = true;
		}
		Avatar ava = getAvatar(IDPlayer);
		if (ava != null)
		{
			ava.IDmainPet = ID;
			ava.mainPet = p;
		}
	}

	public static void deletePet(int IDPlayer)
	{
		for (int i = listPet.size() - 1; i >= 0; i--)
		{
			Pet p = (Pet)listPet.elementAt(i);
			if (p.IDPlayer == IDPlayer)
			{
				removeAt(i);
			}
		}
	}

	public static void deletePet(int IDPlayer, short ID)
	{
		for (int i = listPet.size() - 1; i >= 0; i--)
		{
			Pet p = (Pet)listPet.elementAt(i);
			if (p.IDPlayer == IDPlayer && p.ID == ID)
			{
				removeAt(i);
			}
		}
	}

	/// <summary>
	/// Removes the player's pets that are not in listKeep.
	/// </summary>
	public static void deleteOldPet(int IDPlayer, short[] listKeep)
	{
		for (int i = listPet.size() - 1; i >= 0; i--)
		{
			Pet p = (Pet)listPet.elementAt(i);
			if (p.IDPlayer == IDPlayer && System.Array.IndexOf(listKeep, p.ID) < 0)
			{
				removeAt(i);
			}
		}
	}

	/// <summary>
	/// isAll (logout, restart) removes every pet. Otherwise (map change) other players' pets are
	/// removed and the player's own lose only their models, rebuilt on the next map.
	/// </summary>
	public static void deleteAllPet(bool isAll)
	{
		for (int i = listPet.size() - 1; i >= 0; i--)
		{
			Pet p = (Pet)listPet.elementAt(i);
			if (isAll || Canvas.avatar == null || p.IDPlayer != Canvas.avatar.ID)
			{
				removeAt(i);
			}
			else
			{
				p.deleteData();
			}
		}
		if (isAll && petInfo != null)
		{
			petInfo.deleteData();
			petInfo = null;
		}
	}

	/// <summary>
	/// A new petInfo of kind IDinfo for a profile view; the caller fills in the rest.
	/// </summary>
	public static void loadPetShowInfo(int IDPlayer, short IDinfo, Vector3 pos)
	{
		if (petInfo != null)
		{
			petInfo.deleteData();
		}
		petInfo = new Pet();
		petInfo.IDPlayer = IDPlayer;
		petInfo.IDinfo = IDinfo;
		petInfo.position = pos;
		petInfo.isUse = true;
	}

	/// <summary>
	/// The pet does actionP at pos, and the avatar IDactor (when on the map and not already doing
	/// so) does action with it.
	/// </summary>
	public static void doActionPet(int IDPlayer, short ID, short actionP, short action, Vector3 pos, int IDactor, short IDpetActor)
	{
		onSetActionPet(IDPlayer, ID, actionP, action, pos, IDactor, IDpetActor);
		Avatar ava = getAvatar(IDactor);
		if (ava != null && action > 0 && !(ava.isInteractPet && ava.actionPet == action && ava.IDpet == ID))
		{
			ava.setActionWithPet(action, IDPlayer, ID);
		}
	}

	/// <summary>
	/// Sets the pet's action (and place); the pet plays it from its next update.
	/// </summary>
	public static void onSetActionPet(int IDPlayer, short ID, short actionP, short action, Vector3 pos, int IDactor, short IDpetActor)
	{
		Pet p = getPet(IDPlayer, ID);
		if (p == null)
		{
			return;
		}
		p.action = actionP;
		if (pos != Vector3.zero)
		{
			p.setPosition(pos);
		}
	}

	/// <summary>
	/// Type 0 sends the pet walking to pos with the action; other types place it there.
	/// </summary>
	public static void onActionPet(int IDPlayer, short ID, short type, short action, Vector3 pos)
	{
		Pet p = getPet(IDPlayer, ID);
		if (p == null)
		{
			return;
		}
		if (type == 0)
		{
			p.onMove(p.typeMove, action, pos);
		}
		else
		{
			onSetActionPet(IDPlayer, ID, action, -1, pos, -1, -1);
		}
	}

	/// <summary>
	/// The interaction ends: the pet stands and the avatar that played with it lets go (without
	/// telling the server again).
	/// </summary>
	public static void clearInteract(int IDPlayer, short ID, int IDchar, short IDpetChar)
	{
		Pet p = getPet(IDPlayer, ID);
		if (p != null)
		{
			p.action = p.ACT_STAND;
		}
		Avatar ava = getAvatar(IDchar);
		if (ava != null && ava.isInteractPet && ava.IDpet == ID)
		{
			ava.IDplayer = -1;
			ava.clearActionPet();
		}
	}

	public static void onFollowChar(int IDPlayer, short ID, sbyte type, short timeStop, short timeInteract, int IDchar)
	{
		Pet p = getPet(IDPlayer, ID);
		if (p == null)
		{
			return;
		}
		p.petFollow = null;
		p.avatarFollow = getAvatar(IDchar);
		p.typeFollow = type;
		p.timeStop = timeStop;
		p.timeInteract = timeInteract;
	}

	public static void onFollowPet(int IDPlayer, short ID, sbyte type, short timeStop, short timeInteract, int IDPlayerFollow, short IDpetFollow)
	{
		Pet p = getPet(IDPlayer, ID);
		if (p == null)
		{
			return;
		}
		p.avatarFollow = null;
		p.petFollow = getPet(IDPlayerFollow, IDpetFollow);
		p.typeFollow = type;
		p.timeStop = timeStop;
		p.timeInteract = timeInteract;
	}

	/// <summary>
	/// Ends the pet's follow, and the other pet's follow of it.
	/// </summary>
	public static void clearFollow(int IDPlayer, short ID, int IDchar, short IDpetChar)
	{
		Pet p = getPet(IDPlayer, ID);
		if (p != null)
		{
			p.avatarFollow = null;
			p.petFollow = null;
		}
		Pet other = getPet(IDchar, IDpetChar);
		if (other != null && other.petFollow == p)
		{
			other.petFollow = null;
		}
	}

	/// <summary>
	/// An item used up (count 0 or less) leaves the list.
	/// </summary>
	public static void updateItemMainChar(short IDitem, short count, short IDpet, string timeExp)
	{
		for (int i = 0; i < listItemMainChar.size(); i++)
		{
			PetItem item = (PetItem)listItemMainChar.elementAt(i);
			if (item.ID == IDitem)
			{
				if (count <= 0)
				{
					listItemMainChar.removeElementAt(i);
				}
				else
				{
					item.count = count;
					item.timeExp = timeExp;
				}
				return;
			}
		}
	}

	private static Avatar getAvatar(int IDPlayer)
	{
		if (Canvas.avatar != null && Canvas.avatar.ID == IDPlayer)
		{
			return Canvas.avatar;
		}
		return Load.getAvatar(IDPlayer);
	}

	private static void setModelActive(Pet p, bool active)
	{
		if (p.modelObj != null)
		{
			p.modelObj.SetActive(active);
		}
	}

	/// <summary>
	/// The owner forgets a main pet that goes.
	/// </summary>
	private static void removeAt(int i)
	{
		Pet p = (Pet)listPet.elementAt(i);
		p.deleteData();
		listPet.removeElementAt(i);
		Avatar ava = getAvatar(p.IDPlayer);
		if (ava != null && ava.mainPet == p)
		{
			ava.mainPet = null;
		}
	}
}
