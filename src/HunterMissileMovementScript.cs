/*
 * Steers a homing missile sprite at the first object tagged "enemy". Start records the starting
 * distance and turns toward the target with an iTween rotation; its completion callback schedules
 * startTrackShot after startDelay. startTrackShot snaps the heading onto the target, hides the
 * signal animator and starts followShot, which speeds the missile up and turns it toward the
 * target at a limited rate each frame. Meanwhile Update scales the sprite by how far it has closed
 * in. When no enemy remains, the missile deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class HunterMissileMovementScript : MonoBehaviour {
	
	private const float BASE_SCALE = 0.5f;
	private const float SPEED_STEP = 6.0f;
	private const float MAX_SPEED = 10.0f;
	
	GameObject TargetPlane;
	
	[SerializeField] private tk2dSpriteAnimator SignalAnimator;
	
	
	// can change
	private float speed = 0.0001f;
	private float X_SPEED = 15.0f;
	private float Y_SPEED = 10.0f;
	private float startDelay;
	private float maxDistance;
	
	// can't change
	private float startingDistance;
	private float currentDistance;
	private float currentScale;
	private float coveredDistance;
	/// <summary>
	/// Maximum turn rate in degrees per second for MoveTowardsAngle; at 60 fps the heading moves at
	/// most 3 degrees per frame.
	/// </summary>
	private float tolerance = 180.0f;
	private bool initailOutOfBounds = true;
	private float distanceDivider =1.0f;
	private bool hasShotStarted;
	private float lastAngle;

	// Use this for initialization
	void Start () {	
		TargetPlane = GameObject.FindGameObjectWithTag("enemy");
		if(TargetPlane != null){
			startingDistance = maxDistance = Vector3.Distance(gameObject.transform.position, TargetPlane.transform.position);
			startFollowShot(speed);
		}	
	}
	
	// Update is called once per frame
	void Update () {
		if(TargetPlane == null){
			gameObject.SetActive(false);
			StopAllCoroutines();
			return;
		}
		 
		currentDistance = Vector3.Distance(gameObject.transform.position, TargetPlane.transform.position);
		// maxDistance only grows, so a missile that drifts away raises the reference distance and
		// coveredDistance never goes negative.
		maxDistance = (currentDistance >= maxDistance) ? currentDistance : maxDistance;
		
		coveredDistance = maxDistance - currentDistance;
		// Scale rises from 0 to 1 over the first half of the approach and falls back to 0 over the
		// second. Example: maxDistance 100, currentDistance 30 gives covered 70 > 50, scale 1 -
		// 20/50 = 0.6 and localScale 0.5 + 0.3 = 0.8.
		if(coveredDistance > (maxDistance/2))
		{ 
			currentScale = 1 - ((coveredDistance - (maxDistance/2))/(maxDistance/2));
		}	
		else
		{
			currentScale = coveredDistance/(maxDistance/2); 
		}
		transform.localScale = new Vector3(BASE_SCALE + currentScale*BASE_SCALE, BASE_SCALE + currentScale*BASE_SCALE, 1);
	}
	public void startFollowShot(float speed){
		letsRotate();
	}
	
	public void startTrackShot(){
		calculateProjectile();
		hasShotStarted = true;
		
		SignalAnimator.gameObject.SetActive(false);
		
		StartCoroutine(followShot());
	}
	
	IEnumerator followShot(){
		while(true){
			initailOutOfBounds = false;
			// If the target was deactivated, another "enemy" object is looked up; when none exists
			// the null check below disables the missile.
			if(!TargetPlane.activeSelf){
				TargetPlane = GameObject.FindGameObjectWithTag("enemy");
			}
			if(TargetPlane == null){
				gameObject.SetActive(false);
				StopAllCoroutines();
				yield break;
			}
			yield return new WaitForEndOfFrame();
			
			// Speed gains 6 units per second of frame time and is capped at 10. Translate moves
			// along the local x axis, so the missile flies along its current heading by speed
			// units per frame.
			speed = speed + SPEED_STEP * Time.deltaTime;
			speed = (speed > MAX_SPEED) ? MAX_SPEED : speed;
			gameObject.transform.Translate(new Vector3(speed, 0, 0));
			
			float pAngle =  (UtilMethods.getAngle(TargetPlane.transform.position, transform.position));
			// lastAngle carries the heading between frames, so calculateProjectile must seed it
			// before this loop first runs.
			float angle = Mathf.MoveTowardsAngle(lastAngle, Mathf.Rad2Deg * pAngle , tolerance * Time.deltaTime);
			transform.localRotation = Quaternion.Euler(0, 0, angle);  
			lastAngle = angle;
			yield return Constant._sync(this);
			
		}
	}
	
	void calculateProjectile()
	{
		float angle = Mathf.Rad2Deg * (UtilMethods.getAngle(TargetPlane.transform.position, transform.position));
		transform.localRotation = Quaternion.Euler(0, 0, angle);
		lastAngle = angle;
	}
	
	void bulletRotation(){
		Vector3 vel = gameObject.rigidbody.velocity;
		float angle = Mathf.Atan2 (vel.y, vel.x) * Mathf.Rad2Deg;
		transform.localRotation = Quaternion.Euler(0, 0, angle);
	}
	
	void letsRotate() {
		float pAngle =  (UtilMethods.getAngle(TargetPlane.transform.position, transform.position));
		float angle = Mathf.Rad2Deg*pAngle;
		
		Vector3 rotation = new Vector3(0f, 0, angle);
		
		if(gameObject != null) {
			Hashtable args = new Hashtable();
			args.Add("rotation", rotation);
			args.Add("time", setTime(angle));
			
			args.Add("oncompletetarget", gameObject);
			args.Add("oncomplete", "onDoorOpenCloseComplete");
			
			iTween.RotateTo(gameObject, args);
		}
	}
	
	/// <summary>
	/// Each 45-degree band of |angle| adds 0.4 s, e.g. 100 degrees gives 1.2 s; 360 or more falls
	/// through to 1.0 s.
	/// </summary>
	public float setTime(float pAngle) {
		if(Mathf.Abs(pAngle) < 45)
			return 0.4f;
		if(Mathf.Abs(pAngle) < 90)
			return 0.8f;
		if(Mathf.Abs(pAngle) < 135)
			return 1.2f;
		if(Mathf.Abs(pAngle) < 180)
			return 1.6f;
		if(Mathf.Abs(pAngle) < 225)
			return 2.0f;
		if(Mathf.Abs(pAngle) < 270)
			return 2.4f;
		if(Mathf.Abs(pAngle) < 315)
			return 2.8f;
		if(Mathf.Abs(pAngle) < 360)
			return 3.2f;
		return 1.0f;
	}
	
	/// <summary>
	/// Reached only by name through the oncomplete string set in letsRotate, so both must be
	/// renamed together.
	/// </summary>
	void onDoorOpenCloseComplete() {
		Invoke("startTrackShot", startDelay);
	}
}
