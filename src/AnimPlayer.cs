/// <summary>
/// One animation clip to fetch: name is the bundle ("b@12" for boys, "g@12" for girls), ID the
/// clip name, sub_Cmd the bundle type (-1 for clips). speed 0 keeps the clip's own speed.
/// isWeddingAnim marks clips fetched up front (basic and wedding ones); the rest load on demand.
/// </summary>
public class AnimPlayer
{
	public string name;
	public string ID;
	public sbyte sub_Cmd;
	public float speed;
	public bool loop;
	public bool isGet;
	public bool isWeddingAnim;

	public AnimPlayer(string name, string ID, sbyte sub_Cmd)
	{
		this.name = name;
		this.ID = ID;
		this.sub_Cmd = sub_Cmd;
	}

	public AnimPlayer(bool isWeddingAnim, string name, string ID, sbyte sub_Cmd, bool loop = false) : this(name, ID, sub_Cmd)
	{
		this.isWeddingAnim = isWeddingAnim;
		this.loop = loop;
	}
}
