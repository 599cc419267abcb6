/*
 * Flies an object from a start point to an end point given by setPos, arcing up toward yMiddle on
 * the first half and down toward yEnd on the second. Start hides the optional children objM and
 * objE. objM appears at the halfway point, and at arrival objS is hidden and objE shown. setAction
 * supplies the avatar IDs and actions assigned on arrival, or at halfway for the IsBumeran target.
 * Until setPos gives a nonzero end, and after arrival, Update only counts toward destruction.
 */
using UnityEngine;

public class FlyObjControl : MonoBehaviour
{		
	//can set from editor
	public float yStart = 0f;
	public float yMiddle = 0f;
	public float yEnd = 0f;
	public float vFly = 0f;
	public float vYStart = 0f;
	public float vYEnd = 0f;
	public bool RandomPosEnd = false;
	public Vector3 RandomRange = Vector3.zero;
	public bool RandomRotate = false;
	public Vector3 vRotate = Vector3.zero;
	public bool IsBumeran = false;
	public int actionEndFrom = 0;
	public int actionEndTo = 0;
	public float timeDestroy = 0;

	//not from editor
	private Vector3 startPos;
	private Vector3 middlePos;
	private Vector3 endPos;
	private Vector3 curPos;
	private int IDFrom = 0;
	private int IDTo = 0;
	private float distance = 0;
	private float yEN = 0;
	private float yOffset = 0;
	private float timeEnd = 0;
	private float vBumeran = 0;
	private Vector3 vDir;
	private bool isMiddle = false;
	private bool isEnd = false;
	private Transform objS;
	private Transform objM;
	private Transform objE;
	private MyVector listYN = new MyVector();

	public bool autoSetVY = true;

	// Use this for initialization
	void Start ()
	{
		objS = gameObject.transform.FindChild("objS");
		objM = gameObject.transform.FindChild("objM");
		objE = gameObject.transform.FindChild("objE");			
		if (objM != null)
		{
			objM.gameObject.SetActive(false);		
		}					
		if (objE != null)
		{
			objE.gameObject.SetActive(false);
		}
	}

	void Update ()
	{
		// A zero endPos means the object has not been positioned; with timeDestroy 0 it is
		// destroyed on the first such frame, so setPos must run first.
		if (isEnd || endPos == Vector3.zero)
		{
			timeEnd += Time.deltaTime;
			if (timeEnd > timeDestroy || timeDestroy == 0)
			{
				GameObject.Destroy(gameObject);
			}
			return;
		}

		if (distance == 0)
			distance = Mathf.Abs(Vector3.Distance(startPos, endPos));

		//update pos
		curPos += vDir * vFly;
		float dis = Mathf.Abs(Vector3.Distance(curPos, endPos));
		
		float toY = gameObject.transform.position.y;
						
		if (IsBumeran)
		{
			gameObject.transform.RotateAround(middlePos, Vector3.up, vBumeran);
		}
				
		// On the first half (over half the distance plus 1 left), height eases toward yMiddle by
		// fraction vYStart. A mirror curve from yEnd up to yMiddle is also recorded, newest first,
		// in listYN.
		if (vYStart != 0 && yMiddle != yStart && dis > distance / 2 + 1)
		{
			toY = Vector2.Lerp(new Vector2(0, gameObject.transform.position.y), new Vector2(0, yMiddle), vYStart).y;
			yEN = Vector2.Lerp(new Vector2(0, yEN), new Vector2(0, yMiddle), vYEnd).y;		
			listYN.insertElementAt(yEN, 0);
		}
		else if (vYEnd != 0 && yMiddle != yEnd && dis <= distance / 2 + 1)
		{
			// The second half pops the newest recorded height first, so the recorded climb replays
			// in reverse as a descent to yEnd.
			if (listYN.size() > 0)
			{
				toY = (float)listYN.elementAt(0);
				listYN.removeElementAt(0);
			}
			else
				toY = Vector2.Lerp(new Vector2(0, gameObject.transform.position.y), new Vector2(0, yEnd), vYEnd).y;
			// When ending below the peak, the first upward jump from the current height is stored
			// in yOffset and subtracted afterward, so the descent starts from where the object is.
			if (yEnd < yMiddle)
			{
				if (yOffset == 0 && toY > gameObject.transform.position.y)
					yOffset = toY - gameObject.transform.position.y;

				toY -= yOffset;
			}		
		}	


		if (dis <= distance / 2 && isMiddle == false)
		{	
			// A boomerang gives the target its actionEndTo at halfway instead of on arrival. The
			// local player's avatar is used when IDTo matches it, and it records IDFrom as its
			// partner.
			if (IsBumeran && IDTo != 0 && actionEndTo != 0)
			{
				Avatar avatar = Load.getAvatar(IDTo);
				if (IDTo == Canvas.avatar.ID)
				{
					avatar = Canvas.avatar;
					Canvas.avatar.IDInteract = IDFrom;
				}
				if (avatar != null)
				{
					avatar.resetMove();
					avatar.removeAction();
					avatar.isWaitForAction = true;
					avatar.TimeInteract = 0;
					avatar.action = (short)actionEndTo;
				}
			}				
			isMiddle = true;
			if (objM != null)
			{
				objM.gameObject.SetActive(true);	
			}	
		}

		// A boomerang keeps the position from RotateAround and only takes the new height; other
		// objects follow curPos along the straight line.
		if (IsBumeran)
		{	
			Vector3 newP = gameObject.transform.position;
			newP.y = toY;
			gameObject.transform.position = newP;
		}
		else
		{
			Vector3 newP = curPos;
			newP.y = toY;
			gameObject.transform.position = newP;
		}
		//update rotate
		if (vRotate != Vector3.zero)
		{
			gameObject.transform.eulerAngles += vRotate;
		}	

		//end		
		if (dis < 3 + vFly)
			doEndAction();
	}

