using UnityEngine;

/// <summary>
/// Fades the screen to black, performs the given action (e.g. joining a map), then fades back and
/// closes, unless another popup has replaced it meanwhile.
/// </summary>
public class FadeInOutScr : Popup
{
	public const float TIME_FADE = 0.3f;

	public static FadeInOutScr me;

	private IAction action;

	private float alpha;

	private bool isFadeIn;

	public static FadeInOutScr gI()
	{
		if (me == null)
		{
			me = new FadeInOutScr();
		}
		return me;
	}

	public void startFadeIn(IAction action)
	{
		this.action = action;
		alpha = 0f;
		isFadeIn = true;
		show();
	}

	public override void update()
	{
		if (isFadeIn)
		{
			alpha += Time.deltaTime / TIME_FADE;
			if (alpha >= 1f)
			{
				alpha = 1f;
				isFadeIn = false;
				IAction a = action;
				action = null;
				if (a != null)
				{
					a.perform();
				}
			}
		}
		else
		{
			alpha -= Time.deltaTime / TIME_FADE;
			if (alpha <= 0f)
			{
				close();
			}
		}
	}

	public override void updateKey()
	{
		Canvas.isPointerClick = Canvas.isPointerRelease = false;
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		g.setColor(0, Mathf.Clamp01(alpha));
		g.fillRect(0, 0, Canvas.w, Canvas.h);
	}
}
