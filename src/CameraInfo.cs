/// <summary>
/// A scripted camera cut: from timeStart seconds of the song the dance camera cameraID is used.
/// </summary>
public class CameraInfo
{
	public float timeStart;

	public int cameraID;
}
