using UnityEngine;

/// <summary>
/// A drawing pad: dragging draws dots that stay until back is tapped. It is painted on every GUI
/// event (Main.OnGUI) so strokes follow the finger.
/// </summary>
public class PaintSrc : BackScr
{
	public static PaintSrc me;

	public MyVector listPoint = new MyVector();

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
		keepLast();
		listPoint.removeAllElements();
		base.show();
	}

	public override void updateKey()
	{
		if (!tapBack(70) && Canvas.isPointerDown)
		{
			listPoint.addElement(new Vector2(Canvas.px, Canvas.py));
		}
	}

	public override void paint(MyGraphics g)
	{
		paintTop(g, 0xFFFFFF, null);
		g.setColor(0);
		for (int i = 0; i < listPoint.size(); i++)
		{
			Vector2 p = (Vector2)listPoint.elementAt(i);
			g.fillRect(p.x - 3, p.y - 3, 6, 6);
		}
	}
}
