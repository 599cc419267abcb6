using UnityEngine;

/// <summary>
/// Pet race arena: the pets with their odds and bets, betting, the race run from the server's
/// start and finish points, the result and the top list (asked for with its button).
/// </summary>
public class PetRacingScr : BackScr
{
	public static PetRacingScr me;

	/// <summary>True while a race runs; arena messages wait until it ends.</summary>
	public static bool isStart;

	public short IDracing;

	public short timeCountdown;

	public sbyte TypeMoney;

	public MyVector listPetInfo = new MyVector();

	public MyVector listMoneyBet = new MyVector();

	public MyVector listTopPet = new MyVector();

	public string nameTopPet = string.Empty;

	public bool isShowTop;

	public Vector3 posCamera;

	public Vector3 posShowInfo;

	public short PetWin;

	public short actionWin;

	public short IDparticleWin;

	public int TienCuoc;

	public int TienThang;

	public int TienThue;

	public int TienNhanDuoc;

	public float timeRace;

	public int indexPet;

	public int indexMoney;

	public static PetRacingScr gI()
	{
		if (me == null)
		{
			me = new PetRacingScr();
		}
		return me;
	}

	public void clearInfo()
	{
		PetWin = -1;
		TienCuoc = TienThang = TienThue = TienNhanDuoc = 0;
		timeRace = 0f;
		isStart = false;
	}

	public void clearData()
	{
		clearInfo();
		listPetInfo.removeAllElements();
		listMoneyBet.removeAllElements();
		listTopPet.removeAllElements();
		isShowTop = false;
	}

	public PetRacingInfo getPetRacingInfo(short idPet)
	{
		for (int i = 0; i < listPetInfo.size(); i++)
		{
			PetRacingInfo pet = (PetRacingInfo)listPetInfo.elementAt(i);
			if (pet.IDpet == idPet)
			{
				return pet;
			}
		}
		return null;
	}

	public void onChangeMoneyBet(short idPet, int money)
	{
		PetRacingInfo pet = getPetRacingInfo(idPet);
		if (pet != null)
		{
			pet.moneyBet = money;
		}
	}

	public void doBet()
	{
		if (indexPet < 0 || indexPet >= listPetInfo.size() || listMoneyBet.size() == 0)
		{
			InfoPopup.startOK(MyTT.ChonPetMuonDatCuoc);
			return;
		}
		PetRacingInfo pet = (PetRacingInfo)listPetInfo.elementAt(indexPet);
		GlobalService.gI().sendInfoBetPet(pet.IDpet, (int)listMoneyBet.elementAt(indexMoney % listMoneyBet.size()));
	}

	public void showListTop()
	{
		isShowTop = true;
		if (Canvas.currentScreen != this)
		{
			show();
		}
	}

	public void startRacing()
	{
		isStart = true;
		timeRace = 0f;
		for (int i = 0; i < listPetInfo.size(); i++)
		{
			PetRacingInfo pet = (PetRacingInfo)listPetInfo.elementAt(i);
			pet.distRun = 0f;
			pet.step = -1;
			pet.vRun = 0f;
		}
		isShowTop = false;
		show();
	}

	/// <summary>Share of its course a pet has run, 0..1.</summary>
	public float getProgress(PetRacingInfo pet)
	{
		float dist = Vector3.Distance(pet.posStart, pet.posEnd);
		return (dist <= 0f) ? 1f : Mathf.Clamp01(pet.distRun / dist);
	}

	/// <summary>
	/// The speed of the script step the pet has reached (a step starts at its posStart on the
	/// course); before the first one, vStart. A step of speed 0 holds the pet for its timeAction,
	/// then it goes on at the first later step's speed above 0, else vStart if above 0, else the
	/// speed of the last step above 0 it ran (0 when it never has: a pet given no speed stands).
	/// </summary>
	public float getSpeed(PetRacingInfo pet)
	{
		MyVector list = pet.listScriptInfo;
		int n = -1;
		for (int i = 0; i < list.size(); i++)
		{
			if (pet.distRun >= Vector3.Distance(pet.posStart, ((scriptRacing)list.elementAt(i)).posStart))
			{
				n = i;
			}
		}
		if (n != pet.step)
		{
			pet.step = n;
			pet.timeStep = 0f;
		}
		if (n < 0)
		{
			return pet.vStart;
		}
		scriptRacing step = (scriptRacing)list.elementAt(n);
		pet.vRun = (step.v > 0f) ? step.v : pet.vRun;
		if (step.v > 0f || pet.timeStep < step.timeAction)
		{
			return step.v;
		}
		for (int i = n + 1; i < list.size(); i++)
		{
			if (((scriptRacing)list.elementAt(i)).v > 0f)
			{
				return ((scriptRacing)list.elementAt(i)).v;
			}
		}
		return (pet.vStart > 0f) ? pet.vStart : pet.vRun;
	}

