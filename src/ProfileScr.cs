/// <summary>
/// A player's profile: name, levels, money, intro, health and effects, marriage, and the friend
/// list, with "Find friend" (a name asked, then sent with -9). Back returns to the screen it was
/// opened from (MenuLeft.oldScreen). Opened with isFoodPet (the pet menu's feed line) it is the
/// pet profile instead: the profile's pet, the player's pets (the main one is called, another made
/// main), the food held (fed after a question) and the pets and pet items on sale.
/// </summary>
public class ProfileScr : BackScr
{
	/// <summary>
	/// The one shared instance that gI creates. GetProfileAvatar and clearData refill or reset it
	/// for each profile shown.
	/// </summary>
	public static ProfileScr me;

	/// <summary>
	/// Static, so it is kept across instances; getFriendList sets it and clearData drops it. paint
	/// draws it only on the player's own profile.
	/// </summary>
	public static MyVector friendList;

	/// <summary>
	/// Static switch between the profile view and the pet view. Both updateKey and paint check it
	/// first.
	/// </summary>
	public static bool isFoodPet;

	public Avatar avaTarget;

	public bool isMyProfile;

	public sbyte myFarmLevel;

	public sbyte myFarmPercentLevel;

	/// <summary>The couple's level percent (married block of the profile).</summary>
	public sbyte percentLevel;

	public short levelEuro;

	public sbyte typeInfo;

	public string info = string.Empty;

	public int idInfo1;

	public int idInfo2;

	public short total;

	public sbyte typeUser;

	public string starting = string.Empty;

	public string sIntro = string.Empty;

	public TextChat textIntro;

	public int hIntro;

	public int mood;

	public int flag;

	public bool isHealthInfo;

	public string sTitle = string.Empty;

	public MyVector listHealth = new MyVector();

	public MyVector listAffect = new MyVector();

	public bool isAddMarriedProfile;

	public int idMarriedPlayer = -1;

	public string nameMarriedPlayer = string.Empty;

	public sbyte sexMarriedPlayer;

	public short idImgFirstDay;

	public string firstDay = string.Empty;

	public short idImgRing;

	public short idImgAppellation;

	public string textLevel = string.Empty;

	public string utfTitlecouple = string.Empty;

	public Image imgVip;

	public Image imgBGVip;

	public static ProfileScr gI()
	{
		if (me == null)
		{
			me = new ProfileScr();
		}
		return me;
	}

	/// <summary>Wraps text to w pixels as one chat-log style block.</summary>
	public static TextChat EditText(int w, string s)
	{
		TextChat block = new TextChat();
		// Wraps s into lines of at most w pixels. Each line counts 25 pixels of height, so 3 lines
		// give height 75, matching the 25-pixel step paint uses for the intro.
		block.FixS = Canvas.normal21.splitFontBStrInLine(s, w);
		block.height = block.FixS.Length * 25;
		block.maxW = w;
		return block;
	}

	public void GetProfileAvatar(Avatar ava, sbyte myFarmLevel, sbyte myFarmPercentLevel, short levelEuro, sbyte typeInfo, string info, int idInfo1, int idInfo2, short total, sbyte typeUser, string starting)
	{
		avaTarget = ava;
		// Canvas.avatar must be set here. The result decides whether the friend list and the Find
		// friend button are shown and can be tapped.
		isMyProfile = ava.ID == Canvas.avatar.ID;
		this.myFarmLevel = myFarmLevel;
		this.myFarmPercentLevel = myFarmPercentLevel;
		this.levelEuro = levelEuro;
		this.typeInfo = typeInfo;
		this.info = info;
		this.idInfo1 = idInfo1;
		this.idInfo2 = idInfo2;
		this.total = total;
		this.typeUser = typeUser;
		this.starting = starting;
		// show runs only after every field is set, so the first paint already has this profile's
		// data.
		show();
	}

	public void setInfoDefault(int hIntro, int mood, int flag)
	{
		this.hIntro = hIntro;
		this.mood = mood;
		this.flag = flag;
	}

	public void getFriendList(MyVector list)
	{
		friendList = list;
	}

	public void getMarriedProfile()
	{
		isAddMarriedProfile = true;
	}

	public void backToDefaultViewFromWeddingView()
	{
		isAddMarriedProfile = false;
	}

	public void callSetinfohealth()
	{
		isHealthInfo = true;
	}

	public void clearData()
	{
		// friendList is static and is cleared here along with the per-profile fields.
		// idMarriedPlayer goes back to -1, which hides the married block even if
		// isAddMarriedProfile is set again.
		avaTarget = null;
		textIntro = null;
		sIntro = string.Empty;
		listHealth = new MyVector();
		listAffect = new MyVector();
		isHealthInfo = false;
		isAddMarriedProfile = false;
		idMarriedPlayer = -1;
		friendList = null;
	}

