/// <summary>
/// Giving clothes to a player (idFriend, nameFriend): the parts listed as ShopScr lists them, for
/// the receiver's gender (genderFriend); a second tap on the selected one asks, and yes sends the
/// gift (-43: receiver, part), whose reply ParkMessageHandler shows. Back returns to the screen it
/// came from.
/// </summary>
public class GiftClothScreen : ShopScr
{
	public static new GiftClothScreen me;

	public int idFriend;

	public string nameFriend = string.Empty;

	public sbyte genderFriend;

	private ItemPart partGift;

	public static new GiftClothScreen gI()
	{
		if (me == null)
		{
			me = new GiftClothScreen();
		}
		return me;
	}

	public void start(int idFriend, string nameFriend, sbyte genderFriend)
	{
		this.idFriend = idFriend;
		this.nameFriend = nameFriend;
		this.genderFriend = genderFriend;
		show();
	}

	public override void show()
	{
		keepLast();
		base.show();
	}

	public override void back()
	{
		(lastScreen ?? GameScr.gI()).show();
	}

	public override string title()
	{
		return MyTT.tangquacho + nameFriend;
	}

	/// <summary>The receiver's parts are listed.</summary>
	public override sbyte gender()
	{
		return genderFriend;
	}

	public override void pick(ItemPart part)
	{
		partGift = part;
		InfoPopup.startYesNo(MyTT.tangquacho + nameFriend + ": " + part.name + "?", new Command(MyTT.yes, 0, this));
	}

	/// <summary>Yes on the question: the gift is sent.</summary>
	public override void commandAction(int index)
	{
		InfoPopup.end();
		ParkService.gI().sendGift(idFriend, partGift.ID);
	}
}
