/*
 * Keeps one persistent instance that records the base stats of twelve tower objects, arranged as
 * four groups of three, and reapplies upgrade bonuses read from GameData.gdata. Start calls
 * GetTrueStat, which copies each Tower component's current values into private fields. changeStat
 * first writes those values back through SetTrueStat and then applies the bonus for each upgrade
 * level, so repeated calls never stack. The cached fields are the state shared by these three
 * methods, and they must be filled before either of the others runs, or zeros get written. When
 * the application quits, the base values are written back once more.
 */
using UnityEngine;

public class TowerUpgrade : MonoBehaviour {

    /// <summary>
    /// Tower objects, named by group and then tier. Every stat read or write goes through
    /// GetComponentInChildren&lt;Tower&gt;(), which returns the first Tower found on the object or
    /// its children. Each object must carry one, or these calls throw a NullReferenceException.
    /// </summary>
    public GameObject twr11;
    public GameObject twr12;
    public GameObject twr13;
    public GameObject twr21;
    public GameObject twr22;
    public GameObject twr23;
    public GameObject twr31;
    public GameObject twr32;
    public GameObject twr33;
    public GameObject twr41;
    public GameObject twr42;
    public GameObject twr43;
    /// <summary>
    /// Base stat cache, filled by GetTrueStat and read by SetTrueStat. Each tower keeps exactly the
    /// three stats that changeStat alters for its group: range, cost and damage for group 1;
    /// damage, cost and attack speed for group 2; cost, attack speed and slow time for group 3;
    /// cost, attack speed and range for group 4. A stat changed in changeStat without a field here
    /// would never be reset and would compound on each call.
    /// </summary>
    private float range11;
    private int cost11;
    private int damage11;
    private float range12;
    private int cost12;
    private int damage12;
    private float range13;
    private int cost13;
    private int damage13;
    private int damage21;
    private int cost21;
    private float aspd21;
    private int damage22;
    private int cost22;
    private float aspd22;
    private int damage23;
    private int cost23;
    private float aspd23;
    private int cost31;
    private float aspd31;
    private float slow31;
    private int cost32;
    private float aspd32;
    private float slow32;
    private int cost33;
    private float aspd33;
    private float slow33;
    private int cost41;
    private float aspd41;
    private float range41;
    private int cost42;
    private float aspd42;
    private float range42;
    private int cost43;
    private float aspd43;
    private float range43;

