using UnityEngine;

/// <summary>
/// The 2-D effects of a dance round, painted over the scene: the grade over a dancer's head
/// (0 perfect, 1 good, 2 bad, 3 miss, 4 a perfect count in the bubble style), the notices of the
/// couple finish key (5 its end, 6 coming), and the bonuses (7, 8 for the own dancer in the bubble
/// style). A streak of three perfects also lights a particle on the dancer (hidePartical(0)).
/// </summary>
public class EffectDance
{
	public static EffectDance me;

	public MyVector listEffect = new MyVector();

	// Perfect-streak particles, type 0.
	public MyVector listPartical = new MyVector();

	private Image[] imgResult;

	private Image[] imgNotice;

	public class EffectInfo
	{
		public int type;

		public GameObject obj;

		public int count;

		public float time;

		public float timeStart;

		public float timeStop;

		public float timeEnd;

		public short idBonusImg;

		public short numberBonus;

		public sbyte typeBonus;
	}

	public static EffectDance gI()
	{
		if (me == null)
		{
			me = new EffectDance();
		}
		return me;
	}

	public EffectDance()
	{
		imgResult = ResGame.CreateArrayImage(MyTT.getPath() + "ResImg/BoardDance/img_Result", 5);
		imgNotice = ResGame.CreateArrayImage(MyTT.getPath() + "ResImg/BoardDance/img_Notice", 2);
	}

	public void AddEffectMesseage(int type, GameObject obj, int count, bool isParticle = false)
	{
		if (obj == null)
		{
			return;
		}
		EffectInfo eff = new EffectInfo();
		eff.type = type;
		eff.obj = obj;
		eff.count = count;
		eff.timeEnd = 1f;
		listEffect.addElement(eff);
		if (isParticle && type == 0 && count >= 3)
		{
			GameObject par = Main.loadmap("Particle/perfectDance");
			if (par != null)
			{
				par.transform.parent = obj.transform;
				par.transform.localPosition = Vector3.zero;
				listPartical.addElement(par);
			}
		}
		else if (isParticle && type != 0)
		{
			hidePartical(0);
		}
	}

	/// <summary>
	/// Shown from start to end seconds from now; the entry is kept for life seconds (at least end).
	/// </summary>
	public void AddEffectNotice(int type, float start, float end, float life = 0f)
	{
		EffectInfo eff = new EffectInfo();
		eff.type = type;
		eff.timeStart = start;
		eff.timeStop = end;
		eff.timeEnd = Mathf.Max(end, life);
		listEffect.addElement(eff);
	}

	public void AddEffectBonus(int type, GameObject obj, int count, bool isParticle, short idBonusImg, short numberBonus, sbyte typeBonus)
	{
		AddEffectMesseage(type, obj, count, isParticle);
		if (obj == null)
		{
			return;
		}
		EffectInfo eff = (EffectInfo)listEffect.elementAt(listEffect.size() - 1);
		eff.idBonusImg = idBonusImg;
		eff.numberBonus = numberBonus;
		eff.typeBonus = typeBonus;
		eff.timeEnd = 2f;
	}

	public void hidePartical(int type)
	{
		if (type != 0)
		{
			return;
		}
		for (int i = 0; i < listPartical.size(); i++)
		{
			Object.Destroy((GameObject)listPartical.elementAt(i));
		}
		listPartical.removeAllElements();
	}

	public void UpdatePaintListEffect(MyGraphics g)
	{
		for (int i = listEffect.size() - 1; i >= 0; i--)
		{
			EffectInfo eff = (EffectInfo)listEffect.elementAt(i);
			eff.time += Time.deltaTime;
			if (eff.time > eff.timeEnd || (eff.type != 5 && eff.type != 6 && eff.obj == null))
			{
				listEffect.removeElementAt(i);
				continue;
			}
			if (eff.type == 5 || eff.type == 6)
			{
				// Notices stand in the middle, under the score panel, while their window lasts.
				if (eff.time >= eff.timeStart && eff.time <= eff.timeStop)
				{
					g.drawImage(imgNotice[eff.type - 5], Canvas.w / 2, 200, 3);
				}
				continue;
			}
			// Over the dancer's head, rising 40 px in its first second.
			Vector3 p = Camera.main.WorldToScreenPoint(eff.obj.transform.position + 45f * Vector3.up);
			int x = (int)(p.x / ScaleGUI.scaleH);
			int y = (int)(Canvas.h - p.y / ScaleGUI.scaleH) - (int)(Mathf.Min(eff.time, 1f) * 40f);
			if (eff.type >= 7)
			{
				Image icon = eff.typeBonus == 1 ? HDPaint.diamonduser : HDPaint.golduser;
				g.drawImage(icon, x - 20, y, 3);
				Canvas.blueText25.drawColorString(g, "+" + eff.numberBonus, x, y - 12, 0);
			}
			else if (eff.type < imgResult.Length)
			{
				g.drawImage(imgResult[eff.type], x, y, 3);
				if (eff.count > 1)
				{
					Canvas.blueText25.drawColorString(g, "x" + eff.count, x, y + 20, 2);
				}
			}
		}
	}
}
