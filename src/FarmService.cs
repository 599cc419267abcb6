/// <summary>
/// House and farm requests, in GlobalService's style: the house join is command 1 like its reply;
/// farm requests go under command 0 with their sub-command first, as FarmMessageHandle reads them.
/// </summary>
public class FarmService : Cmd_Message
{
	protected static FarmService instance;

	public static FarmService gI()
	{
		if (instance == null)
		{
			instance = new FarmService();
		}
		return instance;
	}

	public void getInfoHouse(int area, int idUser)
	{
		Out.Log("getInfoHouse " + area + " " + idUser);
		init(1);
		writeByte(area);
		writeInt(idUser);
		send();
	}

	/// <summary>
	/// Farm sub-command 5, type 1: the product store.
	/// </summary>
	public void getStoreProduct()
	{
		init(0);
		writeByte(5);
		writeByte(1);
		send();
	}

	/// <summary>
	/// Tree message (sub-command 3), type 7: the growth boost for a cell, once confirmed.
	/// </summary>
	public void healBuffTree(sbyte idCell)
	{
		init(0);
		writeByte(3);
		writeByte(7);
		writeByte(idCell);
		send();
	}

	/// <summary>
	/// Stable (sub-command 8), type 4: healing a stable pet, once confirmed.
	/// </summary>
	public void healBuffPet(short idParent, short id)
	{
		init(0);
		writeByte(8);
		writeByte(4);
		writeShort(idParent);
		writeShort(id);
		send();
	}

	/// <summary>
	/// Store (sub-command 5), type 6: raising the warehouse capacity, once confirmed.
	/// </summary>
	public void upFarmCapacity()
	{
		init(0);
		writeByte(5);
		writeByte(6);
		send();
	}
}
