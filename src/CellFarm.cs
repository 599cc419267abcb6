/*
 * Runs a farm plot in the house: a base plot object plus, once a tree is planted, a child tree
 * model whose visible growth stage follows elapsed time. plantTree copies product, model and
 * lifeTime from GameData and restarts the growth clock. Each update adds clock time from
 * mSystem.currentTimeSecond into timeLive and maps it to a stage from 1 to 4. It then switches
 * which child renderers show and reloads the heal effect when the stage or heal status changes.
 * harvestTree empties the plot and sets isHarvest, so update floats the old model upward and
 * destroys it while paint draws the harvested count.
 */
using UnityEngine;

public class CellFarm : HouseItem
{
	public short IDProduct;
	public short productCount;
	public sbyte idTree = -1;
	public sbyte status = -1;
	public short countProductHarvest;
	public float lifeTime;
	public GameObject treeObj;
	public GameObject healObj;
	/// <summary>
	/// Seconds of growth accrued so far, compared with lifeTime to pick the stage.
	/// </summary>
	public float timeLive;
	/// <summary>
	/// Clock reading at the last accrual. update adds the time since then to timeLive and moves
	/// this forward, so resetting it starts counting from now.
	/// </summary>
	public float addtimeLive;
	/// <summary>
	/// Stage whose renderers are currently shown. -1 forces a refresh on the next update.
	/// </summary>
	public sbyte currentStatus = -1;
	/// <summary>
	/// Requested heal state. curStatusHeal below is the state actually applied, and update calls
	/// changeStatusHeal whenever the two differ.
	/// </summary>
	public sbyte statusHeal = 1;
	public sbyte curStatusHeal = 1;
	public bool isGet;
	public bool isOpen;
	public bool isGetCell;
	
	Vector3 posJTree;
	bool isHarvest;
	
	int timeUp;
	
	public CellFarm ()
	{	
		// Until a tree is planted, the plot uses model and icon 9999, the same key loadObj uses
		// for the base plot object.
		IDIcon = 9999;
		IDModel = 9999;
	}
	
	/// <summary>
	/// Loads and places the base object only on the first call. It then loads the tree model only
	/// when idTree is positive and parents it at the base's "posJ" child, or at the base itself
	/// when that child is missing or at the origin. The stage here is clamped to 1..4, but unlike
	/// update it is not held at 3 until lifeTime is fully reached.
	/// </summary>
	public override void loadObj(){
		bool load = false;
		if (obj == null) {
			load = true;
			obj = LoadAssetFromBundle.main.getObjectBytes(-4, 9999 + "", 9999 + "");
		}
		
		if (obj == null) {
			return;
		}
		
		if (load) {
			defaultTag = obj.tag;
			obj.tag = "treeItem";
			obj.layer = defaultLayer;
			obj.name = ID + "";
			setDirPosition();
			setPosition (x, y);
		}
		if (treeObj == null && idTree > 0) {
			treeObj = LoadAssetFromBundle.main.getObjectBytes(-4, IDModel + "", IDModel + "");
		}
		
		if (treeObj == null) {
			return;
		}
		Transform posJ = obj.transform.FindChild ("posJ");
		if (posJ != null) {
			posJTree = posJ.position;
		}
		treeObj.tag = "houseItem";
		treeObj.name = ID + "";
		
		if (posJTree != Vector3.zero) {
			treeObj.transform.position = posJTree;
		} 
		else {
			treeObj.transform.position = obj.transform.position;
		}
		treeObj.transform.parent = obj.transform;
		
		// Example: lifeTime 100 and timeLive 60 give 60*4/100+1 = 3.4, which truncates to stage 3.
		int stage = (int)(timeLive * 4 / lifeTime + 1);
		if (stage > 4) {
			stage = 4;
		}
		if (stage < 1) {
			stage = 1;
		}
		this.status = ((sbyte)stage);
		this.currentStatus = status;
		// Renderers named after the current stage stay on and all others are turned off. At stage
		// 4 the renderer named "5" also stays on.
		foreach ( Renderer r in treeObj.GetComponentsInChildren<Renderer>() ) {
			if (status > 3 && r.name == "5") {
				r.enabled = true;
				continue;
			}
			if (r.name == status + "") {
				r.enabled = true;
				continue;
			}
			r.enabled = false;
		}
		
		setDirPosition();
		setPosition (x, y);
		
	}
	