	/// <summary>
	/// Assigns the end actions to the source avatar and, for non-boomerangs, to the target, then
	/// swaps the visual children; isEnd makes later Updates only count toward destruction.
	/// </summary>
	private void doEndAction()
	{
		if (IDFrom != 0 && actionEndFrom != 0)
		{
			Avatar avatar = Load.getAvatar(IDFrom);
			if (IDFrom == Canvas.avatar.ID)
			{
				avatar = Canvas.avatar;
				Canvas.avatar.IDInteract = IDTo;
			}
			if (avatar != null)
			{
				avatar.resetMove();
				avatar.removeAction();
				avatar.isWaitForAction = true;
				avatar.TimeInteract = 0;
				avatar.action = (short)actionEndFrom;
			}
		}
		if (IsBumeran == false && IDTo != 0 && actionEndTo != 0)
		{
			Avatar avatar = Load.getAvatar(IDTo);
			if (IDTo == Canvas.avatar.ID)
			{
				avatar = Canvas.avatar;
				Canvas.avatar.IDInteract = IDFrom;
			}
			if (avatar != null)
			{
				avatar.resetMove();
				avatar.removeAction();
				avatar.isWaitForAction = true;
				avatar.TimeInteract = 0;
				avatar.action = (short)actionEndTo;
			}
		}
		isEnd = true;
		if (objS != null)
		{			
			objS.gameObject.SetActive(false);
		}
		if (objE != null)
		{
			objE.gameObject.SetActive(true);
		}	
	}

	public void setPos(Vector3 startPos1, Vector3 endPos1)
	{	
		if (RandomPosEnd && RandomRange != Vector3.zero)
		{
			Vector3 dR = Vector3.zero;
			dR.x = Random.Range(-RandomRange.x, RandomRange.x);
			dR.y = Random.Range(-RandomRange.y, RandomRange.y);
			dR.z = Random.Range(-RandomRange.z, RandomRange.z);
			endPos1 += dR;
		}
		startPos = startPos1;
		endPos = endPos1;
		// The heights are entered relative to the start and end points and become world heights
		// here; for example, a start y of 10 with yMiddle 5 gives a peak of 15.
		yMiddle += startPos.y;
		startPos.y += yStart;
		endPos.y += yEnd;
		curPos = startPos;
		yStart = startPos.y;
		yEN = yEnd = endPos.y;
		vDir = (endPos - startPos).normalized;
		distance = Mathf.Abs(Vector3.Distance(startPos, endPos));
		middlePos = Vector3.Lerp(startPos, endPos, 0.5f);
		// Each call rescales the speeds: vFly becomes a per-frame step, and the vertical values
		// become lerp fractions.
		vFly /= 10f;
		vYStart /= 100f;
		vYEnd /= 100f;
		if (autoSetVY)
		{
			if (distance < 100)
			{
				// The rise is scaled by distance: under 100 it shrinks linearly, so 50 keeps half
				// the rise; beyond 100 only half the extra counts, so 200 gives a factor of 1.5.
				yMiddle = middlePos.y + (yMiddle - middlePos.y) * (distance) / 100f;
			}
			else
			{
				yMiddle = middlePos.y + (yMiddle - middlePos.y) * (distance - (distance - 100) /2) / 100f;
			}
			// The lerp fractions come from the step per half-distance times the rise to climb, so
			// a higher arc or a shorter flight eases faster.
			vYStart = vFly / (distance /2) * Mathf.Abs(yMiddle - yStart) / 10;
			vYEnd = vFly / (distance /2) * Mathf.Abs(yMiddle - yEnd) / 12;
		}
		if (RandomRotate)
		{
			vRotate.x = Random.Range(-vRotate.x, vRotate.x);
			vRotate.y = Random.Range(-vRotate.y, vRotate.y);
			vRotate.z = Random.Range(-vRotate.z, vRotate.z);
		}		
		if (gameObject != null)
		{
			gameObject.transform.forward = vDir;
			gameObject.transform.position = startPos;
		}		
		if (IsBumeran)
		{
			// The boomerang turns 360 degrees over the frames the straight flight would take,
			// which is distance divided by the step.
			vBumeran = (360f / (distance / vFly));
		}
	}

	public void setAction(int IDFrom1, int IDTo1, short actionEndFrom1, short actionEndTo1)
	{
		this.IDFrom = IDFrom1;
		this.IDTo = IDTo1;
		// Zero actions keep the values set in the editor.
		if (actionEndFrom1 != 0)
			this.actionEndFrom = actionEndFrom1;
		if (actionEndTo1 != 0)
			this.actionEndTo = actionEndTo1;
	}
}
