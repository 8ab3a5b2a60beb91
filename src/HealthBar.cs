using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An enemy's health bar, in its children. The fill is the health left over the health the enemy
/// had when it was made.
/// </summary>
public class HealthBar : MonoBehaviour {
	public Image bar;
	private float fullHealth;
	private float health;

	void Awake () {
		fullHealth = transform.root.GetComponent<Enemy> ().health;
		health = fullHealth;
	}

	public void decreaseHealth(float dmg){
		health -= dmg;
		bar.fillAmount = health / fullHealth;
	}
}
