/*
 * Drives the beginner's tour as one shared screen. currentStep indexes a fixed list of thirty-one
 * texts, and stepping past the last one clears the state and turns the tour off. When a place
 * intro is set, it is painted instead of the step text. A tap on the bottom panel first dismisses
 * that intro and only then advances a step. The helper position is only stored here for other code
 * to read.
 */
using UnityEngine;

/// <summary>
/// The beginner's tour. While isHelpBegin, step n shows tour text MyTT.help(100 + n) over the
/// game, a helper marker stands where the tour points, and places tapped on the map show their
/// intro text. The map code moves the tour on at its steps; a tap on the text does it elsewhere.
/// </summary>
public class HelpScr : MyScreen
{
	public static HelpScr me;

	public static bool isHelpBegin;

	public int currentStep;

	public string textIntro;

	public Vector3 posHelper;

	public static HelpScr gI()
	{
		if (me == null)
		{
			me = new HelpScr();
		}
		return me;
	}

	/// <summary>
	/// Builds a fresh array on each call, with indices 0 to 30.
	/// </summary>
	private static string[] getTexts()
	{
		return new string[]
		{
			MyTT.help100, MyTT.help101, MyTT.help102, MyTT.help103, MyTT.help104, MyTT.help105, MyTT.help106, MyTT.help107,
			MyTT.help108, MyTT.help109, MyTT.help110, MyTT.help111, MyTT.help112, MyTT.help113, MyTT.help114, MyTT.help115,
			MyTT.help116, MyTT.help117, MyTT.help118, MyTT.help119, MyTT.help120, MyTT.help121, MyTT.help122, MyTT.help123,
			MyTT.help124, MyTT.help125, MyTT.help126, MyTT.help127, MyTT.help128, MyTT.help129, MyTT.help130
		};
	}

	public string getTextStep()
	{
		string[] texts = getTexts();
		// Outside 0-30 there is no text: step 31, for example, gives null, which ends the tour and
		// leaves nothing to paint.
		return (currentStep >= 0 && currentStep < texts.Length) ? texts[currentStep] : null;
	}

	public void doNextStepHelpBegin()
	{
		currentStep++;
		textIntro = null;
		if (getTextStep() == null)
		{
			// Resets currentStep to 0 and clears isHelpBegin, so a new tour begins at the first
			// text.
			destroyAllData();
		}
	}

	public void showIntro(string place)
	{
		// An unknown place leaves textIntro as it was.
		switch (place)
		{
		case "changeArea":
			textIntro = MyTT.helpIntroChangeArea;
			break;
		case "atm":
			textIntro = MyTT.helpIntroATM;
			break;
		case Load.SHOP:
			textIntro = MyTT.helpIntroShop;
			break;
		case Load.ARENA:
			textIntro = MyTT.helpIntroArena;
			break;
		case "hall":
			textIntro = MyTT.helpIntroHall;
			break;
		case Load.CAFE:
			textIntro = MyTT.helpIntroCafe;
			break;
		}
	}

	public void setPositionHelper(Vector3 pos)
	{
		posHelper = pos;
	}

	public void setPositionHelperGoBus()
	{
		if (Load.transPos != null)
		{
			posHelper = Load.transPos.position;
		}
	}

	public void moveHelper(Vector3 pos)
	{
		posHelper = pos;
	}

	public void clearData()
	{
		currentStep = 0;
		textIntro = null;
		posHelper = Vector3.zero;
	}

	public void destroyAllData()
	{
		clearData();
		isHelpBegin = false;
	}

	public override void updateKey()
	{
		// Only a release inside the bottom 200-pixel band, where the panel is drawn, is taken
		// here; any other touch is left for other handlers.
		if (!Canvas.isPointerRelease || !Canvas.isPoint(0, Canvas.h - 200, Canvas.w, 200))
		{
			return;
		}
		Canvas.isPointerRelease = false;
		// The skip corner, where BOQUA is drawn, is checked first and ends the tour at once.
		if (Canvas.isPoint(Canvas.w - 200, Canvas.h - 200, 200, 60))
		{
			destroyAllData();
		}
		else if (textIntro != null)
		{
			textIntro = null;
		}
		else
		{
			doNextStepHelpBegin();
		}
	}

	public void paintHelpBegin(MyGraphics g)
	{
		Canvas.resetTrans(g);
		// The place intro takes precedence over the step text until a tap clears it.
		string text = textIntro ?? getTextStep();
		if (text == null)
		{
			return;
		}
		Canvas.iPaint.paintBoxBg(g, 10, Canvas.h - 200, Canvas.w - 20, 190);
		string[] lines = Canvas.normal21.splitFontBStrInLine(text, Canvas.w - 60);
		for (int i = 0; i < lines.Length; i++)
		{
			Canvas.normal21.drawString(g, lines[i], 30, Canvas.h - 180 + i * 26, 0);
		}
		Canvas.normal25.drawString(g, MyTT.BOQUA, Canvas.w - 30, Canvas.h - 190, 1);
		Canvas.normal25.drawString(g, MyTT.TIEPTHEO, Canvas.w - 30, Canvas.h - 45, 1);
	}
}
