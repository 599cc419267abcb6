using UnityEngine;

/// <summary>
/// An animal in a farm stable. IDparent is the stable's house item; its model is the StableInfo
/// model of that stable's kind, placed at the stable. noParent is set while the stable is not in
/// the house.
/// </summary>
public class StablePet
{
	public short IDparent;
	public short ID;
	public sbyte step;
	public sbyte state;
	public sbyte statusHeal;
	public int curTimeHarvest;
	public int timeExpiration;
	public bool noParent;
	public GameObject modelObj;

	public void loadModel()
	{
		if (modelObj != null)
		{
			return;
		}
		HouseItem parent = HouseScr.gI().getHouseItem(IDparent);
		noParent = parent == null || parent.obj == null;
		if (noParent)
		{
			return;
		}
		for (int i = 0; i < StableManager.listStableInfo.size(); i++)
		{
			StableInfo info = (StableInfo)StableManager.listStableInfo.elementAt(i);
			if (info.IDinfo == parent.IDInfo)
			{
				modelObj = LoadAssetFromBundle.main.getObjectBytes(-4, info.IDmodel + string.Empty, info.IDmodel + string.Empty);
				break;
			}
		}
		if (modelObj != null)
		{
			changeState();
		}
	}

	/// <summary>
	/// Puts the model back at its stable after a state change; a missing model is loaded.
	/// </summary>
	public void changeState()
	{
		if (modelObj == null)
		{
			loadModel();
			return;
		}
		HouseItem parent = HouseScr.gI().getHouseItem(IDparent);
		if (parent != null && parent.obj != null)
		{
			modelObj.transform.position = parent.obj.transform.position;
		}
	}
}
