/*
 * Holds a nickname entry and cycles its profile image frames. loadImageProfile fills null slots
 * from texture IDs IDImageInfo, IDImageInfo+1 and so on, and sets isGetImg only on a pass that
 * finds every slot filled. Until then, paint loads and draws nothing.
 */
using UnityEngine;


public class NickNameInfo {
	public sbyte ID;
	public string name;
	public short IDImageInfo;//anh thong tin nv
	public sbyte countFrameImageInfo;
	public short IDImageName;//anh ten
	public sbyte countFrameImageName;
	
	public Image[] imgProfile;
	private bool isGetImg = false;

	public static int indexSub = 0;
	private int oldIndex = 0;
	private int indexImg = 0;
	static float timeDelay = -1;

	public void loadImageProfile(){
		if(imgProfile == null){
			isGetImg = false;
			// A frame count of zero or one still gets one slot.
			if(countFrameImageInfo < 2)
				imgProfile = new Image[1];
			else
				imgProfile = new Image[countFrameImageInfo];
		}
		
		if(!isGetImg){
			if(imgProfile != null){
				isGetImg = true;
				for(int i = 0; i < imgProfile.Length; i ++){
					if(imgProfile[i] == null){
						isGetImg = false;
						byte[] data = Canvas.gamedata.getDataTexturePar(IDImageInfo+i);
						imgProfile[i] = Image.createImage(data);
						
					}
				}
			}
		}	
	}
	
	

	
	/// <summary>
	/// Steps the shared indexSub every 0.1 s, wrapping at 20; each instance advances its own frame
	/// when it sees a change.
	/// </summary>
	public static void updateIndex(){
		timeDelay -=Time.deltaTime;
		if(timeDelay<0){
			timeDelay = 0.1f;
			indexSub = (indexSub+1)%20;
		}
	}
	
	public void clearImage(){
		if(imgProfile!=null){
			for(int i = 0; i < imgProfile.Length; i ++){
				Image.destroy(imgProfile[i]);
				imgProfile[i] = null;
			}
			imgProfile = null;
		}
		isGetImg = false;
	}
	

	public void paint(MyGraphics g, int x, int y){
		if(!isGetImg){
			loadImageProfile();
			return;
		}

		if(indexSub!=oldIndex){
			oldIndex = indexSub;
			indexImg = (indexImg+1)%imgProfile.Length;
		}
		
		
		
		g.drawImage(imgProfile[indexImg], x, y, 3);
	
	}
}
