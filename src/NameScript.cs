/*
 * Shows a name label with optional clan, clan-rank, ring and VIP icons over a character. While
 * isSetUp is true, Update finds the named children, builds SpriteRenderers from the assigned Image
 * textures, spaces the icons around the text, then clears isSetUp. After that it keeps the label
 * highText above a bone of rootObj and copies the main camera's yaw. leaveClan, setUpClan and
 * UpdateImgIcon remove renderers so that a later layout pass rebuilds them.
 */
using UnityEngine;

public class NameScript : MonoBehaviour {
	
	public Image iconClan;
	public Image iconRankClan;
	
	public Image iconRing;
	
	public Image iconVip;
	
	public string myName = string.Empty;

	/// <summary>
	/// Starts true so the first Update runs the layout pass; setting it again rebuilds the icons
	/// and text.
	/// </summary>
	public bool isSetUp = true;
	public GameObject rootObj;
	public GameObject hipObj;
	private Transform boneTrans;
	private Vector3 lastPos = Vector3.zero;
	public sbyte type;
	public sbyte highText;
	// Use this for initialization
	void Start () {
	
	}
	
	TextMesh txt;
	GameObject objIconClan;
	GameObject objName;
	GameObject objIconRankClan;
	GameObject objRing;
	GameObject objVip;
	SpriteRenderer sr;
	SpriteRenderer srPos;
	SpriteRenderer srRing;
	SpriteRenderer srVip;
	float offSet = 0;

	/// <summary>
	/// Drops the clan icons and their renderers and recenters the name, but leaves isSetUp
	/// unchanged, so the ring and VIP keep their places.
	/// </summary>
	public void leaveClan()
	{
		iconClan = null;
		iconRankClan = null;
		if(objIconClan != null)
		DestroyImmediate(objIconClan.GetComponent<SpriteRenderer>());
		if(objIconRankClan != null)
			DestroyImmediate(objIconRankClan.GetComponent<SpriteRenderer>());	

		if(objName != null)
			objName.transform.localPosition = Vector3.zero;
	}

	public void setUpClan(Image iconCl, Image iconRCl)
	{
		leaveClan();

		iconClan = iconCl;
		iconRankClan = iconRCl;
		
		isSetUp = true;
	}
	
