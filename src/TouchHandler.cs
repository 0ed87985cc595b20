/*
 * Turns mouse button 0 into touch events for subclasses: each LateUpdate compares the button state
 * with touchStarted and calls OnTouchStart on the first pressed frame, OnTouchMoved while held,
 * and OnTouchEnd on the first released frame, after which the per-touch state is reset. While
 * held, a press that stays near its start point long enough fires OnTouchLong once and marks the
 * touch as TouchLong. Helpers map screen points to world points or to objects hit by physics
 * raycasts from cam.
 */
using UnityEngine;

public abstract class TouchHandler : MonoBehaviour
{
	[SerializeField]
	protected Camera cam;
	private bool touchStarted, touchIsMoving, touchEnded;
	private Vector3 initialMousePos = Vector3.zero, currMousePos = Vector3.zero, prevMousePos = Vector3.zero, deltaMove = Vector3.zero;
	private float touchStartTime, duration;
	public bool isTouchMovedConstantlyCalled = false;
	private ScreenTouchType touchType;
	[SerializeField]
	protected float touchLongTriggTime, touchLongSensitivity = 20;
	private bool touchLongIsDone;

	protected abstract void OnTouchStart (Vector3 tapPositon, ScreenTouchType touchType);

	protected abstract void OnTouchMoved (Vector3 tapPosition, Vector3 deltaMove, float duration, ScreenTouchType touchType);

	protected virtual void OnTouchLong ()
	{
		
	}

	protected abstract void OnTouchEnd (Vector3 tapPosition, float duration, ScreenTouchType touchType);

	public Vector3 ConvertScreenToWorld (Vector3 tapPosition)
	{
		return cam.ScreenToWorldPoint (tapPosition);
	}

	public GameObject GetTouchedGameObj (Vector3 tapPosition)
	{
		if (cam != null) {
			RaycastHit hit;
			Ray ray = cam.ScreenPointToRay (tapPosition);
			// The ray reaches twice the camera's far clip distance.
			if (Physics.Raycast (ray, out hit, cam.far * 2)) {
				return hit.transform.gameObject;
			}
			return null;
		} else 
			return null;
	}
	
	public GameObject[] GetTouchedGameObjs (Vector3 tapPosition)
	{
		if (cam != null) {
			// Casts from the world point of the screen position straight along +Z rather than
			// along the camera ray; when nothing is hit it logs an error and returns null.
			RaycastHit[] hitGameObjs = Physics.RaycastAll (cam.ScreenToWorldPoint (tapPosition), Vector3.forward, cam.far * 2);
			if (hitGameObjs.Length > 0) {
				GameObject[] gameObjs = new GameObject[hitGameObjs.Length];
				for (int i = 0; i < hitGameObjs.Length; i++)
					gameObjs [i] = hitGameObjs [i].transform.gameObject;

				return gameObjs;
			} else {
				Debug.LogError ("No gameObjs is under touch");
				return null;
			}
		} else {
			return null;
		}
	}

	void LateUpdate ()
	{
		currMousePos = Input.mousePosition;
		// Elapsed time and movement since the last frame are computed before the branch, so
		// OnTouchMoved receives this frame's values even though prevMousePos is updated first.
		duration = Time.time - touchStartTime;
		deltaMove = currMousePos - prevMousePos;
		if (Input.GetMouseButton (0) && !touchStarted) {
			currMousePos = Input.mousePosition;
			touchStarted = true;
			prevMousePos = currMousePos;
			initialMousePos = currMousePos;
			touchStartTime = Time.time;
			OnTouchStart (currMousePos, touchType);
		} else if (Input.GetMouseButton (0) && touchStarted) {
			touchIsMoving = true;
			SetTouchTypeAndTriggerEvent ();
			prevMousePos = currMousePos;
			// By default OnTouchMoved fires only on frames where the pointer moved; setting
			// isTouchMovedConstantlyCalled makes it fire on every held frame.
			if (isTouchMovedConstantlyCalled)
				OnTouchMoved (currMousePos, deltaMove, duration, touchType);
			else if (deltaMove != Vector3.zero)
				OnTouchMoved (currMousePos, deltaMove, duration, touchType);
		} else if (!Input.GetMouseButton (0)) {
			if (touchStarted || touchIsMoving) {
				// OnTouchEnd runs before the reset, so it still sees TouchLong if a long touch
				// fired; the reset then returns the type to TouchNormal.
				OnTouchEnd (currMousePos, duration, touchType);
				ResetAllVarOnTouchEnd ();
			}
		} 
	}

	private void SetTouchTypeAndTriggerEvent ()
	{
		float dist = Vector3.Distance (initialMousePos, currMousePos);
		if (!touchLongIsDone) {
			// With sensitivity 20 and a trigger time of 1, holding within 20 pixels of the press
			// point for 1 second fires OnTouchLong; touchLongIsDone blocks repeats until release.
			if (dist <= touchLongSensitivity && duration >= touchLongTriggTime) {		//When touch is long
				touchType = ScreenTouchType.TouchLong;
				OnTouchLong ();
				touchLongIsDone = true;
			}
		}
	}

	private void ResetAllVarOnTouchEnd ()
	{
		touchStarted = false;
		touchIsMoving = false;
		touchLongIsDone = false;
		touchType = ScreenTouchType.TouchNormal;
		prevMousePos = Vector3.zero;
		initialMousePos = Vector3.zero;
	}

	#region Propoerties
	public enum ScreenTouchType
	{
		TouchNormal,
		TouchLong
	}

	public ScreenTouchType TouchType {
		get { return touchType; }
		set { touchType = value; }
	}
	
	public Camera Cam {
		get { return cam; }
		set { cam = value; }
	}
	
	public  bool IsTouchMovedConstantlyCalled {
		get { return isTouchMovedConstantlyCalled; }
		set { this.isTouchMovedConstantlyCalled = value; }
	}
	#endregion
}
