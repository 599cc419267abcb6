/// <summary>
/// Shows the player's action and face icons as a scrollable four-column grid of 70 px cells in a
/// panel on the right of the screen, reached through the gI singleton. update fills the grid once
/// the avatar's action list exists, then eases the scroll toward its target. updateKey turns a
/// press into a cell index and drags the target offset. On release it snaps the offset to a row and
/// runs the chosen action. paint and updateKey share cmY for the drawn offset, cmtoY for the target
/// and index for the highlighted cell.
/// </summary>
public class MenuIcon : MenuChar
{
	private int x;

	private int y;

	private int w;

	private int h;

	private int x1;

	private int y1;

	private int w1;

	private int h1;

	/// <summary>
	/// Grid cell under the current press, as row × 4 + column; -1 means none.
	/// </summary>
	public int index = -1;

	private bool isTrans;

	private bool isG;

	private bool isHide;

	private float cmtoTran;

	private float cmdTran;

	private float cmvTran;

	/// <summary>
	/// Fling speed read by moveCamera; a press resets it to 0.
	/// </summary>
	private float vY;

	private float cmTran;

	/// <summary>
	/// Scroll offset currently drawn; moveCamera moves it toward cmtoY.
	/// </summary>
	public float cmY;

	/// <summary>
	/// Target scroll offset, kept within 0..cmLimY.
	/// </summary>
	public float cmtoY;

	/// <summary>
	/// Easing remainder in sixteenths of a pixel, carried between frames.
	/// </summary>
	public float cmdY;

	public float cmvY;

	/// <summary>
	/// Largest scroll offset, set by setInfo from the row count.
	/// </summary>
	public float cmLimY;

	public int wCell;

	public int hRow;

	/// <summary>
	/// cmY at the moment of the press, compared with cmtoY on release to pick scrollDirect.
	/// </summary>
	private float pb;

	private float dyTran;

	/// <summary>
	/// Pointer position at the press; moving more than 20 px from it on either axis cancels the
	/// selection.
	/// </summary>
	private float yCamLast;

	private float xCamLast;

	private long timePointY;

	private long timeDelay;

	private MyVector list = new MyVector();

	/// <summary>
	/// Set once the grid has been built, so later updates do not rebuild it.
	/// </summary>
	public bool isGetIconAction;

	public static MenuIcon me;

	private int offSetY;

	/// <summary>
	/// Set on release so the next moveCamera snaps cmtoY to a row boundary.
	/// </summary>
	private bool onOffScroll;

	private int newCmY;

	/// <summary>
	/// +1 when the drag moved further down the list, -1 otherwise, 0 after snapping.
	/// </summary>
	private int scrollDirect;

	public MenuIcon()
	{
		w = 340;
		h = 300;
		y = 108;
		// The panel overhangs the right edge by 20 px; the grid area starts 20 px in and 10 px
		// down and is 280 px square, enough for four 70 px columns.
		x = Canvas.w - w + 20;
		x1 = x + 20;
		y1 = y + 10;
		w1 = 280;
		h1 = 280;
	}

	public static MenuIcon gI()
	{
		MenuIcon result;
		if (me == null)
		{
			result = (me = new MenuIcon());
		}
		else
		{
			result = me;
		}
		return result;
	}

	public override void show()
	{
		base.show();
	}

