/*
 * Moves the object out to a point given by goBuild, back to where it started after goBack, and
 * then turns it back to its starting heading. Each leg uses Lerp with the fraction (Time.time -
 * startTime) / speed, so speed is a duration in seconds: with speed 2 the fraction reaches 1 after
 * 2 s and the object lands on the target. A leg ends once the object is within 0.5 units of its
 * target.
 */
using UnityEngine;

public class GoAndBack : MonoBehaviour {
	
	public Vector3 startPoint;
	public Vector3 destination;
	
	public float speed;
	public float rotSpeed;
	
	public bool isReached;
	
	float startTime;
	
	bool isGo;
	bool isBack;
	
	Quaternion startRot;
	bool isFinish;
	
	void Start () {
		startPoint = transform.position;
		startRot = transform.rotation;
		startTime = Time.time;
	}
	
	/// <summary>
	/// Handles the trip out, the trip back and the final turn, in that order, on each physics step.
	/// </summary>
	void FixedUpdate(){
		if ((Vector3.Distance (transform.position, destination) <= 0.5f) && isGo) {
			Debug.Log("is reached");
			isGo = false;
			isReached = true;
		} else {
			if (isGo) {
				Debug.Log("is going destination");
				// Taken before the move, so it never comes out zero on the step that lands on the
				// destination.
				Vector3 targetDir = destination - transform.position;
				transform.position = Vector3.Lerp (transform.position, destination, (Time.time - startTime) / speed);
    			Quaternion tempLook = Quaternion.LookRotation (targetDir * Time.deltaTime);
    			transform.rotation = Quaternion.Euler (tempLook.eulerAngles.x, tempLook.eulerAngles.y, tempLook.eulerAngles.z);
			}
		}
		
		// The trip back only moves once isReached is set, so goBack called before arrival leaves
		// the object where it is.
		if ((Vector3.Distance(transform.position, startPoint) <= 0.5f) && isBack && isReached) {
			Debug.Log("is reached start");
			isBack = false;
			isReached = false;
			isFinish = true;
		} else {
			if (isBack && isReached) {
				Debug.Log("is going back");
				Vector3 targetDir = startPoint - transform.position;
				transform.position = Vector3.Lerp (transform.position, startPoint, (Time.time - startTime) / speed);
    			Quaternion tempLook = Quaternion.LookRotation (targetDir * Time.deltaTime);
    			transform.rotation = Quaternion.Euler (tempLook.eulerAngles.x, tempLook.eulerAngles.y, tempLook.eulerAngles.z);
			}
		}
		
		// The turn back runs only after the return trip and stops within 1 degree of the starting
		// yaw; only the y angle is compared.
		if (Mathf.Abs (Mathf.DeltaAngle (transform.eulerAngles.y, startRot.eulerAngles.y)) <= 1) {
			if (isFinish){
				Debug.Log("stop rotate at start");
				isFinish = false;
			}
		} else {
			if (isFinish) {
				Debug.Log("rotating at start");
				transform.rotation = Quaternion.Slerp (transform.rotation, startRot, Time.deltaTime * rotSpeed);
			}
		}
	}
	
	public void goBuild (Vector3 des){
		// The trip out times its Lerp from this call, so the fraction starts again at 0.
		startTime = Time.time;
		destination = des;
		
		isBack = false;
		isGo = true;
	}
	
	public void goBack() {
		startTime = Time.time;
		
		isGo = false;
		isBack = true;
	}
}