	public override void back()
	{
		// The screen saved in MenuLeft.oldScreen becomes the one base.back returns to. oldScreen
		// is emptied so it is only used once.
		lastScreen = MenuLeft.oldScreen;
		MenuLeft.oldScreen = null;
		base.back();
	}

	/// <summary>
	/// A pet profile line: type 0 changePet, 1 callPet, 2 useIemPet, 3 buyPet, 4 buyIemPet; with a
	/// question, asked first.
	/// </summary>
	private class IActionPet : IAction
	{
		private int type;

		private short id;

		private string ask;

		public IActionPet(int type, short id, string ask)
		{
			this.type = type;
			this.id = id;
			this.ask = ask;
		}

		public void perform()
		{
			// The first perform only asks a yes/no question. The yes command holds a copy with no
			// question, so confirming runs the second branch, which closes the question and sends
			// the request.
			if (ask != null)
			{
				InfoPopup.startYesNo(ask, new Command(MyTT.yes, new IActionPet(type, id, null)));
				return;
			}
			InfoPopup.end();
			switch (type)
			{
			case 0:
				GlobalService.gI().changePet(id);
				break;
			case 1:
				// Calling the main pet sends the player's current heading (y angle) and position
				// along with its id.
				GlobalService.gI().callPet(Canvas.avatar.ID, id, Canvas.avatar.transform.eulerAngles.y, Canvas.avatar.transform.position);
				break;
			case 2:
				GlobalService.gI().useIemPet(id, 1);
				break;
			case 3:
				GlobalService.gI().buyPet(id);
				break;
			case 4:
				GlobalService.gI().buyIemPet(id, 1);
				break;
			}
		}
	}

	/// <summary>The pet profile's lines, from y 120, 32 apart.</summary>
	public MyVector listPetCmd()
	{
		MyVector list = new MyVector();
		for (int i = 0; i < PetManager.listPet.size(); i++)
		{
			Pet p = (Pet)PetManager.listPet.elementAt(i);
			if (p.IDPlayer == Canvas.avatar.ID)
			{
				// The main pet is marked "* " and calls it (type 1). Every other pet of the player
				// gets the use label and, when tapped, makes that pet the main one (type 0).
				bool isMain = p.ID == Canvas.avatar.IDmainPet;
				list.addElement(new Command((isMain ? "* " : string.Empty) + p.name + (isMain ? string.Empty : " - " + MyTT.sudung), new IActionPet(isMain ? 1 : 0, p.ID, null)));
			}
		}
		for (int i = 0; i < PetManager.listItemMainChar.size(); i++)
		{
			PetItem item = (PetItem)PetManager.listItemMainChar.elementAt(i);
			string name = getPetItemName(item.IDinfo);
			list.addElement(new Command(MyTT.ChoAn + name + " x" + item.count, new IActionPet(2, item.ID, MyTT.BanMuonChoThuAn + name + "?")));
		}
		// With no food held, a line with no action is shown in place of the feed lines, so the
		// shop lines still start right after the pets.
		if (PetManager.listItemMainChar.size() == 0)
		{
			list.addElement(new Command(MyTT.BanKoCoThucAnChoPet, null));
		}
		for (int i = 0; i < PetManager.listPetInfo.size(); i++)
		{
			PetInfo info = (PetInfo)PetManager.listPetInfo.elementAt(i);
			list.addElement(new Command(MyTT.buy + ": " + info.name + " " + info.Price, new IActionPet(3, info.IDInfo, MyTT.bancomuonmua + " " + info.name + "?")));
		}
		for (int i = 0; i < PetManager.listItemInfo.size(); i++)
		{
			PetItemInfo info = (PetItemInfo)PetManager.listItemInfo.elementAt(i);
			list.addElement(new Command(MyTT.buy + ": " + info.name + " " + info.Price, new IActionPet(4, info.IDinfo, MyTT.bancomuonmua + " " + info.name + "?")));
		}
		return list;
	}

	private static string getPetItemName(short IDinfo)
	{
		for (int i = 0; i < PetManager.listItemInfo.size(); i++)
		{
			PetItemInfo info = (PetItemInfo)PetManager.listItemInfo.elementAt(i);
			if (info.IDinfo == IDinfo)
			{
				return info.name;
			}
		}
		// Returns the id as text when no item info matches it, e.g. 42 gives "42".
		return string.Empty + IDinfo;
	}

	public override void keyPress(int keyCode)
	{
		// Any key leaves the screen.
		back();
	}

