// Stand-in for a third-party SDK that is not available here: only what the game's files call.
// Video player: no video decoding here; it keeps what it was told to play.
public class MediaPlayerCtrl : UnityEngine.MonoBehaviour
{
	public string m_strFileName;
	public bool m_bLoop;
	public float m_fVolume = 1f;

	public void Load(string strFileName)
	{
		m_strFileName = strFileName;
	}
}
