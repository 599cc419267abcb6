/*
 * Tracks the seats of a sittable object in isAble, one flag per seat, where true means taken. The
 * GameObject constructor counts "AnimObj/posS<n>" children to size the seats, falling back to
 * defaultPlaces. setIndexAble updates a flag and then starts or stops either the object's own
 * animation or, for "ActionItem" objects, a DynamicObject found by idDynamic, depending on whether
 * any seat is taken. getIndexAble picks a free seat, checkCanSit tests one, and the getPos methods
 * give world positions for walking to and sitting at seats.
 */
using UnityEngine;

public class ChairObj {
	public sbyte ID;
	public short action;
	public int idObj;
	public int num;
	public int idDynamic = -1;

	public int w;
	
	public bool[] isAble;
	public string name;
	public GameObject gameObj;
	
	public bool isActionItem;
	
	public bool isDynamicObj;

	public ChairObj (sbyte id) {
		ID = id;
	}
	
	public ChairObj (sbyte id, int num) {
		ID = id;
		isAble = new bool[num];
		this.num = num;
	}
	
	public ChairObj (sbyte id, int defaultPlaces, int w, GameObject obj) {
		ID = id;
		this.w = w;
		num = 0;
		gameObj = obj;
		if (gameObj != null) {
			// The animation is set to loop but stopped; setIndexAble plays it only while some seat
			// is taken.
			if (gameObj.animation != null) {
				gameObj.animation.wrapMode = WrapMode.Loop;
				gameObj.animation.Stop();
			}
			bool isNext = true;
			
			// Counts consecutive "AnimObj/posS0", "posS1" and so on, stopping at the first missing
			// index. With none found, defaultPlaces is used instead.
			while (isNext) {
				Transform t = getPosSitObj(num);
				if (t != null) {
					num++;
				}
				else {
					isNext = false;
					break;
				}
			}
			if (gameObj.tag == "ActionItem") {
				isDynamicObj = true;
			}
		}
		if (num > 0) {
			isAble = new bool[num];
			isActionItem = true;
		}
		else {
			num = defaultPlaces;
			isAble = new bool [num];
			isActionItem = false;
		}
	}
	
	/// <summary>
	/// Indexes past the end are ignored. -1 maps to seat 0, matching the -1 that getIndexAble
	/// returns for the first of two seats. Afterwards the animation plays if any seat is taken and
	/// stops once none are. For dynamic objects this happens only when the DynamicObject reports
	/// isFreeObj.
	/// </summary>
	public void setIndexAble (int index, bool value) {
		if (index > isAble.Length - 1) {
			return;
		}
		if (index == -1) {
			isAble[0] = value;
		}
		else {
			isAble[index] = value;
		}
		if (isDynamicObj) {
			if (idDynamic != -1) {
				DynamicObject dynObj = Load.getDynamicObj(idDynamic);
				if (dynObj != null && dynObj.isFreeObj()) {
					for (int j = 0; j < isAble.Length; j ++) {
						if (isAble[j]) {
							if (!dynObj.isPlayAnim()) {
								dynObj.playAnim();
							}
							break;
						}
						else if (j == isAble.Length - 1) {
							dynObj.stopAnim();
						}
					}
				}
			}
			return;
		}
		if(gameObj != null && gameObj.animation != null) {
			for(int i = 0; i < isAble.Length; i ++)
			{
				if (isAble[i])
				{
					if (!gameObj.animation.isPlaying)
					{
						gameObj.animation.Play();
					}
					return;
				}
				else if (i == isAble.Length - 1 && gameObj.animation.isPlaying)
				{
					gameObj.animation.Stop();
				}
			}
		}
	}
	
	/// <summary>
	/// 100 means no free seat. Objects with a model use the first free index. Otherwise one seat
	/// gives 0 when free, and two or more give -1 for seat 0 or 1 for seat 1; seats past index 1
	/// are never checked.
	/// </summary>
	public int getIndexAble () {
		if (num == 0 || isAble == null) {
			return 100;
		}
		if (gameObj != null) {
			return getIndexAbleItemHouse();
		}
		if (isAble.Length == 1) {
			if (!isAble[0])
			return 0;
			
			return 100;
		}
		
		if (!isAble[0]) {
			return -1;
		}
		
		if (!isAble[1]) {
			return 1;
		}
	
		return 100;
	}
	
	public int getIndexAbleItemHouse() {
		if (num == 0 || isAble == null) {
			return 100;
		}
		for (int i = 0; i < isAble.Length; i ++) {
			if (!isAble[i]) {
				return i;
			}
		}
		return 100;
	}
	
	public bool checkCanSit (int index) {
		if (num == 0 || isAble == null || index < 0 || index > isAble.Length - 1) {
			return false;
		}
		
		return !isAble[index];
	}
	
	/// <summary>
	/// Integer division happens before multiplying. Example: w 5 and num 2 give (3/2)*16 = 16.
	/// </summary>
	public float getOffsetW () {
		float offsetW = 0;
		if (w > num) {
			offsetW = (w - num)/2 * 16;
		}
		return offsetW;
	}
	
	public Vector3 getPosTo () {
		Vector3 posTo = Vector3.zero;
		if (gameObj != null) {
			Transform t = gameObj.transform.FindChild("posJ");
			if (t != null) {
				posTo = t.position;
			}
			else {
				posTo = gameObj.transform.position;
			}
		}
		return posTo;
	}

	
	/// <summary>
	/// Falls back to getPosTo() when "posJ&lt;index&gt;" is missing or sits at the world origin.
	/// </summary>
	public Vector3 getPosTo (int index) {
		Vector3 posTo = Vector3.zero;
		if (gameObj != null) {
			Transform t = gameObj.transform.FindChild("posJ" + index);
			if (t != null) {
				posTo = t.position;
			}
		}
		if (posTo == Vector3.zero) {
			return getPosTo();
		}
		return posTo;
	}
	
	public Transform getPosSitObj (int index) {
		Transform r = null;
		if (gameObj != null) {
			Transform t = gameObj.transform.FindChild("AnimObj/posS" + index);
			if (t != null) {
				r = t;
			}
		}
		return r;
	}

	/// <summary>
	/// Falls back to the object's own position when the seat marker is missing, and returns
	/// Vector3.zero with no object.
	/// </summary>
	public Vector3 getPosSit (int index) {
		Vector3 posTo = Vector3.zero;
		if (gameObj != null) {
			Transform t = gameObj.transform.FindChild("AnimObj/posS" + index);
			if (t != null) {
				posTo = t.position;
			}
			else {
				posTo = gameObj.transform.position;
			}
		}
		return posTo;
	}
	
	/// <summary>
	/// Frees every seat and stops the dynamic animation. The object's own animation is not stopped
	/// here.
	/// </summary>
	public void reset () {
		if (isAble == null || isAble.Length < 1) {
			return;
		}
		for (int i = 0; i < isAble.Length; i ++) {
			isAble[i] = false;
		}
		if (isDynamicObj && idDynamic != -1) {
			DynamicObject dynObj = Load.getDynamicObj(idDynamic);
			if (dynObj != null) {
				dynObj.stopAnim();
			}
		}
	}
}
