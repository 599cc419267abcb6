using UnityEngine;

public class paintTexture : MonoBehaviour {
   
     Texture2D mainTex;
	 Color paintColor;
	 Texture originalTex;
	
	
	void Start () {
		originalTex = renderer.material.mainTexture;
		// Painting works on a clone of the material's texture, so the shared asset stays untouched
		// and originalTex can restore it in clear().
		mainTex = Instantiate(renderer.material.mainTexture) as Texture2D;
		renderer.material.mainTexture =mainTex;	
		paintColor=getColor (0x9F7A2B);
	}
	
	void OnGUI() {
		if (Input.GetMouseButton(0)) {
			Vector3 mPos = Input.mousePosition;
			setPixel ((int)mPos.x,(int)mPos.y);
		}
		
		if(Input.GetMouseButtonUp(0)){
			// SetPixels only edits the texture's CPU copy, so Apply uploads the strokes once, when
			// the button is released.
			mainTex.Apply();
		}
	}
	
	void Update () {
		
	}
	
	public void setPixel(int x,int y){
		// Scales screen coordinates into 0 to 255; for example, x = 400 on an 800-pixel-wide
		// screen gives 128.
		x= 256*x/Screen.width;
		y= 256*y/Screen.height;
		
		// Integer Random.Range excludes its maximum, so each patch side is 3 to 5 pixels.
		int w=Random.Range (3,6);
		int h=Random.Range (3,6);
		Color[] pxls = new Color[w*h];
		for (int i=0; i<w*h; i++){
			pxls[i] = paintColor;
		}
		mainTex.SetPixels(x,y, w, h,pxls);
	}
	
	
	public void clear(){
		renderer.material.mainTexture = originalTex;
		
		mainTex = Instantiate(renderer.material.mainTexture) as Texture2D;
		renderer.material.mainTexture =mainTex;	
	}
	
	public Color getColor(int rgb){
		
	Color clr = Color.black;
		
		// Splits a 0xRRGGBB value into bytes, and dividing by 256 maps 255 to just under 1.
		int b=rgb & 0xff;
		int g = (rgb>>8) & 0xff;
		int r=(rgb>>16) & 0xff;
		
		clr.b =b/256.0f;
		clr.g=g/256.0f;
		clr.r=r/256.0f;
		return clr;
		
	}
	
}