	/// <summary>
	/// Removes all four renderers but keeps the Image references, so the next Update rebuilds every
	/// sprite from the currently assigned images.
	/// </summary>
	public void UpdateImgIcon(){
		if(objIconClan != null){
			DestroyImmediate(objIconClan.GetComponent<SpriteRenderer>());
		}
		
		if(objIconRankClan != null){
			DestroyImmediate(objIconRankClan.GetComponent<SpriteRenderer>());
		}
		if(objRing != null) {
			DestroyImmediate(objRing.GetComponent<SpriteRenderer>());
		}
		if(objVip != null) {
			DestroyImmediate(objVip.GetComponent<SpriteRenderer>());
		}
		if(objName != null) {
			objName.transform.localPosition = Vector3.zero;
		}
		
		isSetUp = true;
	}
	// Update is called once per frame
	void Update () {
		if(rootObj == null|| this.gameObject == null)
			return;
		if(isSetUp){
			// lastPos matches this parked position, so the first bone check after setup differs
			// and moves the label.
			this.transform.position = new Vector3(0, -100, 0);
			lastPos = this.transform.position;
			this.transform.eulerAngles = Vector3.zero;
			// Needs children named iconClan, iconRing, iconVip, rankClan and nameOwner; each is
			// looked up once and scaled (rank icon 5, the others 10).
			if(objIconClan == null && this.gameObject.transform.childCount > 0){
				objIconClan = this.gameObject.transform.FindChild("iconClan").gameObject;
				objIconClan.transform.localScale = Vector3.one * 10;
			}
			if(objRing == null && this.gameObject.transform.childCount > 0){
				objRing = this.gameObject.transform.FindChild("iconRing").gameObject;
				objRing.transform.localScale = Vector3.one * 10;
			}
			if(objVip == null && this.gameObject.transform.childCount > 0){
				objVip = this.gameObject.transform.FindChild("iconVip").gameObject;
				objVip.transform.localScale = Vector3.one * 10;
			}
			if(objIconRankClan == null && this.gameObject.transform.childCount > 0){
				objIconRankClan = this.gameObject.transform.FindChild("rankClan").gameObject;
				objIconRankClan.transform.localScale = Vector3.one * 5;
			}
			
			if(srPos == null && iconRankClan != null&& objIconRankClan !=null){
				srPos = objIconRankClan.AddComponent<SpriteRenderer>();
				Sprite sp1 = Sprite.Create(iconRankClan.texture, new Rect(0,0, iconRankClan.texture.width, iconRankClan.texture.height), new Vector2(0.5f,0.5f));
				srPos.sprite = sp1;
			}
			if(srRing == null && objRing !=null && iconRing != null){
				srRing = objRing.AddComponent<SpriteRenderer>();
				Sprite sp1 = Sprite.Create(iconRing.texture, new Rect(0,0, iconRing.texture.width, iconRing.texture.height), new Vector2(0.5f,0.5f));
				srRing.sprite = sp1;
			}
			
			if(srVip == null && objVip !=null && iconVip != null){
				srVip = objVip.AddComponent<SpriteRenderer>();
				Sprite sp1 = Sprite.Create(iconVip.texture, new Rect(0,0, iconVip.texture.width, iconVip.texture.height), new Vector2(0f,0f));
				srVip.sprite = sp1;
			}
			
			if(sr == null && iconClan != null && objIconClan !=null){
				sr = objIconClan.AddComponent<SpriteRenderer>();
				Sprite sp1 = Sprite.Create(iconClan.texture, new Rect(0,0, iconClan.texture.width, iconClan.texture.height), new Vector2(0.5f,0.5f));
				sr.sprite = sp1;
			}
			
			// The first pass only finds the TextMesh and sets the text on a later frame; layout
			// waits until the text equals myName.
			if(!txt){
				objName = this.gameObject.transform.FindChild("nameOwner").gameObject;
				txt = objName.GetComponent<TextMesh>();
			}
			else{
				if(!txt.text.Equals(myName)){
					txt.text = myName;
				}
			}
			
			
			// dem counts the clan and ring sprites. Example: with only a ring 2 wide, the name
			// goes to x -1.2 and the ring sits half the text width plus 0.2 to the right; with
			// both icons they move out to half the text width plus 2.
			if(txt != null && txt.text == myName){
				float w = 0;
				int dem = 0;
				if(sr != null)
					dem++;
				if(srRing != null)
					dem++;
				
				if(dem == 0){
					objName.transform.localPosition = Vector3.zero;
				}
				else if(dem == 1){
					if(srRing != null){
						objName.transform.localPosition = new Vector3(-Mathf.Abs(srRing.bounds.size.x/2) - 0.2f, 0, 0) ;
						objRing.transform.localPosition = new Vector3(Mathf.Abs(txt.renderer.bounds.size.x/2) + 0.2f, 0.3f, 0) ;
					}
					else if(sr != null){
						// With only the clan icon, the name shifts right by half the icon width,
						// the icon sits left of the text, and the rank icon sits above it at y
						// 2.4.
						objName.transform.localPosition = new Vector3(Mathf.Abs(sr.bounds.size.x/2), 0, 0) ;
						objIconClan.transform.localPosition = new Vector3(-Mathf.Abs(txt.renderer.bounds.size.x/2) - 0.4f, 0.3f, 0) ;
						if(srPos != null)
							objIconRankClan.transform.localPosition = new Vector3(-Mathf.Abs(txt.renderer.bounds.size.x/2) - 0.4f, 2.4f, 0) ;
					}
				}
				else if(dem == 2){
					objName.transform.localPosition = new Vector3(0, 0, 0) ;
					objIconClan.transform.localPosition = new Vector3(-Mathf.Abs(txt.renderer.bounds.size.x/2) - 2, 0.3f, 0) ;
					if(srPos != null)
							objIconRankClan.transform.localPosition = new Vector3(-Mathf.Abs(txt.renderer.bounds.size.x/2) - 2, 2.4f, 0) ;
					objRing.transform.localPosition = new Vector3(Mathf.Abs(txt.renderer.bounds.size.x/2) + 2, 0.3f, 0) ;
				}
				if(srVip != null) {
					objVip.transform.localPosition = new Vector3(-Mathf.Abs(srVip.bounds.size.x/2), 1.5f, 0) ;
				}
				isSetUp = false;	
			}
		}else if(boneTrans){
			if(lastPos != boneTrans.position){
				lastPos = boneTrans.position;
				Vector3 vec = boneTrans.position;
				vec.y+=highText;
				this.transform.position = vec;
			}
			if(Camera.main!=null){
				// Yaws are compared in thousandths of a degree, truncated; on a change the label
				// takes the camera's yaw with x and z zeroed, so it stays upright.
				if(((int)(this.transform.eulerAngles.y*1000))!=(int)(Camera.main.transform.eulerAngles.y*1000)){
					Vector3 vec2 = Camera.main.transform.eulerAngles;
					vec2.x = vec2.z = 0;
					this.transform.eulerAngles = vec2;
				}
			}
		}else{
			// Type 3 follows rootObj itself, other types its root/hip child; if no bone is found,
			// this retries every frame.
			if(type == 3)
				boneTrans = rootObj.transform;
			else if(rootObj.transform.FindChild("root").FindChild("hip"))
				boneTrans = rootObj.transform.FindChild("root").FindChild("hip");
		}
	}
	
	
	/// <summary>
	/// Sums the widths of the glyphs the font knows, then scales: three glyphs of width 10 at
	/// characterSize 1 give 30 × 1 × 0.2 = 6.
	/// </summary>
	public static float GetWidth(TextMesh mesh) {
	    float width = 0;
	    foreach (char symbol in mesh.text)
	    {
	        CharacterInfo info;
	        if (mesh.font.GetCharacterInfo(symbol, out info))
	        {
	            width += info.width;
	        }
	    }
	return width*mesh.characterSize*0.2f;
}
}
