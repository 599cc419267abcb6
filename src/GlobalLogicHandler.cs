/// <summary>
/// Connection events, and the handler reply (-1): the server says which of its handlers now
/// serves the player, and the matching mini-game handler receives the commands that
/// GlobalMessageHandler does not handle itself: 1 the park (ParkMessageHandler), 2 the house and
/// farm (FarmMessageHandle), 0 none.
/// </summary>
public class GlobalLogicHandler
{
	private static GlobalLogicHandler instance;

	public static GlobalLogicHandler gI()
	{
		if (instance == null)
		{
			instance = new GlobalLogicHandler();
		}
		return instance;
	}

	public void onConnectOK()
	{
		Out.Log("CONNECT OK");
		Canvas.infoNetWork = string.Empty;
	}

	/// <summary>
	/// A non-empty infoNetWork makes Canvas.update offer a restart after a few seconds.
	/// </summary>
	public void onConnectFail()
	{
		Out.Log("CONNECT FAIL");
		Canvas.infoNetWork = MyTT.KoThayPhanHoiTuMayChu;
	}

	public static void onDisconnect()
	{
		Out.Log("DISCONNECT");
		Canvas.infoNetWork = MyTT.DangKetNoiLai;
	}

	public void onHandler(sbyte handler)
	{
		Out.Log("onHandler " + handler);
		GlobalMessageHandler global = GlobalMessageHandler.gI();
		switch (handler)
		{
		case 1:
			global.miniGameMessageHandler = ParkMessageHandler.gI();
			// ReconnectInfo.ReJoinPark asked for the park: join the room kept before the loss, once.
			if (ReconnectInfo.isJoinReconnect)
			{
				ReconnectInfo.isJoinReconnect = false;
				ReconnectInfo.doJoinPack();
			}
			break;
		case 2:
			global.miniGameMessageHandler = FarmMessageHandle.gI();
			break;
		default:
		{
			global.miniGameMessageHandler = null;
			// Leaving the park: to the shop the player walked into, or to the city map.
			GameScr scr = GameScr.me;
			if (scr != null && scr.isJoinShop)
			{
				scr.isJoinShop = false;
				scr.onJoinMap();
			}
			else if (scr != null && scr.isExit)
			{
				scr.isExit = false;
				MiniMapScr.gI().show();
			}
			break;
		}
		}
	}
}