	public override void paint(MyGraphics g)
	{
		if (this.list == null)
		{
			return;
		}
		Canvas.iPaint.paintBoxBg(g, this.x, this.y, this.w, this.h);
		g.setClip(this.x1, this.y1, this.w1, this.h1);
		// Items are drawn in content coordinates: cell i sits at column i % 4, row i / 4, shifted
		// up by cmY.
		g.translate(0f, -this.cmY);
		for (int i = 0; i < this.list.size(); i++)
		{
			MyActionInfo myActionInfo = (MyActionInfo)this.list.elementAt(i);
			g.drawImage(myActionInfo.image(), this.x1 + i % 4 * 70, this.y1 + i / 4 * 70, 0);
			// Items with a positive count get a red badge with the number in the lower part of the
			// cell.
			if (myActionInfo.count > 0)
			{
				g.drawImage(ResGame.imgRedCircle, this.x1 + i % 4 * 70, this.y1 + i / 4 * 70 + 70 - 35, 0);
				Canvas.text16.drawColorString(g, string.Concat(myActionInfo.count + string.Empty), this.x1 + i % 4 * 70 + 16, this.y1 + i / 4 * 70 + 70 - 27, 2, 16777215, 16777215);
			}
		}
		Canvas.resetTrans(g);
		// The side button is drawn only while this menu is not the current one.
		if (Canvas.currentMenu != MenuIcon.gI())
		{
			g.drawImage(ResGame.imgButtonMenuRight[MyScreen.indexMenuIcon], Canvas.w - 38, 100f, 0);
		}
		if (this.index > -1 && this.index < this.list.size())
		{
			// The translation was reset above, so the focus frame subtracts cmY itself and sits 28
			// px up and left of the cell.
			g.drawImage(ResGame.imgFocusMusic, this.x1 + this.index % 4 * 70 - 28, this.y1 + this.index / 4 * 70 - 28 - this.cmY, 0);
		}
	}

	private void getIconActionFromServer()
	{
		// The list is read only until it is first non-null; setInfo then resets the scroll.
		if (!this.isGetIconAction)
		{
			if (Avatar.getListMyAction() != null)
			{
				this.isGetIconAction = true;
				this.setInfo(string.Empty, this.x1, this.y1, this.w1, this.h1, Avatar.getListMyAction());
			}
		}
	}

	public override void update()
	{
		this.getIconActionFromServer();
		this.moveCamera();
	}

