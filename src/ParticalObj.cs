/*
 * Attaches a particle effect loaded from a bundle to the character given by setParent.
 * loadParticle picks bones from type and an attach mode from typePar and style, then loads a
 * texture atlas and passes both to ParticleManager. Follow modes need updatePosition every frame.
 * isLoad marks the effect as done, including when it is skipped.
 */
using UnityEngine;


public class ParticalObj
{
	
	
	public short ID;
	public short IDImg;
	public sbyte type;
	public sbyte style;
	public sbyte color;
	public sbyte rotation;
	public sbyte size;
	public sbyte count;
	
	public bool isLoad = false;
	public bool isFollow = false;
	
	GameObject parObj;
	GameObject parObj2;
	GameObject playerObj;
	
	Transform parentObj;
	Transform parentObj2;
	public sbyte typePar;
	public ParticalObj(short ID)
	{
		this.ID = ID;
	}
	
	public ParticalObj()
	{
		
	}
	
	public void setParent(GameObject parent)
	{
		playerObj = parent; 
	}
	public void loadParticle()
	{
		// An ID below 1, or typePar 0 with no image, means there is nothing to show, so the effect
		// counts as loaded.
		if(ID<1 || (typePar==0 && IDImg < 1))
		{
			isLoad = true;
			return;
		}
		if(isLoad || playerObj == null || parObj!=null)
			return;
		// Graphics levels below 3 skip the effect but still mark it loaded.
		if(SettingPopup.realLevelGraphics < 3){
			isLoad = true;
			return;
		}
		
		if(parObj == null){
			parObj = LoadAssetFromBundle.main.getObjectBytes(-3, ID+"", ID+"");
		}
		// A missing bundle asset leaves isLoad false and parObj null, so the next call tries
		// again.
		if(parObj == null){
			return;
		}
		if(typePar!=3&&typePar!=4){
			// Types 5 and 6 clone the effect so that one copy sits on each foot or hand.
			if(type==5||type==6){
				parObj2 = Object.Instantiate(parObj) as GameObject;	
			}	
		}
		Vector3 offsetPos = Vector3.zero;
		if(typePar!=3&&typePar!=4){
			
			string bonename = string.Empty;
			string bonename2 = string.Empty;
			switch(type){
			case 1:
				bonename = "head";
				break;
			case 2:
				bonename = "head";
				offsetPos = new Vector3(0,3,-2);
				break;
			case 3:
				bonename = "spine2";
				break;
			case 4:
				bonename = "hip";
				offsetPos = new Vector3(0,-3,0);
				break;
			case 5:
				bonename = "Left_foot";
				bonename2 = "Right_foot";
				break;
			case 6:
				bonename = "Left_Hand";
				bonename2 = "Right_Hand";
				break;
			case 7:
				bonename = "spine3";
				offsetPos = new Vector3(0,0,-6);
				break;
			case 8:
				bonename = "neck";
				offsetPos = new Vector3(0,-0.5f,1);
				break;
			case 9:
				bonename = "Right_Hand";
				offsetPos = new Vector3(0,-2,0);
				break;
				
			case 10:
				bonename = "joint1";
				break;
			case 20:
				bonename = "root";
				break;
			default:
				parentObj = playerObj.transform;
				break;
			}
			if(bonename!=string.Empty){
				parentObj = ParticleManager.findBone(bonename,playerObj.transform);
			}
			if(bonename2 != string.Empty){
				parentObj2 = ParticleManager.findBone(bonename2,playerObj.transform);
			}
		}
		
		if(parentObj == null){
			parentObj = playerObj.transform;
		}
		if(parentObj!=null){
			parObj.transform.position  = parentObj.position;
		}
		if(parentObj2!=null){
			parObj2.transform.position  = parentObj2.position;
		}
		// Positive typePar values: 2 follows the chosen bone, 3 the player transform, 4 its root
		// child, and others parent to the bone at offsetPos. All of them return here, before the
		// atlas load and ParticleManager.loadParticle.
		if(typePar>0){
			if(typePar == 2){
				isFollow = true;
			}else if(typePar==3){
				isFollow = true;
				parentObj = playerObj.transform;
			}else if(typePar==4){
				isFollow = true;
				parentObj = playerObj.transform.Find("root");
			}else if(parentObj!=null){
				parObj.transform.parent = parentObj;
				parObj.transform.rotation=parentObj.rotation;
				parObj.transform.localPosition = offsetPos;
				if(parObj2!=null&&parentObj2!=null){
					parObj2.transform.parent = parentObj2;
					parObj2.transform.rotation=parentObj2.rotation;
					parObj2.transform.localPosition = offsetPos;
				}
			}
			isLoad = true;
			return;
		}
		
		// A negative style tracks the bone by position only instead of parenting to it.
		if(isFollow || style<0){
			isFollow = true;
		}else{
			
			parObj.transform.parent = parentObj;
			parObj.transform.rotation=parentObj.rotation;
			parObj.transform.localPosition = offsetPos;

			if(type == 8){
				// Type 8 (neck) is tilted 30 degrees about x.
				parObj.transform.localEulerAngles = new Vector3(30,0,0);
			}
			
			if(parObj2!=null&&parentObj2!=null){
				
				parObj2.transform.parent = parentObj2;
				parObj2.transform.rotation=parentObj2.rotation;
				parObj2.transform.localPosition = offsetPos;
			}
		}
		// The 1×1 placeholder stays as the atlas when IDImg is 0; missing texture data returns
		// before ParticleManager is called, with isLoad still false.
		Texture2D atlas = new Texture2D(1,1);
		if(IDImg!=0){
			byte[] data = Canvas.gamedata.getDataTexturePar(IDImg);
			if(data == null)
				return;
			atlas.LoadImage(data);//load Texture.
		}
		ParticleManager.loadParticle(parObj, parObj2, atlas, type, ID, style, color, rotation, size, count);
		isLoad = true;
		
	}
	
	public void updatePosition()
	{
		// Copies world position only; if either object is gone, following stops.
		if(isFollow){
			if(parObj==null || parentObj == null){
				isFollow = false;
			}else{
				parObj.transform.position = parentObj.transform.position;
				if(parObj2!=null&&parentObj2!=null){
					parObj2.transform.position = parentObj2.transform.position;
				}
			}
		}
	}
	/// <summary>
	/// Removes both instances and clears isLoad, while hide and show only toggle whether the
	/// instances are active.
	/// </summary>
	public void destroyParticle()
	{
		if(parObj!=null){
			Object.Destroy(parObj);
			
		}
		if(parObj2!=null){
			Object.Destroy(parObj2);
			
		}
		isLoad = false;
	}
	
	public void hideParticle()
	{
		if(parObj!=null){
			parObj.SetActive(false);
		}
		if(parObj2!=null){
			parObj2.SetActive(false);
		}
	}
	
	public void showParticle()
	{
		if(parObj!=null){
			parObj.SetActive(true);
		}
		if(parObj2!=null){
			parObj2.SetActive(true);
		}
	}
}