	public override void setTag (bool isEditMode)
	{
		if (obj == null) {
			return;
		}
		
		obj.tag = "treeItem";
	}
	
	/// <summary>
	/// Replaces any current tree. It destroys the old model, restarts growth at zero from the
	/// current clock, and clears currentStatus so the renderers refresh. An idTree1 of -1 empties
	/// the plot and removes the heal effect. The new model is not loaded here; update loads it
	/// later through loadObj.
	/// </summary>
	public void plantTree(sbyte idTree1, sbyte statusHeal1)
	{
		if (treeObj != null) {
			GameObject.Destroy(treeObj);
		}
		timeLive = 0;
		addtimeLive = mSystem.currentTimeSecond();
		this.idTree = idTree1;
		currentStatus = -1;
		this.statusHeal = statusHeal1;
		
		if (idTree == -1) {
			IDModel = -1;
			IDIcon = -1;
			this.statusHeal = 1;
			curStatusHeal = 1;
			if (healObj != null) {
				GameObject.Destroy(healObj);
			}
			healObj = null;
			return;
		}
		// When GameData has no entry, the previous product, model and lifeTime values remain.
		TreeIFarmnfo data = GameData.getTreeInfo(idTree);
		if(data != null) {
			name = data.name;	
			IDProduct = data.IDProduct;
			productCount = data.productCount;
			IDModel = data.IDModel;
			IDIcon = data.IDIcon;
			price = data.price;
			lifeTime = data.lifeTime;
		}
	}
	
	/// <summary>
	/// Leaves only the "5" renderer visible and records the count for paint, then resets the plot
	/// to empty. treeObj is kept so update can animate it and destroy it while isHarvest is set.
	/// </summary>
	public void harvestTree(short countProduct)
	{
		isHarvest = true;
		countProductHarvest = countProduct;
		if (treeObj != null) {
			foreach ( Renderer r in treeObj.GetComponentsInChildren<Renderer>() ) {
				if (r.name == "5") {
					r.enabled = true;
					continue;
				}
				r.enabled = false;
			}
		}
		timeLive = 0;
		idTree = -1;
		IDModel = -1;
		IDIcon = -1;
		currentStatus = -1;
		this.statusHeal = 1;
		curStatusHeal = 1;
		if (healObj != null) {
			GameObject.Destroy(healObj);
		}
		healObj = null;
		
	}
	
	/// <summary>
	/// Works only when a tree model exists. It destroys any old effect and, at stage 3 or 4,
	/// attaches asset 10000 for heal 0 or 10001 for heal 2. Heal 1 and earlier stages get no
	/// effect. curStatusHeal is set only inside this branch, so update keeps retrying until the
	/// model has loaded.
	/// </summary>
	public void changeStatusHeal(sbyte Heal)
	{
		statusHeal = Heal;
		if (treeObj != null) {
			if (healObj != null) {
				GameObject.Destroy(healObj);
			}
			healObj = null;
			
			if (status == 3 || status == 4) {
				if (statusHeal == 0) {
					healObj = LoadAssetFromBundle.main.getObjectBytesNOW(-4, 10000 + "");
				}
				else if (statusHeal == 2) {
					healObj = LoadAssetFromBundle.main.getObjectBytesNOW(-4, 10001 + "");
				}
				
				if (healObj != null) {
					healObj.transform.parent = treeObj.transform;
					healObj.transform.localPosition = Vector3.zero;
					// Each effect gets a random yaw, start time and speed between 0.8 and 1.2,
					// then loops and cross-fades in over 0.5 s.
					healObj.transform.localEulerAngles = new Vector3(0, UnityEngine.Random.Range(0,360), 0);
					if (healObj.animation != null && healObj.animation.clip != null) {
						healObj.animation.wrapMode = WrapMode.Loop;
						string name = healObj.animation.clip.name;
						healObj.animation [name].time = (UnityEngine.Random.Range(0.1f, healObj.animation.clip.length));
						healObj.animation [name].speed = (UnityEngine.Random.Range(0.8f, 1.2f));
						healObj.animation.CrossFade (name, 0.5f);
					}
				}
			}
			curStatusHeal = statusHeal;
		}
	}
	
	public void setTimeLive(int newTime)
	{
		// The clock also restarts, so the next update adds only time that passes after this call.
		this.timeLive = newTime;
		addtimeLive = mSystem.currentTimeSecond();
		
	}
	