	public override void updateKey()
	{
		if (!tap(70))
		{
			return;
		}
		if (isFoodPet)
		{
			// The list is rebuilt from the same PetManager lists paint draws from, in the same
			// order. A tapped row therefore maps to the line painted at 120 + i × 32, as long as
			// those lists are unchanged in between.
			MyVector list = listPetCmd();
			int i = boxAt(list.size(), 20, 120, 0, 32, Canvas.w - 40, 30);
			if (i >= 0)
			{
				((Command)list.elementAt(i)).perform();
			}
		}
		else if (isMyProfile && Canvas.isPoint(Canvas.w - 220, Canvas.h - 90, 200, 70))
		{
			// Only the player's own profile offers Find friend. The tap box is the button area
			// painted at the bottom right.
			TextFieldPopup.gI().start(MyTT.TimBan, new sbyte[] { 20 }, new string[] { MyTT.ten }, delegate(string[] name)
			{
				// The name is trimmed, and a blank or spaces-only entry sends nothing.
				if (name[0].Trim() != string.Empty)
				{
					GlobalService.gI().searchFriend(name[0].Trim());
				}
			});
		}
	}

	public override void paint(MyGraphics g)
	{
		// paintTop runs even with no target, titled with null, so the header still shows while the
		// profile is loading.
		paintTop(g, 0x203040, (avaTarget != null) ? avaTarget.name : null);
		if (avaTarget == null)
		{
			return;
		}
		if (isFoodPet)
		{
			Pet pet = PetManager.petInfo;
			PetInfo kind = (pet != null) ? PetManager.getPetInfo(pet.IDinfo) : null;
			if (kind != null)
			{
				g.drawImage(kind.image(), 40f, 60f, 0);
			}
			// After the pet's name comes the count pair PetManager.countPetUse / countPetHome.
			Canvas.normal25.drawString(g, ((pet != null) ? pet.name : string.Empty) + "  " + PetManager.countPetUse + "/" + PetManager.countPetHome, 110, 80, 0);
			MyVector list = listPetCmd();
			for (int i = 0; i < list.size(); i++)
			{
				Canvas.normal21.drawString(g, ((Command)list.elementAt(i)).caption, 40, 120 + i * 32, 0);
			}
			return;
		}
		// The left column grows downward: the four fixed lines are 30 apart (80 to 170), the intro
		// follows from 200 at 25 apart, then the married and health blocks each push y further.
		int y = 80;
		string[] lines = new string[]
		{
			MyTT.capdo + ": " + avaTarget.myDanceLevel + " (" + avaTarget.myDancePercentLevel + "%)",
			MyTT.lamvuon + ": " + avaTarget.myFarmLevel + " (" + avaTarget.myFarmPercentLevel + "%)",
			MyTT.xu + ": " + avaTarget.money1 + "  " + MyTT.luong + ": " + avaTarget.money2,
			info
		};
		for (int i = 0; i < lines.Length; i++, y += 30)
		{
			Canvas.normal21.drawString(g, lines[i], 40, y, 0);
		}
		if (textIntro != null)
		{
			for (int i = 0; i < textIntro.FixS.Length; i++, y += 25)
			{
				Canvas.normal21.drawString(g, textIntro.FixS[i], 40, y, 0);
			}
		}
		// The married line needs both the married view turned on and a partner id other than -1.
		if (isAddMarriedProfile && idMarriedPlayer != -1)
		{
			Canvas.normal21.drawString(g, utfTitlecouple + ": " + nameMarriedPlayer + " " + firstDay, 40, y, 0);
			y += 30;
		}
		if (isHealthInfo)
		{
			Canvas.normal21.drawString(g, sTitle, 40, y, 0);
			y += 30;
			for (int i = 0; i < listHealth.size(); i++, y += 25)
			{
				Canvas.normal21.drawString(g, ((HealthInfo)listHealth.elementAt(i)).sInfo, 60, y, 0);
			}
		}
		if (friendList != null && isMyProfile)
		{
			// Friends are listed 25 apart from y 80, but only while above Canvas.h - 100, so they
			// stay clear of the Find friend button. With Canvas.h 720 that is at most 22 names (y
			// 80 to 605).
			int yF = 80;
			for (int i = 0; i < friendList.size() && yF < Canvas.h - 100; i++, yF += 25)
			{
				Friend f = (Friend)friendList.elementAt(i);
				Canvas.normal21.drawString(g, f.name + (f.isOnline ? " *" : string.Empty), Canvas.w - 40, yF, 1);
			}
		}
		if (isMyProfile)
		{
			Canvas.iPaint.paintButton(g, Canvas.w - 120, Canvas.h - 90, 0, MyTT.TimBan);
		}
	}
}