	public override void update()
	{
		if (!isStart)
		{
			return;
		}
		timeRace += Time.deltaTime;
		bool isEnd = true;
		for (int i = 0; i < listPetInfo.size(); i++)
		{
			PetRacingInfo pet = (PetRacingInfo)listPetInfo.elementAt(i);
			if (getProgress(pet) < 1f)
			{
				pet.distRun += getSpeed(pet) * Time.deltaTime;
				pet.timeStep += Time.deltaTime;
				isEnd = false;
			}
		}
		if (!isEnd)
		{
			return;
		}
		isStart = false;
		PetRacingInfo win = getPetRacingInfo(PetWin);
		InfoPopup.startOK(MyTT.KetQua + ": " + ((win != null) ? win.name : string.Empty) + "\n" + MyTT.TienCuoc + TienCuoc + "\n" + MyTT.TienThang + TienThang + "\n" + MyTT.TienThue + TienThue + "\n" + MyTT.TienNhanDuoc + TienNhanDuoc);
	}

	public override void back()
	{
		isShowTop = false;
		GameScr.gI().show();
	}

	public override void updateKey()
	{
		if (isStart || !tap(70))
		{
			return;
		}
		if (Canvas.isPoint(Canvas.w - 220, Canvas.h - 90, 200, 70))
		{
			doBet();
			return;
		}
		if (Canvas.isPoint(Canvas.w - 440, Canvas.h - 90, 200, 70))
		{
			GlobalService.gI().getInfoTopPetRacing();
			return;
		}
		int i = boxAt(listPetInfo.size(), 20, 90, 0, 60, Canvas.w - 260, 55);
		if (i >= 0)
		{
			indexMoney = (indexPet == i) ? (indexMoney + 1) : 0;
			indexPet = i;
		}
	}

	public override void paint(MyGraphics g)
	{
		paintTop(g, 0x204020, MyTT.TruongDuaPet + " " + IDracing);
		if (isShowTop)
		{
			Canvas.normal25.drawString(g, nameTopPet, Canvas.w / 2, 60, 2);
			for (int i = 0; i < listTopPet.size(); i++)
			{
				Canvas.normal21.drawString(g, (string)listTopPet.elementAt(i), 40, 95 + i * 28, 0);
			}
			return;
		}
		for (int i = 0; i < listPetInfo.size(); i++)
		{
			PetRacingInfo pet = (PetRacingInfo)listPetInfo.elementAt(i);
			int y = 90 + i * 60;
			string text = ((i == indexPet) ? "> " : string.Empty) + pet.name + "  " + MyTT.TyLe + "X" + pet.TyLe + "  " + MyTT.TongTienCuoc + pet.moneyBet;
			Canvas.normal21.drawString(g, text, 30, y, 0);
			if (isStart || timeRace > 0f)
			{
				g.setColor(0xFFC000);
				g.fillRect(30, y + 30, (int)((Canvas.w - 300) * getProgress(pet)), 10);
			}
		}
		if (!isStart)
		{
			string bet = (listMoneyBet.size() > 0) ? ((int)listMoneyBet.elementAt(indexMoney % listMoneyBet.size())).ToString() : string.Empty;
			Canvas.iPaint.paintButton(g, Canvas.w - 120, Canvas.h - 90, 0, MyTT.DatCuoc + " " + bet);
			Canvas.iPaint.paintButton(g, Canvas.w - 340, Canvas.h - 90, 0, MyTT.topserver);
			Canvas.normal21.drawString(g, MyTT.ThoiGianDatCuoc + ": " + timeCountdown + "s", 30, Canvas.h - 60, 0);
		}
	}
}
