/// <summary>
/// One entry of the server list: address, names in Vietnamese and English, and the link that
/// reports the server's status (its answer is kept in status).
/// </summary>
public class InfoSV
{
	public string ip;

	public int port;

	public string nameViet;

	public string nameEng;

	public string linkStatus;

	public string status = string.Empty;
}