	/// <summary>
	/// Returns early when obj is missing or the state is unchanged. Otherwise it creates the tree
	/// and highlight materials once. State 1 swaps tree-shader materials to the highlight shader
	/// tinted grey, -1 tints them red, and any other state swaps highlight materials back. The tree
	/// model is a child of obj after loadObj, so its renderers are included.
	/// </summary>
	public override void setState (int state)
	{
		if (obj == null) {
			return;
		}
		if (curState == state) {
			return;
		}

		if (state == 0){
			checkTempPosition();
		}
		else if (state == 1){
			savePosition();
		}
		

		if (defaultMatTree == null) {
			
			defaultMatTree = new Material(Shader.Find ("Avatar/AvatarTreeNoLight"));
			defaultSharTree = defaultMatTree.shader;
		}
		
		if (selectMat == null) {
			selectMat = new Material (Shader.Find ("Avatar/EffectLight"));
			selectShar = selectMat.shader;
		}
		curState = state;
		

		if (curState == 1) {
			foreach ( Renderer r in obj.GetComponentsInChildren<Renderer> () ) {
				foreach ( Material mat in r.materials ) {
					if (mat.shader.name == defaultSharTree.name) {
						mat.shader = selectShar;
						mat.SetColor ("_Color", new Color (0.5f, 0.5f, 0.5f, 0.8f));
					} else if (mat.shader.name == selectShar.name) {
						mat.SetColor ("_Color", new Color (0.5f, 0.5f, 0.5f, 0.8f));
					}
				}
			}
		} else if (curState == -1) {
			foreach ( Renderer r in obj.GetComponentsInChildren<Renderer> () ) {
				foreach ( Material mat in r.materials ) {
					if (mat.shader.name == defaultSharTree.name) {
						mat.shader = selectShar;
						mat.SetColor ("_Color", new Color (1f, 0f, 0f, 0.8f));
					} else if (mat.shader.name == selectShar.name) {
						mat.SetColor ("_Color", new Color (1f, 0f, 0f, 0.8f));
					}
				}
			}
		} else {
			foreach ( Renderer r in obj.GetComponentsInChildren<Renderer> () ) {
				foreach ( Material mat in r.materials ) {
					if (mat.shader.name == selectShar.name) {
						mat.shader = defaultSharTree;
					}
				}
			}
		}
	}
	
	public override void paint (MyGraphics g)
	{
		// While the harvest animation runs, draws "+count" 10 units above the tree. The position
		// is converted to GUI space by dividing by ScaleGUI.scaleH and flipping y against
		// Canvas.h.
		if (isHarvest && treeObj != null) {
			Vector2 screenPos = (Vector2)Camera.main.WorldToScreenPoint (treeObj.transform.position + 10*Vector3.up);
			Canvas.text21.drawColorString (g, "+" + countProductHarvest, (int)(screenPos.x / ScaleGUI.scaleH),
				(int)(Canvas.h - screenPos.y / ScaleGUI.scaleH), 2, 0xFFEC4C, 0xFFFFFF);
		}
		base.paint (g);
	}
	
	public void paintTime (MyGraphics g) {
		if (treeObj == null || isHarvest) {
			return;
		} 
		// The label rises with the stage, for example 5 + 4*5 = 25 units at stage 4. Below stage 4
		// it shows the remaining time.
		int h = 5 + status * 5;
		Vector2 screenPos = (Vector2)Camera.main.WorldToScreenPoint(treeObj.transform.position + h*Vector3.up);
		if (status < 4) {
			Canvas.text21.drawColorString (g, getTimeFromSecond(lifeTime - timeLive), (int)(screenPos.x / ScaleGUI.scaleH),
				(int)(Canvas.h - screenPos.y / ScaleGUI.scaleH), 2, 0xFFEC4C, 0xFFFFFF);
		}
		else {
			Canvas.text21.drawColorString (g, MyTT.dathuhoachduoc, (int)(screenPos.x / ScaleGUI.scaleH),
				(int)(Canvas.h - screenPos.y / ScaleGUI.scaleH), 2, 0xFFEC4C, 0xFFFFFF);
		}
	}
	
