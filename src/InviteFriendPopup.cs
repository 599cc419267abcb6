/// <summary>
/// Players that can be invited to the dance board (reply 103); a tapped one is invited (command
/// 104, as the invitation the other player gets).
/// </summary>
public class InviteFriendPopup : Popup
{
	public static InviteFriendPopup me;

	public MyVector listPlayer = new MyVector();

	public static InviteFriendPopup gI()
	{
		if (me == null)
		{
			me = new InviteFriendPopup();
		}
		return me;
	}

	public void show(MyVector listPlayer)
	{
		this.listPlayer = listPlayer;
		show();
	}

	/// <summary>
	/// Rows are 40 apart from y 100. yItem(size) is where the next row would start, and paint uses
	/// it to size the box.
	/// </summary>
	private int yItem(int i)
	{
		return 100 + i * 40;
	}

	public override void updateKey()
	{
		// Only a release acts. A release on a row sends 104 with that player's ID and keeps the
		// popup open for more invites. A release on no row closes it.
		if (!Canvas.isPointerRelease)
		{
			return;
		}
		Canvas.isPointerRelease = false;
		for (int i = 0; i < listPlayer.size(); i++)
		{
			if (Canvas.isPoint(Canvas.w / 2 - 220, yItem(i), 440, 38))
			{
				Message m = new Message(104);
				m.writer().writeInt(((PlayerRequest)listPlayer.elementAt(i)).ID);
				Session_ME.gI().sendMessage(m);
				MyScreen.addQuickMsg(MyTT.invite + " " + ((PlayerRequest)listPlayer.elementAt(i)).name);
				return;
			}
		}
		close();
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		// Height is yItem(n) - 10 = 90 + 40n from y 30. With 2 players the box ends at 200, while
		// the last row spans 140 to 178.
		Canvas.iPaint.paintBoxBg(g, Canvas.w / 2 - 240, 30, 480, yItem(listPlayer.size()) - 10);
		Canvas.text32.drawString(g, MyTT.invite, Canvas.w / 2, 45, 2);
		for (int i = 0; i < listPlayer.size(); i++)
		{
			PlayerRequest p = (PlayerRequest)listPlayer.elementAt(i);
			// Gender 1 shows as boy, and any other value shows as girl.
			Canvas.normal21.drawString(g, p.name + "  " + MyTT.capdo + " " + p.lv + "  " + ((p.gender == 1) ? MyTT.boy : MyTT.girl), Canvas.w / 2 - 210, yItem(i) + 6, 0);
		}
	}

	/// <summary>A player who may be invited.</summary>
	public class PlayerRequest
	{
		public int ID;

		public string name;

		public short lv;

		public sbyte gender;
	}
}