	public override void updateKey()
	{
		if (this.list == null)
		{
			return;
		}
		if (Canvas.isPointerClick && Canvas.isPoint(this.x1, this.y1, this.w1, this.h1))
		{
			Canvas.isPointerClick = false;
			Canvas.pyL = Canvas.py;
			this.pb = this.cmY;
			this.yCamLast = Canvas.py;
			this.xCamLast = Canvas.px;
			this.isTrans = true;
			this.isG = false;
			if (this.vY != 0f)
			{
				this.isG = true;
			}
			this.vY = 0f;
			// The row comes from the press point in content coordinates; columns past the third
			// clamp to 3. Example: py − y1 = 150 and cmtoY = 70 give 220 / 70 = 3, so 12; px − x1
			// = 100 gives column 1, index 13.
			this.index = (Canvas.py - this.y1 + (int)this.cmtoY) / this.hRow * 4;
			if ((Canvas.px - this.x1) / this.wCell >= 3)
			{
				this.index += 3;
			}
			else
			{
				this.index += (Canvas.px - this.x1) / this.wCell;
			}
		}
		if (this.isTrans)
		{
			// Dragging up raises the target offset by the pointer's movement since the last frame.
			this.cmtoY += Canvas.pyL - (float)Canvas.py;
			Canvas.pyL = Canvas.py;
			if (this.cmtoY < 0f)
			{
				this.cmtoY = 0f;
			}
			if (this.cmtoY > this.cmLimY)
			{
				this.cmtoY = this.cmLimY;
			}
			if (Canvas.isPointerDown && (UnityEngine.Mathf.Abs(this.yCamLast - Canvas.py) > 20f || UnityEngine.Mathf.Abs(this.xCamLast - Canvas.px) > 20f) && this.index > -1 && this.index < this.list.size())
			{
				this.index = -1;
			}
			if (Canvas.isPointerRelease)
			{
				this.isTrans = false;
				Canvas.isPointerRelease = false;
				this.offSetY = 0;
				this.onOffScroll = true;
				// The direction compares the offset at the press with the target now.
				if (this.pb < this.cmtoY)
				{
					this.scrollDirect = 1;
				}
				else
				{
					this.scrollDirect = -1;
				}
				if (this.index > -1 && this.index < this.list.size())
				{
					MyActionInfo myActionInfo = (MyActionInfo)this.list.elementAt(this.index);
					// While the avatar is driven by an action or is on a dynamic object, a
					// non-face action runs only if ActionManager accepts it as a selfie action;
					// otherwise nothing happens.
					if (myActionInfo.type != ActionInfo.Type_Face)
					{
						if (Canvas.avatar.isControlByAction || Canvas.avatar.isOnDynamicObj)
						{
							if (ActionManager.checkActionSelfie(myActionInfo.IDAction))
							{
								Canvas.avatar.doFeelingAction((sbyte)myActionInfo.IDAction);
								Canvas.currentMenu = null;
							}
							this.index = -1;
							return;
						}
					}
					ActionInfo currentInfo = GameData.getActionInfo(Canvas.avatar.action);
					// A current action with loop 0 blocks any new action.
					if (currentInfo.loop == 0)
					{
						this.index = -1;
						return;
					}
					ActionInfo chosenInfo = GameData.getActionInfo(myActionInfo.IDAction);
					// With a chair set and a non-face action: if seated, the server is asked to
					// move the avatar off the chair toward the wait point and the action does not
					// run; chairs 100 and 101 block it; any other chair is cleared first.
					if (Canvas.avatar.IDChair != -1 && chosenInfo.type != ActionInfo.Type_Face)
					{
						if (Canvas.avatar.isSitOnSomeThing())
						{
							Canvas.avatar.isWaitChair = true;
							UnityEngine.Vector2 pWait = new UnityEngine.Vector2(Canvas.avatar.xToWait, Canvas.avatar.yToWait);
							ParkService.gI().setAction(Canvas.avatar.IDChair, Canvas.avatar.indexChair, -1f, pWait);
							this.index = -1;
							return;
						}
						if (Canvas.avatar.IDChair == 100 || Canvas.avatar.IDChair == 101)
						{
							this.index = -1;
							return;
						}
						Canvas.avatar.IDChair = -1;
						Out.Log("Reset chair!!!");
					}
					else
					{
						// Without a chair, a non-face action first stops movement and the current
						// action; face actions keep them.
						if (chosenInfo.type != ActionInfo.Type_Face)
						{
							Canvas.avatar.resetMove();
							Canvas.avatar.removeAction();
						}
					}
					Out.Log(string.Concat(new object[]
					{
						"doFeelingAction: ",
						myActionInfo.IDAction,
						"  name: ",
						myActionInfo.name
					}));
					// An animation first clears any current interaction on the server.
					if (myActionInfo.type == ActionInfo.Type_Anim && Canvas.avatar.IDInteract != -1)
					{
						ParkService.gI().clearInteract(Canvas.avatar.IDInteract);
					}
					Canvas.avatar.doFeelingAction((sbyte)myActionInfo.IDAction);
					Canvas.currentMenu = null;
					this.index = -1;
				}
			}
		}
		// A release not consumed by the drag branch above closes the menu.
		if (Canvas.isPointerRelease)
		{
			Canvas.isPointerClick = (Canvas.isPointerRelease = (Canvas.isPointerRelease = false));
			Canvas.currentMenu = null;
		}
	}

	public void moveCamera()
	{
		if (this.onOffScroll)
		{
			this.onOffScroll = false;
			this.offSetY = 0;
			// Fling speed is capped at ±500 while the offset is outside 0..cmLimY.
			if (this.cmY < 0f || this.cmY > this.cmLimY)
			{
				if (this.vY > 500f)
				{
					this.vY = 500f;
				}
				else
				{
					if (this.vY < -500f)
					{
						this.vY = -500f;
					}
				}
			}
			// Each step adds a fifteenth of the speed to the offset and removes a twentieth of the
			// speed, stopping once |vY / 10| is at most 10.
			while (this.vY != 0f)
			{
				this.offSetY += (int)this.vY / 15;
				this.vY -= this.vY / 20f;
				if (UnityEngine.Mathf.Abs((int)(this.vY / 10f)) <= 10)
				{
					this.vY = 0f;
				}
			}
			this.newCmY = this.offSetY + (int)this.cmtoY;
			// Both directions round to the nearest row: a remainder of at least half a row rounds
			// up. Example with hRow 70: 110 % 70 = 40 ≥ 35 gives 140, while 100 gives 70.
			if (this.scrollDirect > 0)
			{
				if (this.newCmY % this.hRow >= this.hRow / 2)
				{
					this.newCmY = this.newCmY / this.hRow * this.hRow + this.hRow;
				}
				else
				{
					if (this.newCmY % this.hRow < this.hRow / 2)
					{
						this.newCmY = this.newCmY / this.hRow * this.hRow;
					}
				}
			}
			else
			{
				if (this.scrollDirect < 0)
				{
					if (this.newCmY % this.hRow < this.hRow / 2)
					{
						this.newCmY = this.newCmY / this.hRow * this.hRow;
					}
					else
					{
						this.newCmY = this.newCmY / this.hRow * this.hRow + this.hRow;
					}
				}
			}
			this.scrollDirect = 0;
			// The clamp runs after rounding, so cmLimY can be reached even when it is not a row
			// multiple.
			if (this.newCmY > this.cmLimY)
			{
				this.newCmY = (int)this.cmLimY;
			}
			if (this.newCmY < 0)
			{
				this.newCmY = 0;
			}
			this.cmtoY = this.newCmY;
		}
		if (this.cmY != this.cmtoY)
		{
			// cmvY is four times the remaining distance and is added to cmdY; cmY advances by cmdY
			// / 16, floored by the shift, and the low four bits stay in cmdY. Example: a distance
			// of 70 gives cmdY 280, cmY += 17, cmdY = 8, so each frame covers about a quarter of
			// what remains.
			this.cmvY = (int)(this.cmtoY - this.cmY) << 2;
			this.cmdY += this.cmvY;
			this.cmY += (int)this.cmdY >> 4;
			this.cmdY = (int)this.cmdY & 15;
		}
	}

