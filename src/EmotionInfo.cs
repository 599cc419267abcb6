/// <summary>
/// Draws an animated emotion icon from frame images loaded from texture data. Until every frame is
/// loaded, `paint` loads instead of drawing. Frames advance only when the shared static `indexSub`,
/// ticked by `updateIndex`, changes, so all instances step together.
/// </summary>
public class EmotionInfo
{
	public EmotionInfo()
	{
	}

	public void paint(MyGraphics g, int x, int y)
	{
		if (!this.isGetImg)
		{
			this.loadImage();
			return;
		}
		if (EmotionInfo.indexSub != this.oldIndex)
		{
			this.oldIndex = EmotionInfo.indexSub;
			this.indexImg = (this.indexImg + 1) % this.img.Length;
		}
		g.drawImage(this.img[this.indexImg], x, y, 3);
	}

	/// <summary>
	/// Frames come from `IDImage + i`; frame 4 with `IDImage` 100 loads 100 to 103. A `frame` value
	/// below 2 gives one image. Null slots are retried on each call, and `isGetImg` is set only by
	/// a pass that finds none.
	/// </summary>
	public void loadImage()
	{
		if (this.img == null)
		{
			this.isGetImg = false;
			if (this.frame < 2)
			{
				this.img = new Image[1];
			}
			else
			{
				this.img = new Image[this.frame];
			}
		}
		if (!this.isGetImg && this.img != null)
		{
			this.isGetImg = true;
			for (int i = 0; i < this.img.Length; i++)
			{
				if (this.img[i] == null)
				{
					this.isGetImg = false;
					byte[] dataTexturePar = Canvas.gamedata.getDataTexturePar(this.IDImage + i);
					this.img[i] = Image.createImage(dataTexturePar);
				}
			}
		}
	}

	public void clearImage()
	{
		if (this.img != null)
		{
			for (int i = 0; i < this.img.Length; i++)
			{
				Image.destroy(this.img[i]);
				this.img[i] = null;
			}
			this.img = null;
		}
		this.isGetImg = false;
	}

	/// <summary>
	/// Copies only the listed fields; `img` is the same array object, so `clearImage` on either
	/// instance empties the other's frames.
	/// </summary>
	public static EmotionInfo cloneKey(EmotionInfo target)
	{
		return new EmotionInfo
		{
			img = target.img,
			DeviceKey = target.DeviceKey,
			myDetailKey = target.myDetailKey,
			x = target.x,
			y = target.y,
			ID = target.ID,
			keyPass = target.keyPass,
			type = target.type
		};
	}

	/// <summary>
	/// Every 0.1 s, `indexSub` steps through 0 to 19.
	/// </summary>
	public static void updateIndex()
	{
		EmotionInfo.timeDelay -= UnityEngine.Time.deltaTime;
		if (EmotionInfo.timeDelay < 0f)
		{
			EmotionInfo.timeDelay = 0.1f;
			EmotionInfo.indexSub = (EmotionInfo.indexSub + 1) % 20;
		}
	}

	public string myDetailKey = "(Emotion)";

	public short ID;

	public short IDImage;

	public sbyte type;

	public sbyte frame;

	public short tabID;

	public string name;

	public string keyCheck;

	public string keyShow;

	public string keyPass = string.Empty;

	public string DeviceKey = string.Empty;

	public int x;

	public int y;

	private bool isGetImg;

	public Image[] img;

	private int oldIndex;

	private int indexImg;

	public static int indexSub;

	private static float timeDelay = -1f;
}
