using UnityEngine;

/// <summary>
/// A drawing pad: dragging draws dots that stay until back is tapped. It is painted on every GUI
/// event (Main.OnGUI) so strokes follow the finger.
/// </summary>
public class PaintSrc : MyScreen
{
	public static PaintSrc me;

	public MyVector listPoint = new MyVector();

	public MyScreen lastScreen;

	public static PaintSrc gI()
	{
		if (me == null)
		{
			me = new PaintSrc();
		}
		return me;
	}

	public override void show()
	{
		if (Canvas.currentScreen != this)
		{
			lastScreen = Canvas.currentScreen;
		}
		listPoint.removeAllElements();
		base.show();
	}

	public override void updateKey()
	{
		if (Canvas.isPointerRelease && Canvas.isPoint(0, 0, 120, 70))
		{
			Canvas.isPointerRelease = false;
			(lastScreen ?? GameScr.gI()).show();
			return;
		}
		if (Canvas.isPointerDown)
		{
			listPoint.addElement(new Vector2(Canvas.px, Canvas.py));
		}
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		g.setColor(0xFFFFFF);
		g.fillRect(0, 0, Canvas.w, Canvas.h);
		Canvas.normal25.drawString(g, "< " + MyTT.trove, 10, 20, 0);
		g.setColor(0);
		for (int i = 0; i < listPoint.size(); i++)
		{
			Vector2 p = (Vector2)listPoint.elementAt(i);
			g.fillRect(p.x - 3, p.y - 3, 6, 6);
		}
	}
}