	/// <summary>
	/// Rebuilds the grid in group order Face_SV, Face, Anim_SV, Anim. Items of any other type
	/// are left out. Scroll state is reset.
	/// </summary>
	private void setInfo(string name, int x, int y, int w, int h, MyVector list)
	{
		this.list.removeAllElements();
		for (int i = 0; i < list.size(); i++)
		{
			MyActionInfo myActionInfo = (MyActionInfo)list.elementAt(i);
			if (myActionInfo.type == ActionInfo.Type_Face_SV)
			{
				this.list.addElement(myActionInfo);
			}
		}
		for (int j = 0; j < list.size(); j++)
		{
			MyActionInfo myActionInfo = (MyActionInfo)list.elementAt(j);
			if (myActionInfo.type == ActionInfo.Type_Face)
			{
				this.list.addElement(myActionInfo);
			}
		}
		for (int k = 0; k < list.size(); k++)
		{
			MyActionInfo myActionInfo = (MyActionInfo)list.elementAt(k);
			if (myActionInfo.type == ActionInfo.Type_Anim_SV)
			{
				this.list.addElement(myActionInfo);
			}
		}
		for (int l = 0; l < list.size(); l++)
		{
			MyActionInfo myActionInfo = (MyActionInfo)list.elementAt(l);
			if (myActionInfo.type == ActionInfo.Type_Anim)
			{
				this.list.addElement(myActionInfo);
			}
		}
		this.cmY = (this.cmtoY = (this.cmdY = (this.cmvY = (this.cmLimY = 0f))));
		this.cmTran = (this.cmtoTran = (this.cmdTran = (this.cmvTran = 0f)));
		// The grid area is replaced by the arguments.
		this.x1 = x;
		this.y1 = y;
		this.w1 = w;
		this.h1 = h;
		this.wCell = 70;
		this.hRow = 70;
		this.cmY = (this.cmtoY = 0f);
		// The limit is total rows × 70 minus the visible height, counting a partial last row.
		// Example: 30 items, h 280: 7 × 70 − 280 = 210, plus 70 for the two leftover items, gives
		// 280; 14 items give 0.
		this.cmLimY = this.list.size() / 4 * this.hRow - h;
		if (this.list.size() % 4 != 0)
		{
			this.cmLimY += this.hRow;
		}
		if (this.cmLimY < 0f)
		{
			this.cmLimY = 0f;
		}
		this.cmtoTran = 0f;
		this.cmTran = ScaleGUI.HEIGHT + h;
	}

	private int abs(int a)
	{
		if (a >= 0)
		{
			return a;
		}
		return -a;
	}

	public static void end()
	{
		// Clears the current dialog and asks Main to unload unused assets.
		Canvas.currentDialog = null;
		Main.UnloadUnusedAssets();
	}
}
