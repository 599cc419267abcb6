/*
 * Shows a panel that the server builds. Each start overload turns its data into a title, wrapped
 * text lines and a list of captions, then open stores them and shows the dialog. A tap on a
 * caption calls select, which sends the choice back through GlobalService according to type and
 * closes the panel. For type 3, the first entry opens the gallery instead, and onLoadImage sends
 * the image. paint and updateKey both place entries with yEntry, so entries move down as the text
 * gets longer.
 */
using UnityEngine;

/// <summary>
/// A panel the server builds (command -87): 1 a set of options, 2 a table of rows, 3 a request
/// for an image, 4 an item offer. Each comes with a title, a text and text lines. A picked option
/// or button goes back as requestCustomMenu(type, id, button), a picked row as
/// requestCustomMenuList, an image as sendCustomImage.
/// </summary>
public class CustomInfoTabPopup : Dialog
{
	public static CustomInfoTabPopup me;

	/// <summary>
	/// 2 is rows, 3 is image, 4 is item offer; select sends any other value unchanged through
	/// requestCustomMenu.
	/// </summary>
	public int type;

	public short IDrequest;

	public string title = string.Empty;

	public string[] lines = new string[0];

	/// <summary>Captions of the tappable entries: options, rows or buttons.</summary>
	public string[] entries = new string[0];

	public bool isAbleClose = true;

	public bool isPlayerSelectRow;

	public int price;

	public short idButton;

	public Image imgLoad;

	public static CustomInfoTabPopup gI()
	{
		if (me == null)
		{
			me = new CustomInfoTabPopup();
		}
		return me;
	}

	private void open(int type, short IDrequest, string title, string des, string[] textInput, string[] entries)
	{
		this.type = type;
		this.IDrequest = IDrequest;
		this.title = title;
		string text = des;
		// Joins des and each input line with newlines, with no leading newline when des is empty,
		// so "" plus "a","b" gives "a\nb". The text is then wrapped at 560 px.
		for (int i = 0; textInput != null && i < textInput.Length; i++)
		{
			text += ((text.Length > 0) ? "\n" : string.Empty) + textInput[i];
		}
		lines = Canvas.normal21.splitFontBStrInLine(text, 560);
		this.entries = entries;
		// Reset on every open. The row overload sets its own values after open returns.
		isAbleClose = true;
		isPlayerSelectRow = true;
		imgLoad = null;
		show();
	}

	public void start(int type, short IDrequest, string title, sbyte[] typeSelect, sbyte[] typeValue, int[] minValue, sbyte[] typeInput, string[] nameSelect, short[] idImg, sbyte[] typeImg, Image[] texture, string[] textInput)
	{
		string[] options = new string[typeSelect.Length];
		for (int i = 0; i < options.Length; i++)
		{
			// Type 0 shows "name (min)", for example "Hat (5)". Any other type shows the image id
			// in brackets. nameSelect, minValue and idImg must be at least as long as typeSelect.
			options[i] = (typeSelect[i] == 0) ? nameSelect[i] + " (" + minValue[i] + ")" : "[" + idImg[i] + "]";
		}
		open(type, IDrequest, title, string.Empty, textInput, options);
	}

	public void start(int type, short IDrequest, string title, string des, sbyte[] isString, CustomListInfo[] list, string[] textInput, bool isAbleClose, bool isPlayerSelectRow)
	{
		string[] rows = new string[list.Length];
		for (int i = 0; i < list.Length; i++)
		{
			rows[i] = string.Empty;
			for (int k = 0; k < isString.Length; k++)
			{
				// Columns are joined by two spaces: isString 0 takes the column's text, any other
				// value takes its image id in brackets. Each row needs as many columns as
				// isString.
				rows[i] += ((k > 0) ? "  " : string.Empty) + ((isString[k] == 0) ? list[i].text[k] : "[" + list[i].idImg[k] + "]");
			}
		}
		open(type, IDrequest, title, des, textInput, rows);
		this.isAbleClose = isAbleClose;
		this.isPlayerSelectRow = isPlayerSelectRow;
	}

