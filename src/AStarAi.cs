using UnityEngine;

/// <summary>
/// Walks the enemy toward the object tagged "Player" at its speed, in a straight line. Slows and
/// freezes last the given seconds; then the speed is as before.
/// </summary>
public class AStarAi : MonoBehaviour {
	public float speed;
	private float normalSpeed;
	private float changedUntil;
	private Transform player;

	void Awake () {
		normalSpeed = speed;
	}

	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player").transform;
	}

	void Update () {
		if (Time.time >= changedUntil) {
			speed = normalSpeed;
		}
		transform.position = Vector3.MoveTowards (transform.position, player.position, speed * Time.deltaTime);
	}

	//slow from a tower
	public void decSpeed(float sec){
		changeSpeed (normalSpeed / 2, sec);
	}

	//slow from the player's item
	public void decSpeedPlayer(float sec){
		changeSpeed (normalSpeed / 2, sec);
	}

	public void freezeEnemy(float sec){
		changeSpeed (0, sec);
	}

	void changeSpeed(float newSpeed, float sec){
		speed = newSpeed;
		changedUntil = Time.time + sec;
	}
}
