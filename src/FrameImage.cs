/// <summary>
/// An image cut into equal frames (the type of HDPaint.imgPopupBack, which nothing fills).
/// </summary>
public class FrameImage
{
}
