/// <summary>
/// Chat texts that MyScreen.checkcommandAdmin takes as tester commands instead of sending them;
/// what follows a command is its argument.
/// </summary>
public class AdminCommand
{
	public const string adminDebug = "@debug";

	public const string adminSV = "@server";

	public const string adminClearRMS = "@clearrms";

	public const string adminOffsetMusic = "@offset";

	public const string adminDelayMusic = "@delay";

	public const string adminVRMode = "@vr";

	public const string adminGyroMode = "@gyro";

	public const string adminCameraMode = "@camera";
}
