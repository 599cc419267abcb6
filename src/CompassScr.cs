using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Location quest compass: the quest NPC's text and the items placed at real-world coordinates.
/// Tapping an item reports it (GlobalService.sendTouchLocationItem) and makes it the current one;
/// closing, where allowed, ends the quest (sendEndLocationQuest) and returns. The screen keeps the
/// device's location service on (Input.location, as LocationSV uses it): off, it asks for it to be
/// turned on; failing, it says so; running, it shows the distance and direction (degrees from
/// north) to the current item (else the first) and sends the fix to the quest (sendLocationQuest)
/// at once and every delay s.
/// </summary>
public class CompassScr : BackScr
{
	public static CompassScr me;

	public static MyVector listLocationItem = new MyVector();

	public int curLocationItem;

	public short idNPC;

	public sbyte angle;

	public string textNPC = string.Empty;

	public string textName = string.Empty;

	public bool ableClose;

	public short delay;

	public short moveZoom;

	private float timeSend;

	public static CompassScr gI()
	{
		if (me == null)
		{
			me = new CompassScr();
		}
		return me;
	}

	public void Open(short idNPC, sbyte angle, string textNPC, string textName, bool ableClose, short delay, short moveZoom)
	{
		this.idNPC = idNPC;
		this.angle = angle;
		this.textNPC = textNPC;
		this.textName = textName;
		this.ableClose = ableClose;
		this.delay = delay;
		this.moveZoom = moveZoom;
		curLocationItem = 0;
		for (int i = 0; i < listLocationItem.size(); i++)
		{
			((LocationItem)listLocationItem.elementAt(i)).loadItem();
		}
		timeSend = 0f;
		keepLast();
		show();
	}

	public void close()
	{
		for (int i = 0; i < listLocationItem.size(); i++)
		{
			((LocationItem)listLocationItem.elementAt(i)).delete();
		}
		listLocationItem.removeAllElements();
		curLocationItem = 0;
		Input.location.Stop();
		base.back();
	}

	/// <summary>The item tapped last, else the first; null when there is none.</summary>
	public LocationItem getCurItem()
	{
		for (int i = 0; i < listLocationItem.size(); i++)
		{
			LocationItem item = (LocationItem)listLocationItem.elementAt(i);
			if (item.IDitem == curLocationItem)
			{
				return item;
			}
		}
		return (listLocationItem.size() > 0) ? (LocationItem)listLocationItem.elementAt(0) : null;
	}

	/// <summary>Metres from the fix to the item (great circle), then the bearing in degrees.</summary>
	public static int[] getDistanceAngle(LocationInfo from, LocationItem to)
	{
		double lat1 = from.latitude * Math.PI / 180.0;
		double lat2 = to.latitude * Math.PI / 180.0;
		double dLat = lat2 - lat1;
		double dLon = (to.longtitude - from.longitude) * Math.PI / 180.0;
		double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
		double dist = 6371000.0 * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
		double angle = Math.Atan2(Math.Sin(dLon) * Math.Cos(lat2), Math.Cos(lat1) * Math.Sin(lat2) - Math.Sin(lat1) * Math.Cos(lat2) * Math.Cos(dLon)) * 180.0 / Math.PI;
		return new int[] { (int)Math.Round(dist), ((int)Math.Round(angle) + 360) % 360 };
	}

	public override void update()
	{
		// Kept on while the compass is open (LocationSV stops it once it has its fix).
		if (Input.location.isEnabledByUser && Input.location.status == LocationServiceStatus.Stopped)
		{
			Input.location.Start();
		}
		if (Input.location.status != LocationServiceStatus.Running)
		{
			return;
		}
		timeSend -= Time.deltaTime;
		if (timeSend <= 0f)
		{
			timeSend = (delay > 0) ? delay : float.MaxValue;
			LocationInfo info = Input.location.lastData;
			GlobalService.gI().sendLocationQuest(info.latitude.ToString(CultureInfo.InvariantCulture), info.longitude.ToString(CultureInfo.InvariantCulture), string.Empty, 11, idNPC, 0);
		}
	}

	/// <summary>Closing, where allowed, ends the quest.</summary>
	public override void back()
	{
		if (ableClose)
		{
			GlobalService.gI().sendEndLocationQuest(idNPC, 0);
			close();
		}
	}

	public override void updateKey()
	{
		int i = tap(70) ? boxAt(listLocationItem.size(), 20, 140, 0, 32, Canvas.w - 40, 30) : -1;
		if (i >= 0)
		{
			LocationItem item = (LocationItem)listLocationItem.elementAt(i);
			curLocationItem = item.IDitem;
			GlobalService.gI().sendTouchLocationItem(idNPC, 0, item.IDitem);
		}
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		g.setColor(0x183028);
		g.fillRect(0, 0, Canvas.w, Canvas.h);
		if (ableClose)
		{
			Canvas.normal25.drawString(g, "< " + MyTT.trove, 10, 20, 0);
		}
		Canvas.text32.drawString(g, textName, Canvas.w / 2, 20, 2);
		Canvas.normal21.drawString(g, textNPC, Canvas.w / 2, 80, 2);
		for (int i = 0; i < listLocationItem.size(); i++)
		{
			LocationItem item = (LocationItem)listLocationItem.elementAt(i);
			if (item.img != null)
			{
				g.drawImage(item.img, Canvas.w - 60, 140 + i * 32, 0);
			}
			Canvas.normal21.drawString(g, ((item.IDitem == curLocationItem) ? "> " : string.Empty) + item.nameItem + "  (" + item.latitude + ", " + item.longtitude + ")", 30, 140 + i * 32, 0);
		}
		string state = string.Empty;
		LocationItem cur = getCurItem();
		if (!Input.location.isEnabledByUser)
		{
			state = MyTT.VuiLongBatDinhVi;
		}
		else if (Input.location.status == LocationServiceStatus.Failed)
		{
			state = MyTT.LayThongTinViTriBiLoi;
		}
		else if (Input.location.status == LocationServiceStatus.Running && cur != null)
		{
			int[] da = getDistanceAngle(Input.location.lastData, cur);
			state = cur.nameItem + ": " + MyTT.KhoangCachDenDich + da[0] + "m  " + da[1] + "\u00b0";
		}
		Canvas.normal25.drawString(g, state, Canvas.w / 2, Canvas.h - 60, 2);
	}
}
