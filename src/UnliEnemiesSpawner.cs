/*
 * Drives an endless series of enemy waves by instantiating spawner prefabs from enemySpawner in
 * order, each under this object. Start spawns the first prefab at strength 0. After that, callers
 * invoke nextWave with a waveSkrng value; it advances the index cyclically and passes spawnWave a
 * strength chosen from a threshold table. Once the list has wrapped at least once, each spawned
 * wave has its per-component counts doubled.
 */
using UnityEngine;

public class UnliEnemiesSpawner : MonoBehaviour {

    /// <summary>
    /// Prefabs cycled through in array order. The array must hold at least one entry, because Start
    /// indexes element 0.
    /// </summary>
    public GameObject[] enemySpawner;
    private int spawnerCount;
    /// <summary>
    /// Index of the prefab spawned last.
    /// </summary>
    private int currentWave;
    /// <summary>
    /// Number of times the index has wrapped back to 0. Any value of 1 or more turns on doubling in
    /// spawnWave.
    /// </summary>
    private int counterSpawner;



	// Use this for initialization
	void  Start () {
        spawnerCount = enemySpawner.Length;
        currentWave = 0;
        counterSpawner = 0;
        // The first wave bypasses nextWave, so it uses index 0 at strength 0 and never gets
        // doubled counts.
        GameObject spawnH = Instantiate(enemySpawner[currentWave]);
        spawnH.GetComponent<EndlessSpawner>().enemyStat = 0;
        spawnH.transform.parent = gameObject.transform;
        spawnH.SetActive(true);

       
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// The currentWave parameter hides the field of the same name, so this spawns whatever index it
    /// is given. enemyStat and the parent are set before SetActive(true), so if the instance starts
    /// inactive, its components already see these values when they first enable.
    /// </summary>
    public void spawnWave(int currentWave, int waveStrength)
    {
        GameObject spawnH = Instantiate(enemySpawner[currentWave]);
        // Doubling is a single x2 and does not grow with later cycles. A component with num 5
        // spawns 10 on every wave after the first wrap, whether counterSpawner is 1 or 4.
        if (counterSpawner >= 1)
        {
            int count = spawnH.GetComponent<EndlessSpawner>().waveComps.Length;
            for (int i = 0; i < count; i++)
            {
                spawnH.GetComponent<EndlessSpawner>().waveComps[i].num = spawnH.GetComponent<EndlessSpawner>().waveComps[i].num * 2;
            }
        }
        spawnH.GetComponent<EndlessSpawner>().enemyStat = waveStrength;
        spawnH.transform.parent = gameObject.transform;
        spawnH.SetActive(true);      
    }

    public void nextWave(int waveSkrng)
    {
        // Wraps after the last prefab. With three prefabs the index goes 0, 1, 2, 0, and
        // counterSpawner becomes 1 on that return to 0.
        if (currentWave == spawnerCount-1)
        {
            currentWave = 0;
            counterSpawner++;  
            }
        else 
            { currentWave++;  }

        // Maps waveSkrng to a strength from 0 to 52 through ascending thresholds, and the first
        // bound it falls under wins. So 2 gives 0, 9 gives 2, 20 gives 8, 44 gives 31, 62 gives
        // 38, 150 gives 51, and 200 or more gives 52. Negative values fall into this first branch.
        if (waveSkrng < 3)
        { spawnWave(currentWave, 0); }
        else if (waveSkrng < 8)
        {
            spawnWave(currentWave, 1);
        }
        else if (waveSkrng < 10)
        {
            spawnWave(currentWave, 2);
        }
        else if (waveSkrng < 12)
        {
            spawnWave(currentWave, 3);
        }
        else if (waveSkrng < 14)
        {
            spawnWave(currentWave, 4);
        }
        else if (waveSkrng < 16)
        {
            spawnWave(currentWave, 5);
        }
        else if (waveSkrng < 18)
        {
            spawnWave(currentWave, 6);
        }
        else if (waveSkrng < 20)
        {
            spawnWave(currentWave, 7);
        }
        else if (waveSkrng < 21)
        {
            spawnWave(currentWave, 8);
        }
        else if (waveSkrng < 22)
        {
            spawnWave(currentWave, 9);
        }
        else if (waveSkrng < 23)
        {
            spawnWave(currentWave, 10);
        }
        else if (waveSkrng < 24)
        {
            spawnWave(currentWave, 11);
        }
        else if (waveSkrng < 25)
        {
            spawnWave(currentWave, 12);
        }
        else if (waveSkrng < 26)
        {
            spawnWave(currentWave, 13);
        }
        else if (waveSkrng < 27)
        {
            spawnWave(currentWave, 14);
        }
        else if (waveSkrng < 28)
        {
            spawnWave(currentWave, 15);
        }
        else if (waveSkrng < 29)
        {
            spawnWave(currentWave, 16);
        }
        else if (waveSkrng < 30)
        {
            spawnWave(currentWave, 17);
        }
        else if (waveSkrng < 31)
        {
            spawnWave(currentWave, 18);
        }
        else if (waveSkrng < 32)
        {
            spawnWave(currentWave, 19);
        }
        else if (waveSkrng < 33)
        {
            spawnWave(currentWave, 20);
        }
        else if (waveSkrng < 34)
        {
            spawnWave(currentWave, 21);
        }
        else if (waveSkrng < 35)
        {
            spawnWave(currentWave, 22);
        }
        else if (waveSkrng < 36)
        {
            spawnWave(currentWave, 23);
        }
        else if (waveSkrng < 37)
        {
            spawnWave(currentWave, 24);
        }
        else if (waveSkrng < 38)
        {
            spawnWave(currentWave, 25);
        }
        else if (waveSkrng < 39)
        {
            spawnWave(currentWave, 26);
        }
        else if (waveSkrng < 40)
        {
            spawnWave(currentWave, 27);
        }
        else if (waveSkrng < 41)
        {
            spawnWave(currentWave, 28);
        }
        else if (waveSkrng < 42)
        {
            spawnWave(currentWave, 29);
        }
        else if (waveSkrng < 43)
        {
            spawnWave(currentWave, 30);
        }
        else if (waveSkrng < 45)
        {
            spawnWave(currentWave, 31);
        }
        else if (waveSkrng < 50)
        {
            spawnWave(currentWave, 32);
        }
        else if (waveSkrng < 52)
        {
            spawnWave(currentWave, 33);
        }
        else if (waveSkrng < 54)
        {
            spawnWave(currentWave, 34);
        }
        else if (waveSkrng < 56)
        {
            spawnWave(currentWave, 35);
        }
        else if (waveSkrng < 58)
        {
            spawnWave(currentWave, 36);
        }
        else if (waveSkrng < 60)
        {
            spawnWave(currentWave, 37);
        }
        else if (waveSkrng < 65)
        {
            spawnWave(currentWave, 38);
        }
        else if (waveSkrng < 70)
        {
            spawnWave(currentWave, 39);
        }
        else if (waveSkrng < 75)
        {
            spawnWave(currentWave, 40);
        }
        else if (waveSkrng < 77)
        {
            spawnWave(currentWave, 41);
        }
        else if (waveSkrng < 80)
        {
            spawnWave(currentWave, 42);
        }
        else if (waveSkrng < 85)
        {
            spawnWave(currentWave, 43);
        }
        else if (waveSkrng < 90)
        {
            spawnWave(currentWave, 44);
        }
        else if (waveSkrng < 91)
        {
            spawnWave(currentWave, 45);
        }
        else if (waveSkrng < 92)
        {
            spawnWave(currentWave, 46);
        }
        else if (waveSkrng < 93)
        {
            spawnWave(currentWave, 47);
        }
        else if (waveSkrng < 94)
        {
            spawnWave(currentWave, 48);
        }
        else if (waveSkrng < 95)
        {
            spawnWave(currentWave, 49);
        }
        else if (waveSkrng < 100)
        {
            spawnWave(currentWave, 50);
        }
        else if (waveSkrng < 200)
        {
            spawnWave(currentWave, 51);
        }
        else
        { spawnWave(currentWave, 52);  }

    }

  
    



}
