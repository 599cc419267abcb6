/// <summary>
/// A full screen with a back button ("< trove", top left) that returns to the screen it was
/// opened from (lastScreen, noted by keepLast) or else to GameScr; subclasses may go elsewhere.
/// </summary>
public class BackScr : MyScreen
{
	public MyScreen lastScreen;

	/// <summary>Notes the screen to return to; false when this one is shown already.</summary>
	public bool keepLast()
	{
		if (Canvas.currentScreen == this)
		{
			return false;
		}
		lastScreen = Canvas.currentScreen;
		return true;
	}

	public virtual void back()
	{
		(lastScreen ?? GameScr.gI()).show();
	}

	/// <summary>A release on the back button (h high) goes back (true); others are left alone.</summary>
	public bool tapBack(int h)
	{
		if (Canvas.isPointerRelease && Canvas.isPoint(0, 0, 120, h))
		{
			Canvas.isPointerRelease = false;
			back();
			return true;
		}
		return false;
	}

	/// <summary>Takes a release: true for one off the back button (h high), which goes back.</summary>
	public bool tap(int h)
	{
		if (tapBack(h) || !Canvas.isPointerRelease)
		{
			return false;
		}
		Canvas.isPointerRelease = false;
		return true;
	}

	public override void updateKey()
	{
		tapBack(70);
	}

	/// <summary>The index of the first of n boxes (w x h, the i-th at x + i * dx, y + i * dy)
	/// holding the pointer, or -1.</summary>
	public static int boxAt(int n, int x, int y, int dx, int dy, int w, int h)
	{
		for (int i = 0; i < n; i++)
		{
			if (Canvas.isPoint(x + i * dx, y + i * dy, w, h))
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>A tab's name in the tab row (centred at x), in brackets when it is the shown one.</summary>
	public static void paintTab(MyGraphics g, string name, bool on, int x)
	{
		Canvas.normal21.drawString(g, on ? "[" + name + "]" : name, x, 65, 2);
	}

	/// <summary>The background (a colour, or the scene when -1), the back button and a title.</summary>
	public static void paintTop(MyGraphics g, int color, string title)
	{
		if (color < 0)
		{
			Canvas.load.paint(g);
		}
		Canvas.resetTrans(g);
		if (color >= 0)
		{
			g.setColor(color);
			g.fillRect(0, 0, Canvas.w, Canvas.h);
		}
		Canvas.normal25.drawString(g, "< " + MyTT.trove, 10, 20, 0);
		if (title != null)
		{
			Canvas.text32.drawString(g, title, Canvas.w / 2, 20, 2);
		}
	}
}
