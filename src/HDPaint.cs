/// <summary>
/// Draws nine-slice box backgrounds, three-part text fields and image buttons with centred labels,
/// all from PNG images loaded once in the constructor. The constructor also writes button sizes
/// into MyScreen statics, and paintButton and paintButtonShort centre on those values, so an
/// instance must exist before those statics are read. paintTextBox picks focused or unfocused art
/// from the field's own focus state. It then clips to an inset of the box and draws the typed text,
/// the alternate painted text or the placeholder, plus a blinking caret.
/// </summary>
public class HDPaint : IPaint {
	public FrameImage imgPopupBack;

	public Image[] imgPopupSide;

	public Image[] imgNewBg;

	public Image[] imgTf;

	public Image[] imgTfFocus;

	public Image imgTfCenter;

	public Image imgTfCenterFocus;

	public static Image golduser;

	public static Image diamonduser;

	public static Image[] imgButton;

	public HDPaint()
	{
		// Nine pieces, suffixes 0 to 8, in row order: corners 0, 2, 6 and 8, edges 1, 3, 5 and 7,
		// and centre 4. paintBoxBg depends on this layout.
		imgNewBg = CreateArrayImage(MyTT.getPath() + "Other/PopupSub_0", 9);
		imgButton = new Image[4];
		for (int i = 0; i < 4; i++)
		{
			imgButton[i] = Image.createImagePNG(MyTT.getPath() + "ResImg/Source/bt_Normal_" + i);
		}
		// Every index of imgButton is centred using the size of image 0, and the short variant
		// uses the width of image 3, so all the button images are expected to match these sizes.
		MyScreen.wButton = imgButton[0].w;
		MyScreen.hButton = imgButton[0].h;
		MyScreen.wButtonShort = imgButton[3].w;
		imgTf = ResGame.CreateArrayImage(MyTT.getPath() + "Other/tf", 2);
		imgTfFocus = ResGame.CreateArrayImage(MyTT.getPath() + "Other/tfFocus", 2);
		imgTfCenter = Image.createImagePNG(MyTT.getPath() + "Other/tfCenter");
		imgTfCenterFocus = Image.createImagePNG(MyTT.getPath() + "Other/tfCenterFocus");
	}

	public void paintButton(MyGraphics g, int x, int y, int index, string text)
	{
		// x is the button's horizontal centre and y its top edge; the label's y places the font's
		// height in the vertical middle of hButton.
		g.drawImage(imgButton[index], x - MyScreen.wButton / 2, y, 0);
		Canvas.text32.drawColorString(g, text, x, y + MyScreen.hButton / 2 - Canvas.tempFont.getHeight() / 2, 2, 3030528, 3030528);
	}

	public void paintButtonSmall(MyGraphics g, int x, int y, int index, string text)
	{
		// Unlike paintButton, this uses each small image's own width and height, and the extra 2
		// moves the label down.
		g.drawImage(ResGame.imgButtonS[index], x - ResGame.imgButtonS[index].getWidth() / 2, y, 0);
		Canvas.text32.drawColorString(g, text, x, y + ResGame.imgButtonS[index].getHeight() / 2 - Canvas.tempFont.getHeight() / 2 + 2, 2, 3030528, 3030528);
	}

	public void paintButtonShort(MyGraphics g, int x, int y, int index, string text)
	{
		g.drawImage(imgButton[index], x - MyScreen.wButtonShort / 2, y, 0);
		Canvas.text32.drawColorString(g, text, x, y + MyScreen.hButton / 2 - Canvas.tempFont.getHeight() / 2, 2, 3030528, 3030528);
	}

	public void paintPopupBack(MyGraphics g, int x, int y, int w, int h)
	{
	}

