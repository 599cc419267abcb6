/// <summary>
/// Groups drawing routines that render popup backs, text boxes, box backgrounds and three button
/// variants onto a MyGraphics surface at caller-given coordinates; paintMoneyExp takes no
/// coordinates, so the implementer decides its placement.
/// </summary>
public interface IPaint
{
	void paintPopupBack(MyGraphics g, int x, int y, int w, int h);

	void paintTextBox(MyGraphics g, int x, int y, int width, int height, TField tf, bool isFocus, bool isDraw, sbyte indexEraser);

	void paintMoneyExp(MyGraphics g);

	void paintBoxBg(MyGraphics g, int x, int y, int w, int h);

	void paintButton(MyGraphics g, int x, int y, int index, string text);

	void paintButtonSmall(MyGraphics g, int x, int y, int index, string text);

	void paintButtonShort(MyGraphics g, int x, int y, int index, string text);
}