	public void start(int type, short IDrequest, string title, string des, string[] textInput, short idImgButton1, short idImgButton2)
	{
		// With type 3, select treats entry 0 as the gallery pick and entry 1 as a request sent
		// with index 1.
		open(type, IDrequest, title, des, textInput, new string[] { MyTT.chon, MyTT.OK });
	}

	public void startITEM(short IDrequest, string title, string des, string[] textInput, int price, short numbItem, sbyte typeButton, short idButton, Image[] imgArr, string[] utf)
	{
		// The only entry, for example "buy 500 x3" when price is 500 and numbItem is 3. No count
		// is shown for a single item.
		open(4, IDrequest, title, des, textInput, new string[] { MyTT.buy + " " + price + ((numbItem > 1) ? " x" + numbItem : string.Empty) });
		this.price = price;
		this.idButton = idButton;
		if (utf != null)
		{
			// utf, when given, replaces the text built from des and textInput.
			lines = Canvas.normal21.splitFontBStrInLine(string.Join(", ", utf), 560);
		}
	}

	/// <summary>The picked image (type 3) is sent at once.</summary>
	public void onLoadImage(Texture2D img)
	{
		imgLoad = Image.createImage(img);
		GlobalService.gI().sendCustomImage(IDrequest, 0, img.EncodeToPNG());
	}

	public void select(int index)
	{
		switch (type)
		{
		case 2:
			if (!isPlayerSelectRow)
			{
				return;
			}
			// Sends the tapped row's index, so a tap on the third row sends 2.
			GlobalService.gI().requestCustomMenuList(2, IDrequest, 0, index);
			break;
		case 3:
			if (index == 0)
			{
				ScreenshotManager.GetImageFromGallery(ScreenshotManager.T_IMAGE_CUSTOM);
				// Returns before close so the panel stays open until onLoadImage sends the
				// picture.
				return;
			}
			GlobalService.gI().requestCustomMenu(3, IDrequest, (sbyte)index);
			break;
		case 4:
			// Sends the stored idButton instead of the tapped index.
			GlobalService.gI().requestCustomMenu(4, IDrequest, (sbyte)idButton);
			break;
		default:
			GlobalService.gI().requestCustomMenu((sbyte)type, IDrequest, (sbyte)index);
			break;
		}
		close();
	}

	private int yEntry(int i)
	{
		// Entries start below the text and are 50 px apart, 46 tall. With 3 lines, entry 1 is at
		// 130 + 78 + 50 = 258.
		return 130 + lines.Length * 26 + i * 50;
	}

	public override void updateKey()
	{
		if (!Canvas.isPointerRelease)
		{
			return;
		}
		// Every release is consumed while the panel is up, even one that hits nothing.
		Canvas.isPointerRelease = false;
		// The hit box of the X drawn at w/2 + 280.
		if (isAbleClose && Canvas.isPoint(Canvas.w / 2 + 250, 40, 60, 60))
		{
			close();
			return;
		}
		for (int i = 0; i < entries.Length; i++)
		{
			if (Canvas.isPoint(Canvas.w / 2 - 280, yEntry(i), 560, 46))
			{
				select(i);
				return;
			}
		}
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		// The box ends 20 px below where one more entry would start.
		Canvas.iPaint.paintBoxBg(g, Canvas.w / 2 - 300, 40, 600, yEntry(entries.Length) - 20);
		Canvas.text32.drawString(g, title, Canvas.w / 2, 55, 2);
		if (isAbleClose)
		{
			Canvas.normal25.drawString(g, "X", Canvas.w / 2 + 280, 55, 2);
		}
		for (int i = 0; i < lines.Length; i++)
		{
			Canvas.normal21.drawString(g, lines[i], Canvas.w / 2 - 280, 110 + i * 26, 0);
		}
		for (int i = 0; i < entries.Length; i++)
		{
			// Numbered from 1.
			Canvas.normal21.drawString(g, (i + 1) + ". " + entries[i], Canvas.w / 2 - 270, yEntry(i) + 10, 0);
		}
		if (imgLoad != null)
		{
			g.drawImage(imgLoad, Canvas.w / 2 + 200, yEntry(0), 0);
		}
	}
}
