public class oSTScript : UnityEngine.MonoBehaviour
{
	public string info;
	private UnityEngine.TextMesh tex;
	public string newInfo = "THIS WEEK 1ST";
	// Use this for initialization
	void Start ()
	{
		tex = gameObject.GetComponentInChildren<UnityEngine.TextMesh>();
	}

	// Update is called once per frame
	void Update ()
	{
		if (tex == null)
			return;
		// The TextMesh is written only when newInfo changes, not on every frame.
		if (info != newInfo)
		{
			info = newInfo;
			tex.text = newInfo;
		}
	}
}
