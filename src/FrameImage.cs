/// <summary>
/// An image cut into equal frames stacked top to bottom (HDPaint keeps one for the popup back).
/// </summary>
public class FrameImage
{
	public Image img;

	public int frameWidth;

	public int frameHeight;

	public int nFrame;

	public FrameImage(Image img, int frameWidth, int frameHeight)
	{
		this.img = img;
		this.frameWidth = frameWidth;
		this.frameHeight = frameHeight;
		nFrame = (frameHeight > 0) ? (img.h / frameHeight) : 0;
	}
}
