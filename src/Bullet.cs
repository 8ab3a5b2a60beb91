using UnityEngine;

/// <summary>
/// Flies to target. There an area bullet (radius above 0) hurts, and slows when slowSec is above 0,
/// every enemy within radius; any other bullet hurts its enemy alone. A bullet whose enemy is gone
/// is destroyed.
/// </summary>
public class Bullet : MonoBehaviour {
	public float speed = 30f;
	public Transform target;
	public GameObject enemy;
	public float damage;
	public float radius;
	public float slowSec;

	void Update () {
		if (enemy == null) {
			Destroy (gameObject);
			return;
		}
		float step = speed * Time.deltaTime;
		if (Vector3.Distance (transform.position, target.position) > step) {
			transform.position = Vector3.MoveTowards (transform.position, target.position, step);
			return;
		}
		if (radius > 0) {
			foreach (GameObject e in GameObject.FindGameObjectsWithTag ("enemy")) {
				if (Vector3.Distance (target.position, e.transform.position) <= radius) {
					e.GetComponent<Enemy> ().TakeDamage (damage);
					if (slowSec > 0) {
						e.GetComponent<Enemy> ().MakeSlow (slowSec);
					}
				}
			}
		} else {
			enemy.GetComponent<Enemy> ().TakeDamage (damage);
		}
		Destroy (gameObject);
	}
}