	public void paintTextBox(MyGraphics g, int x, int y, int width, int height, TField tf, bool isFocus, bool isDraw, sbyte indexEraser)
	{
		// Translation is reset so x and y are used as absolute coordinates.
		Canvas.resetTrans(g);
		if (!tf.isFocused())
		{
			g.drawImage(imgTf[0], x, y, 0);
			g.drawImage(imgTf[1], x + width - imgTf[0].w, y, 0);
			// For example, with width 200 and a 20-pixel cap, the centre starts at x+20 and is
			// stretched to 160, and the right cap sits at x+180. The right cap's offset uses the
			// left cap's width.
			g.drawImageScale(imgTfCenter, x + imgTf[0].w, y, width - imgTf[0].w * 2, imgTf[0].h, 0);
		}
		else
		{
			g.drawImage(imgTfFocus[0], x, y, 0);
			g.drawImage(imgTfFocus[1], x + width - imgTfFocus[0].w, y, 0);
			g.drawImageScale(imgTfCenterFocus, x + imgTfFocus[0].w, y, width - imgTfFocus[0].w * 2, imgTfFocus[0].h, 0);
		}
		// The clip is 3 pixels in from the left and 1 from the top, and 8 and 4 pixels narrower
		// and shorter, which keeps text and caret inside the border.
		g.setClip(x + 3, y + 1, width - 8, height - 4);
		g.setColor(0);
		if (tf.isFocused())
		{
			// A focused field shows paintedTextFC when isFocus is false and paintedText otherwise.
			// Fields with inputType 2 skip the 4-pixel upward shift.
			if (!isFocus)
			{
				Canvas.blueText25.drawColorString(g, tf.paintedTextFC, TField.TEXT_GAP_X + tf.offsetX + x + 4, y + 8 + (height - Canvas.blueText25.getHeight()) / 2 - ((tf.inputType != 2) ? 4 : 0), 0, 19337, 19337);
			}
			else
			{
				Canvas.blueText25.drawColorString(g, tf.paintedText, TField.TEXT_GAP_X + tf.offsetX + x + 4, y + 8 + (height - Canvas.blueText25.getHeight()) / 2 - ((tf.inputType != 2) ? 4 : 0), 0, 19337, 19337);
			}
		}
		else if (tf.paintedText.Trim().Length == 0)
		{
			// A whitespace-only value shows sDefaust in its own colour, without the 4-pixel left
			// indent used for real text.
			Canvas.blueText25.drawColorString(g, tf.sDefaust, TField.TEXT_GAP_X + tf.offsetX + x, y + 8 + (height - Canvas.blueText25.getHeight()) / 2 - 4, 0, 12369084, 12369084);
		}
		else
		{
			Canvas.blueText25.drawColorString(g, tf.paintedText, TField.TEXT_GAP_X + tf.offsetX + x + 4, y + 8 + (height - Canvas.blueText25.getHeight()) / 2 - ((tf.inputType != 2) ? 4 : 0), 0, 16777215, 16777215);
		}
		// The caret blinks on counter: for counter values 0 to 4 it is visible and for 5 to 9 it
		// is hidden. A positive showCaretCounter keeps it visible.
		if (isFocus && tf.keyInActiveState == 0 && (tf.showCaretCounter > 0 || tf.counter / 5 % 2 == 0))
		{
			g.setColor(0);
			// The caret x is the width of the text up to caretPos plus "a", minus the width of
			// "a", so trailing spaces before the caret still count. caretPos must lie between 0
			// and the length of paintedText, or Substring throws.
			g.fillRect(TField.TEXT_GAP_X + tf.offsetX + x + 4 + Canvas.blueText25.getWidth(tf.paintedText.Substring(0, tf.caretPos) + "a") - Canvas.blueText25.getWidth("a") - 1 + 1, y + 12, 1f, height - 20);
		}
	}

	public void paintMoneyExp(MyGraphics g)
	{
	}

	/// <summary>
	/// Loads the images path+"0" through path+(length-1).
	/// </summary>
	private Image[] CreateArrayImage(string path, int length)
	{
		Image[] images = new Image[length];
		for (int i = 0; i < length; i++)
		{
			images[i] = Image.createImagePNG(path + i);
		}
		return images;
	}

	/// <summary>
	/// Corners are drawn unscaled, edges are stretched along one axis and the centre along both.
	/// Every offset uses piece 0's size, so all the corners are expected to match it. For example,
	/// with w=100, h=80 and 16×16 corners, the centre is 68×48 at (x+16, y+16) and the bottom-right
	/// corner is at (x+84, y+64).
	/// </summary>
	public void paintBoxBg(MyGraphics g, int x, int y, int w, int h)
	{
		Canvas.resetTrans(g);
		g.drawImage(imgNewBg[0], x, y, 0);
		g.drawImageScale(imgNewBg[1], x + imgNewBg[0].getWidth(), y, w - 2 * imgNewBg[0].getWidth(), imgNewBg[1].getHeight(), 0);
		g.drawImage(imgNewBg[2], x + w - imgNewBg[2].getWidth(), y, 0);
		g.drawImageScale(imgNewBg[3], x + w - imgNewBg[0].getWidth(), y + imgNewBg[0].getHeight(), imgNewBg[3].getWidth(), h - 2 * imgNewBg[0].getHeight(), 0);
		g.drawImageScale(imgNewBg[4], x + imgNewBg[0].getWidth(), y + imgNewBg[0].getHeight(), w - 2 * imgNewBg[0].getWidth(), h - 2 * imgNewBg[0].getHeight(), 0);
		g.drawImageScale(imgNewBg[5], x, y + imgNewBg[0].getHeight(), imgNewBg[5].getWidth(), h - 2 * imgNewBg[0].getHeight(), 0);
		g.drawImage(imgNewBg[6], x, y + h - imgNewBg[0].getHeight(), 0);
		g.drawImageScale(imgNewBg[7], x + imgNewBg[0].getWidth(), y + h - imgNewBg[0].getHeight(), w - 2 * imgNewBg[0].getWidth(), imgNewBg[7].getHeight(), 0);
		g.drawImage(imgNewBg[8], x + w - imgNewBg[0].getWidth(), y + h - imgNewBg[0].getHeight(), 0);
	}
}