	/// <summary>
	/// Builds a compact duration: days as "Nd ", then hours and minutes joined by ":". Seconds
	/// appear only when there are no days or hours. Example: 3725 gives "1:2", because the 5
	/// leftover seconds are dropped after the hour. 90 gives "1:30", and 45 gives "45" followed by
	/// MyTT.giay. The comparisons are strict, so exactly 60 stays as seconds. Fractional seconds
	/// print as float digits.
	/// </summary>
	public static string getTimeFromSecond(float time) {
		string s = "";
		
		bool showSeconds = true;

		if (time > 24*3600) {
			int d = (int)(time / (24 * 3600));
			s += d + "d ";
			time -= d * 24 * 60 * 60;
			
			showSeconds = false;
		}
		if (time > 60*60) {
			int h = (int)(time / (60 * 60));
			s += h;
			time -= h * 60 * 60;
			if (time > 0) {
				s += ":";
			}
			showSeconds = false;
		}
		
		if (time > 60) {
			int m = (int)(time / 60);
			s += m;
			time -= m * 60;
			if (time > 0 && showSeconds) {
				s += ":";
			}
		}
		
		if (showSeconds && time > 0) {
			if (s != "") {
				s += time;
			} else {
				s += time + " " + MyTT.giay;
			}
		}
		
		return s;
	}
	
	/// <summary>
	/// Same breakdown, with a MyTT unit word after the day, hour and minute parts. Seconds are
	/// appended as a bare number and only below one hour.
	/// </summary>
	public static string getTimeFromSecondWithInfo(float time) {
		string s = "";
		bool showSeconds = true;

		if (time > 24*3600) {
			int d = (int)(time / (24 * 3600));
			s += d + " " + MyTT.ngay;
			time -= d * 24 * 60 * 60;
			if(time > 0) {
				s += " ";
			}
			showSeconds = false;
		}
		if (time > 60*60) {
			int h = (int)(time / (60 * 60));
			s += h + " "+ MyTT.gio + " ";
			time -= h * 60 * 60;
			if (time > 0) {
				s += " ";
			}
			showSeconds = false;
		}
		
		if (time > 60) {
			int m = (int)(time / 60);
			s += m + " " + MyTT.phut + " " ;
			time -= m * 60;
			if (showSeconds && time > 0) {
				s += " ";
			}
		}
		
		if (showSeconds && time > 0) {
			s += time ;
		}
		
		return s;
	}
	
	public override void update () {
		
		if (obj == null)
		{
			loadObj();
		}
		
		// During a harvest, the model rises 0.5 units per update and is destroyed after 31
		// updates, which ends the harvest state.
		if (isHarvest) {
			if (treeObj != null) {
				treeObj.transform.position += new Vector3(0, 0.5f, 0);
				timeUp ++;
				if(timeUp > 30) {
					timeUp = 0;
					GameObject.Destroy(treeObj);
					isHarvest = false;
				}
			}
			else{
				isHarvest = false;
			}
			return;
		}
		// An empty plot destroys any leftover tree model and skips growth.
		if (idTree <= 0) {
			if (treeObj != null) {
				GameObject.Destroy(treeObj);
			}
			return;
		}
		
		float ctime = mSystem.currentTimeSecond ();
			
		timeLive += (ctime - addtimeLive);
		addtimeLive = ctime;
		
		// Stage 4 requires the full lifeTime. Example: lifeTime 100 and timeLive 80 give 4.2, but
		// the stage stays 3 until timeLive reaches 100.
		int stage = (int)(timeLive * 4 / lifeTime + 1);
		if (stage >= 4) {
			if (timeLive >= lifeTime) {
				stage = 4;
			}
			else {
				stage = 3;
			}
		}
		
		if (stage < 1) {
			stage = 1;
		}
		
		this.status = (sbyte)stage;
		if (idTree > 0 && treeObj == null) {
			loadObj();
		}
		if (treeObj != null && curStatusHeal != statusHeal) {
			changeStatusHeal(statusHeal);
		}
		// On a stage change, the renderers are switched and the heal effect is rebuilt, since the
		// effect depends on stages 3 and 4. With no model yet, the model is loaded instead, and
		// the next update finishes the change.
		if (status != currentStatus){
			if (treeObj == null) {
				loadObj();
				return;
			}
			foreach ( Renderer r in treeObj.GetComponentsInChildren<Renderer>() ) {
				if (status > 3 && r.name == "5") {
					r.enabled = true;
					continue;
				}
				
				if (r.name == status + "") {
					r.enabled = true;
					continue;
				}
				r.enabled = false;
			}
			currentStatus = status;
			changeStatusHeal(statusHeal);
		}
	}
	
	public override void destroy ()
	{
		// The tree model is destroyed separately before the base cleanup.
		if (treeObj != null) {
			GameObject.Destroy(treeObj);
		}
		base.destroy ();
	}
}
