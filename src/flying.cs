using UnityEngine;

/// <summary>
/// The builder ship's idle flight: a slow hover up and down over startPos. Tower and TowerGround
/// stop it and disable this while they fly the ship themselves.
/// </summary>
public class flying : MonoBehaviour {
	public Vector3 startPos;
	public Quaternion startRot;
	public float height = 0.25f;
	private bool isFly;

	void Start () {
		startPos = transform.position;
		startRot = transform.rotation;
		DoFly ();
	}

	void Update () {
		if (isFly) {
			transform.position = startPos + Vector3.up * (height * (float)System.Math.Sin (Time.time));
		}
	}

	public void DoFly(){
		isFly = true;
	}

	public void stopFly(){
		isFly = false;
	}
}
