/// <summary>
/// Quest screen: the main quests and their steps (listQuest of MainQuest/DetailQuest). Picking a
/// step asks for its detail (GlobalService.getQuest 1); the answer fills it in (setInfoDetailQuest).
/// Tapping the shown step again asks to take it or hand it in (getQuest 2).
/// </summary>
public class QuestSrc : BackScr
{
	public static QuestSrc me;

	public static MyVector listQuest = new MyVector();

	public int indexMain;

	public int indexDetail;

	public string[] linesDetail = new string[0];

	public static QuestSrc gI()
	{
		if (me == null)
		{
			me = new QuestSrc();
		}
		return me;
	}

	public void OpenQuestScr()
	{
		indexMain = indexDetail = 0;
		linesDetail = new string[0];
		keepLast();
		show();
		requestInfoDetailQuest();
	}

	public MainQuest getMain()
	{
		return (indexMain < listQuest.size()) ? (MainQuest)listQuest.elementAt(indexMain) : null;
	}

	public DetailQuest getDetail()
	{
		MainQuest main = getMain();
		return (main != null && indexDetail < main.listQuestDetail.size()) ? (DetailQuest)main.listQuestDetail.elementAt(indexDetail) : null;
	}

	public void requestInfoDetailQuest()
	{
		MainQuest main = getMain();
		DetailQuest detail = getDetail();
		if (detail != null)
		{
			GlobalService.gI().getQuest(1, main.idMainQuest, detail.id);
		}
	}

	public void setInfoDetailQuest()
	{
		DetailQuest d = getDetail();
		if (d == null || d.content == null)
		{
			linesDetail = new string[0];
			return;
		}
		string text = d.content + "\n" + d.detailDuty + "\n" + d.reward;
		linesDetail = Canvas.normal21.splitFontBStrInLine(text, Canvas.w / 2 - 40);
	}

	public override void updateKey()
	{
		if (!tap(55))
		{
			return;
		}
		int y = 80;
		for (int i = 0; i < listQuest.size(); i++)
		{
			MainQuest main = (MainQuest)listQuest.elementAt(i);
			for (int j = 0; j < main.listQuestDetail.size(); j++)
			{
				y += 28;
				if (Canvas.isPoint(20, y, Canvas.w / 2 - 40, 26))
				{
					// A second tap on the shown step asks to take it (or hand it in); the answer
					// (-53 2) changes its state.
					if (i == indexMain && j == indexDetail)
					{
						GlobalService.gI().getQuest(2, main.idMainQuest, ((DetailQuest)main.listQuestDetail.elementAt(j)).id);
						return;
					}
					indexMain = i;
					indexDetail = j;
					setInfoDetailQuest();
					requestInfoDetailQuest();
					return;
				}
			}
			y += 28;
		}
	}

	public override void paint(MyGraphics g)
	{
		paintTop(g, 0x203030, MyTT.nhiemvu);
		int y = 80;
		for (int i = 0; i < listQuest.size(); i++)
		{
			MainQuest main = (MainQuest)listQuest.elementAt(i);
			Canvas.normal25.drawString(g, main.name, 20, y, 0);
			for (int j = 0; j < main.listQuestDetail.size(); j++)
			{
				y += 28;
				DetailQuest d = (DetailQuest)main.listQuestDetail.elementAt(j);
				string mark = (i == indexMain && j == indexDetail) ? "> " : "  ";
				Canvas.normal21.drawString(g, mark + d.name + " (" + d.process + ")", 40, y, 0);
			}
			y += 28;
		}
		for (int i = 0; i < linesDetail.Length; i++)
		{
			Canvas.normal21.drawString(g, linesDetail[i], Canvas.w / 2 + 20, 80 + i * 26, 0);
		}
	}
}
