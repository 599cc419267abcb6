/// <summary>
/// A quest offered by a player or NPC (cafe quests): its text and the answers to choose from. The
/// chosen answer goes back with GlobalService.confirmQuest (-64, like the offer).
/// </summary>
public class PopupQuestSv : Popup
{
	/// <summary>
	/// The one shared instance that gI creates. startQuestCafe reuses it, so a new offer replaces
	/// the avatar, type, text and answers of any offer still on screen.
	/// </summary>
	public static PopupQuestSv me;

	public int idAvatar;

	public sbyte type;

	public string[] lines = new string[0];

	public string[] menuSelect = new string[0];

	public static PopupQuestSv gI()
	{
		if (me == null)
		{
			me = new PopupQuestSv();
		}
		return me;
	}

	public static void startQuestCafe(int idAvatar, sbyte type, string text, string[] menuSelect)
	{
		PopupQuestSv p = gI();
		p.idAvatar = idAvatar;
		p.type = type;
		p.lines = Canvas.normal21.splitFontBStrInLine(text, 460);
		p.menuSelect = menuSelect;
		p.show();
	}

	/// <summary>
	/// Answer rows are 55 pixels apart, starting 20 below the screen middle. With Canvas.h 720, row
	/// 0 is at 380 and row 1 at 435. updateKey's 400×50 hit boxes and paint's buttons both use
	/// this, so the two stay aligned.
	/// </summary>
	private int yMenu(int i)
	{
		return Canvas.h / 2 + 20 + i * 55;
	}

	public void select(int index)
	{
		// Closes the popup before the answer goes out. The index is sent as a signed byte, 0 for
		// the first answer.
		close();
		GlobalService.gI().confirmQuest(idAvatar, type, (sbyte)index);
	}

	public override void updateKey()
	{
		if (!Canvas.isPointerRelease)
		{
			return;
		}
		Canvas.isPointerRelease = false;
		for (int i = 0; i < menuSelect.Length; i++)
		{
			if (Canvas.isPoint(Canvas.w / 2 - 200, yMenu(i), 400, 50))
			{
				select(i);
				return;
			}
		}
	}

	public override void keyPress(int keyCode)
	{
		// Digit keys pick answers in order. With 3 answers, '1' to '3' give indexes 0 to 2, and
		// any other key is ignored.
		if (keyCode >= '1' && keyCode < '1' + menuSelect.Length)
		{
			select(keyCode - '1');
		}
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		// Places the text so its lines, 26 apart, end above the answers. With 2 lines and Canvas.h
		// 720, top is 360 - 40 - 52 = 268. The box then reaches to just past the last answer row.
		int top = Canvas.h / 2 - 40 - lines.Length * 26;
		Canvas.iPaint.paintBoxBg(g, Canvas.w / 2 - 250, top - 20, 500, yMenu(menuSelect.Length) - top + 30);
		for (int i = 0; i < lines.Length; i++)
		{
			Canvas.normal21.drawString(g, lines[i], Canvas.w / 2, top + i * 26, 2);
		}
		for (int i = 0; i < menuSelect.Length; i++)
		{
			Canvas.iPaint.paintButton(g, Canvas.w / 2, yMenu(i), 0, (i + 1) + ". " + menuSelect[i]);
		}
	}
}
