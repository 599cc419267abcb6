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

	private void farm(int sub, int type)
	{
		init(0);
		writeByte(sub);
		writeByte(type);
	}

	/// <summary>
	/// Tree message (sub-command 3), type 2 harvests a ripe plot, type 6 cares for one (watering or
	/// curing, as its status asks); each names the plot like its reply.
	/// </summary>
	public void doTree(int type, sbyte idCell)
	{
		farm(3, type);
		writeByte(idCell);
		send();
	}

	/// <summary>
	/// Store (sub-command 5), type 3: selling count of a product, as a one-row list like its reply.
	/// </summary>
	public void sellProduct(short idProduct, int count)
	{
		farm(5, 3);
		writeByte(1);
		writeShort(idProduct);
		writeInt(count);
		send();
	}

	/// <summary>
	/// Stable (sub-command 8), type 2: feeding a stable one food (its reply's stable and food list).
	/// </summary>
	public void feedStable(short idParent, short idFood)
	{
		farm(8, 2);
		writeShort(idParent);
		writeByte(1);
		writeShort(idFood);
		send();
	}

	/// <summary>
	/// Stable (sub-command 8), type 3: harvesting a stable.
	/// </summary>
	public void harvestStable(short idParent)
	{
		farm(8, 3);
		writeShort(idParent);
		send();
	}

	/// <summary>
	/// Stable (sub-command 8), type 6: buying a food for a stable.
	/// </summary>
	public void buyFood(short idParent, short idFood)
	{
		farm(8, 6);
		writeShort(idParent);
		writeShort(idFood);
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
