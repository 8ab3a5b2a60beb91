using UnityEngine;

/// <summary>
/// An enemy's health, payout and reaction to damage.
/// </summary>
public class Enemy : MonoBehaviour {
    public float health;
    public int moneyValue;
    public GameObject par;
    private GameObject hit;

    public GameObject gameLogic;

	// Use this for initialization
	void Start () {
        // The prefab must have a child named "Hit", or Start throws. That child's position is used
        // for the death effect.
        hit = transform.FindChild("Hit").gameObject;
	}
	
	public void TakeDamage(float dmg) 
    {
        // An enemy at zero has died already and only waits for its Destroy, so a second hit in
        // the same frame neither pays again nor dies again.
        if (health <= 0)
            return;
        //ini ambil dari script Healthbar, buat ngurangi health 
        gameObject.GetComponentInChildren<HealthBar>().decreaseHealth(dmg);
        // The health bar is given the same damage before health is reduced, so the bar and the
        // field stay in step.
        health -= dmg;
        

        //jika healthnya habis 
        if(health<=0)
        {
            Die();
        }
    }

    public void MakeSlow(float sec)
    {
        //ini ambil dari script Aistar buat mengurangi kecepatan gerak 
        gameObject.GetComponent<AStarAi>().decSpeed(sec);
    }
    public void MakeSlowPlayer(float sec)
    {
        gameObject.GetComponent<AStarAi>().decSpeedPlayer(sec);
    }

    public void MakeFreeze(float sec)
    {
        //ini ambil dari script Aistar buat mengurangi kecepatan gerak 
        gameObject.GetComponent<AStarAi>().freezeEnemy(sec);
    }

    public void Die() 
    {
        //add our money
        gameLogic = GameObject.Find("GameLogic");
        gameLogic.GetComponent<ScoreManager>().addMoney(moneyValue);

        //Instantiate partikel darah 
        Instantiate(par, hit.transform.position, new Quaternion(0,1,1,0));

        Destroy(gameObject);
    }
}