    /// <summary>
    /// Shared instance. The first TowerUpgrade to wake claims it, and other code reaches this
    /// object through it.
    /// </summary>
    public static TowerUpgrade twUp;
	// Use this for initialization
	void Awake () 
    {
        // The first instance survives scene loads. Any later instance finds twUp already set to
        // another object and removes itself, so the original and its cached base stats remain.
        if (twUp == null)
        {
            DontDestroyOnLoad(gameObject);
            twUp = this;
        }
        else if (twUp != this)
        {
            // Destroys the whole GameObject, not just this component, so anything else attached to
            // the duplicate goes with it.
            Destroy(gameObject);

        }

	}
    void Start()
    {
        // The base stats are captured here. Until this call the cache holds zeros, so an earlier
        // changeStat or SetTrueStat would write zero into every cached stat of all twelve towers.
        GetTrueStat();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnApplicationQuit()
    {

        // Writes the captured base values back, so the tower objects are left without upgrade
        // bonuses when the application exits.
        SetTrueStat();
    }

    /// <summary>
    /// Rebuilds the upgraded stats from scratch. Each of the twelve levels a1 to d3 is checked
    /// against 1, 2 and 3, and any other value, including 0, leaves that stat at its base. Cost and
    /// damage bonuses are integer percentages of the current value, range bonuses add a flat
    /// amount, and attack speed and slow time are replaced with fixed numbers regardless of the
    /// base.
    /// </summary>
    public void changeStat()
    {
        // Resetting first makes repeated calls give the same result. Without it, a cost of 100 at
        // a1 = 3 would fall to 85 on the first call and to 73 on the second, since 85 - (15 * 85)
        // / 100 = 85 - 12.
        SetTrueStat();
        // a1 sets the group 1 cost discount of 5, 10 or 15 percent.
        if (GameData.gdata.a1 == 1)
        {
            // Integer math truncates the discount. Cost 100 gives 100 - 500 / 100 = 95, but cost
            // 33 gives 33 - 165 / 100 = 32, and any cost below 20 gets no discount at level 1.
            twr11.GetComponentInChildren<Tower>().cost = twr11.GetComponentInChildren<Tower>().cost - ((5 * twr11.GetComponentInChildren<Tower>().cost) / 100);
            twr12.GetComponentInChildren<Tower>().cost = twr12.GetComponentInChildren<Tower>().cost - ((5 * twr12.GetComponentInChildren<Tower>().cost) / 100);
            twr13.GetComponentInChildren<Tower>().cost = twr13.GetComponentInChildren<Tower>().cost - ((5 * twr13.GetComponentInChildren<Tower>().cost) / 100);
        }
        else if (GameData.gdata.a1 == 2)
        {
            twr11.GetComponentInChildren<Tower>().cost = twr11.GetComponentInChildren<Tower>().cost - ((10 * twr11.GetComponentInChildren<Tower>().cost) / 100);
            twr12.GetComponentInChildren<Tower>().cost = twr12.GetComponentInChildren<Tower>().cost - ((10 * twr12.GetComponentInChildren<Tower>().cost) / 100);
            twr13.GetComponentInChildren<Tower>().cost = twr13.GetComponentInChildren<Tower>().cost - ((10 * twr13.GetComponentInChildren<Tower>().cost) / 100);
        }
        else if (GameData.gdata.a1 == 3)
        {
            twr11.GetComponentInChildren<Tower>().cost = twr11.GetComponentInChildren<Tower>().cost - ((15 * twr11.GetComponentInChildren<Tower>().cost) / 100);
            twr12.GetComponentInChildren<Tower>().cost = twr12.GetComponentInChildren<Tower>().cost - ((15 * twr12.GetComponentInChildren<Tower>().cost) / 100);
            twr13.GetComponentInChildren<Tower>().cost = twr13.GetComponentInChildren<Tower>().cost - ((15 * twr13.GetComponentInChildren<Tower>().cost) / 100);
        }

        // The group 1 range bonus is additive rather than a percentage: +1, +2 or +4 at levels 1
        // to 3.
        if (GameData.gdata.a2 == 1)
        {
            twr11.GetComponentInChildren<Tower>().range = twr11.GetComponentInChildren<Tower>().range + 1;
            twr12.GetComponentInChildren<Tower>().range = twr12.GetComponentInChildren<Tower>().range + 1;
            twr13.GetComponentInChildren<Tower>().range = twr13.GetComponentInChildren<Tower>().range + 1;
        }
        else if (GameData.gdata.a2 == 2)
        {
            twr11.GetComponentInChildren<Tower>().range = twr11.GetComponentInChildren<Tower>().range + 2;
            twr12.GetComponentInChildren<Tower>().range = twr12.GetComponentInChildren<Tower>().range + 2;
            twr13.GetComponentInChildren<Tower>().range = twr13.GetComponentInChildren<Tower>().range + 2;
        }
        else if (GameData.gdata.a2 == 3)
        {
            twr11.GetComponentInChildren<Tower>().range = twr11.GetComponentInChildren<Tower>().range + 4;
            twr12.GetComponentInChildren<Tower>().range = twr12.GetComponentInChildren<Tower>().range + 4;
            twr13.GetComponentInChildren<Tower>().range = twr13.GetComponentInChildren<Tower>().range + 4;
        }


        // a3 raises group 1 damage by 10, 22 or 35 percent, truncated.
        if (GameData.gdata.a3 == 1)
        {
            // Damage below 10 gains nothing at level 1, because 10 * 9 / 100 is 0. At level 2,
            // damage 25 becomes 25 + 550 / 100 = 30.
            twr11.GetComponentInChildren<Tower>().damage = twr11.GetComponentInChildren<Tower>().damage + ((10 * twr11.GetComponentInChildren<Tower>().damage) / 100);
            twr12.GetComponentInChildren<Tower>().damage = twr12.GetComponentInChildren<Tower>().damage + ((10 * twr12.GetComponentInChildren<Tower>().damage) / 100);
            twr13.GetComponentInChildren<Tower>().damage = twr13.GetComponentInChildren<Tower>().damage + ((10 * twr13.GetComponentInChildren<Tower>().damage) / 100);
        }
        else if (GameData.gdata.a3 == 2)
        {
            twr11.GetComponentInChildren<Tower>().damage = twr11.GetComponentInChildren<Tower>().damage + ((22 * twr11.GetComponentInChildren<Tower>().damage) / 100);
            twr12.GetComponentInChildren<Tower>().damage = twr12.GetComponentInChildren<Tower>().damage + ((22 * twr12.GetComponentInChildren<Tower>().damage) / 100);
            twr13.GetComponentInChildren<Tower>().damage = twr13.GetComponentInChildren<Tower>().damage + ((22 * twr13.GetComponentInChildren<Tower>().damage) / 100);
        }
        else if (GameData.gdata.a3 == 3)
        {
            twr11.GetComponentInChildren<Tower>().damage = twr11.GetComponentInChildren<Tower>().damage + ((35 * twr11.GetComponentInChildren<Tower>().damage) / 100);
            twr12.GetComponentInChildren<Tower>().damage = twr12.GetComponentInChildren<Tower>().damage + ((35 * twr12.GetComponentInChildren<Tower>().damage) / 100);
            twr13.GetComponentInChildren<Tower>().damage = twr13.GetComponentInChildren<Tower>().damage + ((35 * twr13.GetComponentInChildren<Tower>().damage) / 100);
        }


        // Group 2 damage uses 7, 10 and 15 percent with the same truncation. Damage 20 at level 1
        // gains 140 / 100 = 1, giving 21.
        if (GameData.gdata.b1 == 1)
        {
            twr21.GetComponentInChildren<Tower>().damage = twr21.GetComponentInChildren<Tower>().damage + ((7 * twr21.GetComponentInChildren<Tower>().damage) / 100);
            twr22.GetComponentInChildren<Tower>().damage = twr22.GetComponentInChildren<Tower>().damage + ((7 * twr22.GetComponentInChildren<Tower>().damage) / 100);
            twr23.GetComponentInChildren<Tower>().damage = twr23.GetComponentInChildren<Tower>().damage + ((7 * twr23.GetComponentInChildren<Tower>().damage) / 100);
        }
        else if (GameData.gdata.b1 == 2)
        {
            twr21.GetComponentInChildren<Tower>().damage = twr21.GetComponentInChildren<Tower>().damage + ((10 * twr21.GetComponentInChildren<Tower>().damage) / 100);
            twr22.GetComponentInChildren<Tower>().damage = twr22.GetComponentInChildren<Tower>().damage + ((10 * twr22.GetComponentInChildren<Tower>().damage) / 100);
            twr23.GetComponentInChildren<Tower>().damage = twr23.GetComponentInChildren<Tower>().damage + ((10 * twr23.GetComponentInChildren<Tower>().damage) / 100);
        }
        else if (GameData.gdata.b1 == 3)
        {
            twr21.GetComponentInChildren<Tower>().damage = twr21.GetComponentInChildren<Tower>().damage + ((15 * twr21.GetComponentInChildren<Tower>().damage) / 100);
            twr22.GetComponentInChildren<Tower>().damage = twr22.GetComponentInChildren<Tower>().damage + ((15 * twr22.GetComponentInChildren<Tower>().damage) / 100);
            twr23.GetComponentInChildren<Tower>().damage = twr23.GetComponentInChildren<Tower>().damage + ((15 * twr23.GetComponentInChildren<Tower>().damage) / 100);
        }



        // Group 2 cost discount of 7, 12 or 25 percent. Cost 80 at level 3 becomes 80 - 2000 / 100
        // = 60.
        if (GameData.gdata.b2 == 1)
        {
            twr21.GetComponentInChildren<Tower>().cost = twr21.GetComponentInChildren<Tower>().cost - ((7 * twr21.GetComponentInChildren<Tower>().cost) / 100);
            twr22.GetComponentInChildren<Tower>().cost = twr22.GetComponentInChildren<Tower>().cost - ((7 * twr22.GetComponentInChildren<Tower>().cost) / 100);
            twr23.GetComponentInChildren<Tower>().cost = twr23.GetComponentInChildren<Tower>().cost - ((7 * twr23.GetComponentInChildren<Tower>().cost) / 100);
        }
        else if (GameData.gdata.b2 == 2)
        {
            twr21.GetComponentInChildren<Tower>().cost = twr21.GetComponentInChildren<Tower>().cost - ((12 * twr21.GetComponentInChildren<Tower>().cost) / 100);
            twr22.GetComponentInChildren<Tower>().cost = twr22.GetComponentInChildren<Tower>().cost - ((12 * twr22.GetComponentInChildren<Tower>().cost) / 100);
            twr23.GetComponentInChildren<Tower>().cost = twr23.GetComponentInChildren<Tower>().cost - ((12 * twr23.GetComponentInChildren<Tower>().cost) / 100);
        }
        else if (GameData.gdata.b2 == 3)
        {
            twr21.GetComponentInChildren<Tower>().cost = twr21.GetComponentInChildren<Tower>().cost - ((25 * twr21.GetComponentInChildren<Tower>().cost) / 100);
            twr22.GetComponentInChildren<Tower>().cost = twr22.GetComponentInChildren<Tower>().cost - ((25 * twr22.GetComponentInChildren<Tower>().cost) / 100);
            twr23.GetComponentInChildren<Tower>().cost = twr23.GetComponentInChildren<Tower>().cost - ((25 * twr23.GetComponentInChildren<Tower>().cost) / 100);
        }

        // Attack speed is overwritten with a fixed value, so the tower's own base attack speed is
        // ignored whenever b3 is 1 to 3. The base value only comes back through SetTrueStat.
        if (GameData.gdata.b3 == 1)
        {
            twr21.GetComponentInChildren<Tower>().attackSpeed = 1.9f;
            twr22.GetComponentInChildren<Tower>().attackSpeed = 1.9f;
            twr23.GetComponentInChildren<Tower>().attackSpeed = 1.9f;
        }
        else if (GameData.gdata.b3 == 2)
        {
            twr21.GetComponentInChildren<Tower>().attackSpeed = 1.8f;
            twr22.GetComponentInChildren<Tower>().attackSpeed = 1.8f;
            twr23.GetComponentInChildren<Tower>().attackSpeed = 1.8f;
        }
        else if (GameData.gdata.b3 == 3)
        {
            twr21.GetComponentInChildren<Tower>().attackSpeed = 1.7f;
            twr22.GetComponentInChildren<Tower>().attackSpeed = 1.7f;
            twr23.GetComponentInChildren<Tower>().attackSpeed = 1.7f;
        }


        // Group 3 cost discount of 4, 8 or 12 percent. Cost 150 at level 2 becomes 150 - 1200 /
        // 100 = 138.
        if (GameData.gdata.c1 == 1)
        {
            twr31.GetComponentInChildren<Tower>().cost = twr31.GetComponentInChildren<Tower>().cost - ((4 * twr31.GetComponentInChildren<Tower>().cost) / 100);
            twr32.GetComponentInChildren<Tower>().cost = twr32.GetComponentInChildren<Tower>().cost - ((4 * twr32.GetComponentInChildren<Tower>().cost) / 100);
            twr33.GetComponentInChildren<Tower>().cost = twr33.GetComponentInChildren<Tower>().cost - ((4 * twr33.GetComponentInChildren<Tower>().cost) / 100);
        }
        else if (GameData.gdata.c1 == 2)
        {
            twr31.GetComponentInChildren<Tower>().cost = twr31.GetComponentInChildren<Tower>().cost - ((8 * twr31.GetComponentInChildren<Tower>().cost) / 100);
            twr32.GetComponentInChildren<Tower>().cost = twr32.GetComponentInChildren<Tower>().cost - ((8 * twr32.GetComponentInChildren<Tower>().cost) / 100);
            twr33.GetComponentInChildren<Tower>().cost = twr33.GetComponentInChildren<Tower>().cost - ((8 * twr33.GetComponentInChildren<Tower>().cost) / 100);
        }
        else if (GameData.gdata.c1 == 3)
        {
            twr31.GetComponentInChildren<Tower>().cost = twr31.GetComponentInChildren<Tower>().cost - ((12 * twr31.GetComponentInChildren<Tower>().cost) / 100);
            twr32.GetComponentInChildren<Tower>().cost = twr32.GetComponentInChildren<Tower>().cost - ((12 * twr32.GetComponentInChildren<Tower>().cost) / 100);
            twr33.GetComponentInChildren<Tower>().cost = twr33.GetComponentInChildren<Tower>().cost - ((12 * twr33.GetComponentInChildren<Tower>().cost) / 100);
        }

        // Fixed attack speed for group 3, following the same pattern as b3. The three assignments
        // are independent, so their order within a branch has no effect.
        if (GameData.gdata.c2 == 1)
        {
            twr31.GetComponentInChildren<Tower>().attackSpeed = 2.45f;
            twr32.GetComponentInChildren<Tower>().attackSpeed = 2.45f;
            twr33.GetComponentInChildren<Tower>().attackSpeed = 2.45f;
        }
        else if (GameData.gdata.c2 == 2)
        {
            twr31.GetComponentInChildren<Tower>().attackSpeed = 2.38f;
            twr33.GetComponentInChildren<Tower>().attackSpeed = 2.38f;
            twr32.GetComponentInChildren<Tower>().attackSpeed = 2.38f;
        }
        else if (GameData.gdata.c2 == 3)
        {
            twr31.GetComponentInChildren<Tower>().attackSpeed = 2.25f;
            twr33.GetComponentInChildren<Tower>().attackSpeed = 2.25f;
            twr32.GetComponentInChildren<Tower>().attackSpeed = 2.25f;
        }


        // Slow time is replaced with 1, 2 or 4 rather than added to the cached slow value.
        if (GameData.gdata.c3 == 1)
        {
            twr31.GetComponentInChildren<Tower>().slowTime = 1;
            twr32.GetComponentInChildren<Tower>().slowTime = 1;
            twr33.GetComponentInChildren<Tower>().slowTime = 1;
        }
        else if (GameData.gdata.c3 == 2)
        {
            twr31.GetComponentInChildren<Tower>().slowTime = 2;
            twr32.GetComponentInChildren<Tower>().slowTime = 2;
            twr33.GetComponentInChildren<Tower>().slowTime = 2;
        }
        else if (GameData.gdata.c3 == 3)
        {
            twr31.GetComponentInChildren<Tower>().slowTime = 4;
            twr32.GetComponentInChildren<Tower>().slowTime = 4;
            twr33.GetComponentInChildren<Tower>().slowTime = 4;
        }


        // Group 4 cost discount of 3, 6 or 10 percent. Cost 60 at level 1 becomes 60 - 180 / 100 =
        // 59.
        if (GameData.gdata.d1 == 1)
        {
            twr41.GetComponentInChildren<Tower>().cost = twr41.GetComponentInChildren<Tower>().cost - ((3 * twr41.GetComponentInChildren<Tower>().cost) / 100);
            twr42.GetComponentInChildren<Tower>().cost = twr42.GetComponentInChildren<Tower>().cost - ((3 * twr42.GetComponentInChildren<Tower>().cost) / 100);
            twr43.GetComponentInChildren<Tower>().cost = twr43.GetComponentInChildren<Tower>().cost - ((3 * twr43.GetComponentInChildren<Tower>().cost) / 100);
        }
        else if (GameData.gdata.d1 == 2)
        {
            twr41.GetComponentInChildren<Tower>().cost = twr41.GetComponentInChildren<Tower>().cost - ((6 * twr41.GetComponentInChildren<Tower>().cost) / 100);
            twr42.GetComponentInChildren<Tower>().cost = twr42.GetComponentInChildren<Tower>().cost - ((6 * twr42.GetComponentInChildren<Tower>().cost) / 100);
            twr43.GetComponentInChildren<Tower>().cost = twr43.GetComponentInChildren<Tower>().cost - ((6 * twr43.GetComponentInChildren<Tower>().cost) / 100);
        }
        else if (GameData.gdata.d1 == 3)
        {
            twr41.GetComponentInChildren<Tower>().cost = twr41.GetComponentInChildren<Tower>().cost - ((10 * twr41.GetComponentInChildren<Tower>().cost) / 100);
            twr42.GetComponentInChildren<Tower>().cost = twr42.GetComponentInChildren<Tower>().cost - ((10 * twr42.GetComponentInChildren<Tower>().cost) / 100);
            twr43.GetComponentInChildren<Tower>().cost = twr43.GetComponentInChildren<Tower>().cost - ((10 * twr43.GetComponentInChildren<Tower>().cost) / 100);
        }

        // Group 4 range grows by a flat +1, +2 or +3, which at level 3 is one less than group 1
        // gets.
        if (GameData.gdata.d2 == 1)
        {
            twr41.GetComponentInChildren<Tower>().range = twr41.GetComponentInChildren<Tower>().range + 1;
            twr42.GetComponentInChildren<Tower>().range = twr42.GetComponentInChildren<Tower>().range + 1;
            twr43.GetComponentInChildren<Tower>().range = twr43.GetComponentInChildren<Tower>().range + 1;
        }
        else if (GameData.gdata.d2 == 2)
        {
            twr41.GetComponentInChildren<Tower>().range = twr41.GetComponentInChildren<Tower>().range + 2;
            twr42.GetComponentInChildren<Tower>().range = twr42.GetComponentInChildren<Tower>().range + 2;
            twr43.GetComponentInChildren<Tower>().range = twr43.GetComponentInChildren<Tower>().range + 2;
        }
        else if (GameData.gdata.d2 == 3)
        {
            twr41.GetComponentInChildren<Tower>().range = twr41.GetComponentInChildren<Tower>().range + 3;
            twr42.GetComponentInChildren<Tower>().range = twr42.GetComponentInChildren<Tower>().range + 3;
            twr43.GetComponentInChildren<Tower>().range = twr43.GetComponentInChildren<Tower>().range + 3;
        }

        // Group 4 attack speed is overwritten with 0.5, 0.4 or 0.3, and the cached base is again
        // ignored.
        if (GameData.gdata.d3 == 1)
        {
            twr41.GetComponentInChildren<Tower>().attackSpeed = 0.5f;
            twr42.GetComponentInChildren<Tower>().attackSpeed = 0.5f;
            twr43.GetComponentInChildren<Tower>().attackSpeed = 0.5f;
        }
        else if (GameData.gdata.d3 == 2)
        {
            twr41.GetComponentInChildren<Tower>().attackSpeed = 0.4f;
            twr42.GetComponentInChildren<Tower>().attackSpeed = 0.4f;
            twr43.GetComponentInChildren<Tower>().attackSpeed = 0.4f;
        }
        else if (GameData.gdata.d3 == 3)
        {
            twr41.GetComponentInChildren<Tower>().attackSpeed = 0.3f;
            twr42.GetComponentInChildren<Tower>().attackSpeed = 0.3f;
            twr43.GetComponentInChildren<Tower>().attackSpeed = 0.3f;
        }
    }

    /// <summary>
    /// Writes every cached base value back onto the towers, undoing whatever changeStat applied. It
    /// copies the cache as is, so it relies on GetTrueStat having run.
    /// </summary>
    public void SetTrueStat()
    {
        twr11.GetComponentInChildren<Tower>().range = range11;
        twr11.GetComponentInChildren<Tower>().cost = cost11;
        twr11.GetComponentInChildren<Tower>().damage = damage11;
        twr12.GetComponentInChildren<Tower>().range = range12;
        twr12.GetComponentInChildren<Tower>().cost = cost12;
        twr12.GetComponentInChildren<Tower>().damage = damage12;
        twr13.GetComponentInChildren<Tower>().range = range13;
        twr13.GetComponentInChildren<Tower>().cost = cost13;
        twr13.GetComponentInChildren<Tower>().damage = damage13;
        twr21.GetComponentInChildren<Tower>().damage = damage21;
        twr21.GetComponentInChildren<Tower>().cost = cost21;
        twr21.GetComponentInChildren<Tower>().attackSpeed = aspd21;
        twr22.GetComponentInChildren<Tower>().damage = damage22;
        twr22.GetComponentInChildren<Tower>().cost = cost22;
        twr22.GetComponentInChildren<Tower>().attackSpeed = aspd22;
        twr23.GetComponentInChildren<Tower>().damage = damage23;
        twr23.GetComponentInChildren<Tower>().cost = cost23;
        twr23.GetComponentInChildren<Tower>().attackSpeed = aspd23;
        twr31.GetComponentInChildren<Tower>().cost = cost31;
        twr31.GetComponentInChildren<Tower>().attackSpeed = aspd31;
        twr31.GetComponentInChildren<Tower>().slowTime = slow31;
        twr32.GetComponentInChildren<Tower>().cost = cost32;
        twr32.GetComponentInChildren<Tower>().attackSpeed = aspd32;
        twr32.GetComponentInChildren<Tower>().slowTime = slow32;
        twr33.GetComponentInChildren<Tower>().cost = cost33;
        twr33.GetComponentInChildren<Tower>().attackSpeed = aspd33;
        twr33.GetComponentInChildren<Tower>().slowTime = slow33;
        twr41.GetComponentInChildren<Tower>().cost = cost41;
        twr41.GetComponentInChildren<Tower>().attackSpeed = aspd41;
        twr41.GetComponentInChildren<Tower>().range = range41;
        twr42.GetComponentInChildren<Tower>().cost = cost42;
        twr42.GetComponentInChildren<Tower>().attackSpeed = aspd42;
        twr42.GetComponentInChildren<Tower>().range = range42;
        twr43.GetComponentInChildren<Tower>().cost = cost43;
        twr43.GetComponentInChildren<Tower>().attackSpeed = aspd43;
        twr43.GetComponentInChildren<Tower>().range = range43;


    }

    /// <summary>
    /// Snapshots the towers' current values into the cache. Whatever the towers hold at the moment
    /// of the call becomes the base, so calling it after changeStat would bake the bonuses into the
    /// base, and later resets would keep them.
    /// </summary>
    public void GetTrueStat()
    {
        range11 = twr11.GetComponentInChildren<Tower>().range;
        cost11 = twr11.GetComponentInChildren<Tower>().cost;
        damage11 = twr11.GetComponentInChildren<Tower>().damage;
        range12 = twr12.GetComponentInChildren<Tower>().range;
        cost12 = twr12.GetComponentInChildren<Tower>().cost;
        damage12 = twr12.GetComponentInChildren<Tower>().damage;
        range13 = twr13.GetComponentInChildren<Tower>().range;
        cost13 = twr13.GetComponentInChildren<Tower>().cost;
        damage13 = twr13.GetComponentInChildren<Tower>().damage;
        damage21 = twr21.GetComponentInChildren<Tower>().damage;
        cost21 = twr21.GetComponentInChildren<Tower>().cost;
        aspd21 = twr21.GetComponentInChildren<Tower>().attackSpeed;
        damage22 = twr22.GetComponentInChildren<Tower>().damage;
        cost22 = twr22.GetComponentInChildren<Tower>().cost;
        aspd22 = twr22.GetComponentInChildren<Tower>().attackSpeed;
        damage23 = twr23.GetComponentInChildren<Tower>().damage;
        cost23 = twr23.GetComponentInChildren<Tower>().cost;
        aspd23 = twr23.GetComponentInChildren<Tower>().attackSpeed;
        cost31 = twr31.GetComponentInChildren<Tower>().cost;
        aspd31 = twr31.GetComponentInChildren<Tower>().attackSpeed;
        slow31 = twr31.GetComponentInChildren<Tower>().slowTime;
        cost32 = twr32.GetComponentInChildren<Tower>().cost;
        aspd32 = twr32.GetComponentInChildren<Tower>().attackSpeed;
        slow32 = twr32.GetComponentInChildren<Tower>().slowTime;
        cost33 = twr33.GetComponentInChildren<Tower>().cost;
        aspd33 = twr33.GetComponentInChildren<Tower>().attackSpeed;
        slow33 = twr33.GetComponentInChildren<Tower>().slowTime;
        cost41 = twr41.GetComponentInChildren<Tower>().cost;
        aspd41 = twr41.GetComponentInChildren<Tower>().attackSpeed;
        range41 = twr41.GetComponentInChildren<Tower>().range;
        cost42 = twr42.GetComponentInChildren<Tower>().cost;
        aspd42 = twr42.GetComponentInChildren<Tower>().attackSpeed;
        range42 = twr42.GetComponentInChildren<Tower>().range;
        cost43 = twr43.GetComponentInChildren<Tower>().cost;
        aspd43 = twr43.GetComponentInChildren<Tower>().attackSpeed;
        range43 = twr43.GetComponentInChildren<Tower>().range;
    }

}
