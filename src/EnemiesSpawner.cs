/*
 * Spawns one wave of enemies from a list of prefab groups, then hands off to the next wave's
 * spawner. Update counts down cdRemaining, and each time it runs out it spawns a single enemy from
 * the first group that still has some left. The enemy goes to a random point in a fixed strip at a
 * per-prefab height, and the prefab's health is raised by the enemyStat percentage for that copy
 * only. Once no group has any left, a second countdown (waveCD) starts and a radial image shows
 * it. When that countdown ends, or ToNextWave is called, the sibling spawner for the next wave is
 * activated, ScoreManager on the GameLogic object advances its wave and this object deactivates;
 * if no such spawner exists and no enemy remains, the win state is shown instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemiesSpawner : MonoBehaviour {
    /// <summary>
    /// Seconds between two spawn ticks; cdRemaining is set back to this value on each tick.
    /// </summary>
    public float spawnCD;
    /// <summary>
    /// Decreases every frame, and a spawn tick happens when it falls below zero, so its inspector
    /// value sets the delay before the first enemy.
    /// </summary>
    public float cdRemaining;
    /// <summary>
    /// Countdown in seconds that only runs once canCD is set. Its starting value is also the full
    /// scale of the radial image, and what remains is the base of the ToNextWave cash reward.
    /// </summary>
    public float waveCD;
    /// <summary>
    /// Set by the first spawn tick that finds every group exhausted; nothing in this class clears
    /// it after Start, so the wave countdown keeps running from then on.
    /// </summary>
    private bool canCD;
    private int countFE;
    /// <summary>
    /// Health raise step: values 1 to 50 add 10% of the prefab's base health per step to each
    /// spawned copy, and any other value leaves health as it is.
    /// </summary>
    public int enemyStat;
    /// <summary>
    /// Base health of the prefab being spawned, held so it can be written back onto the prefab
    /// after Instantiate.
    /// </summary>
    public float realHealth;

    private GameObject gameLogic;
    /// <summary>
    /// True when the last spawn tick produced an enemy; it only changes on spawn ticks, so between
    /// ticks it keeps that result for the auto-skip check.
    /// </summary>
    private bool didSpawn;
    /// <summary>
    /// Once true, Update returns at once, so the spawner stops all work for good.
    /// </summary>
    private bool isGameEnd;

    /// <summary>
    /// Groups are drained in array order: a later group spawns nothing until every earlier group
    /// has reached its num.
    /// </summary>
    public WaveComponent[] waveComps;

    //imgSkipWave
    private GameObject radImg;
    private Image imgRad;
    private float imgRadS; //untuk simpan nilai awal waveCD
    private Text textS;

	// Use this for initialization
	void Start () {
        canCD = false;
        countFE = 0;
        // The child path CanvasRad then ImageNextWave must exist under this spawner, or FindChild
        // returns null and the .gameObject access throws.
        radImg = transform.FindChild("CanvasRad").gameObject;
        radImg = radImg.transform.FindChild("ImageNextWave").gameObject;
        imgRad = radImg.GetComponent<Image>();
        // Captured before Update starts decreasing waveCD, so the radial fill can later be
        // computed as waveCD / imgRadS.
        imgRadS = waveCD;
        textS = radImg.GetComponentInChildren<Text>();

        //hubungkan ke gamelogic
        gameLogic = GameObject.Find("GameLogic");

        isGameEnd = false;
    }
	
	// Update is called once per frame
	void Update () {
        if (isGameEnd)
            return;

        cdRemaining -= Time.deltaTime;
        //AutoSkipWave 
        if (canCD)
        {
            // Keeps running every frame after the wave is exhausted and goes below zero, which is
            // what the auto-skip check further down waits for.
            waveCD -= Time.deltaTime;
            // The image is toggled only when its state differs, so SetActive is not called every
            // frame.
            if (!radImg.activeSelf)
            {
                radImg.SetActive(true);
            }
        }
        else
        {
            if (radImg.activeSelf)
            {
                radImg.SetActive(false);
            }
        }


        if (cdRemaining < 0f) {
            cdRemaining = spawnCD;
            // Cleared at the start of each tick so that it reports only whether this tick spawned
            // something.
            didSpawn = false;

            //check di setiap komponen
            foreach (WaveComponent s in waveComps) {
                // spawned starts at zero at runtime because it is not serialized; num is the
                // group's total count for this wave.
                if (s.spawned < s.num) {
                    s.spawned++;
                    //bikin posisi musuh agar tidak overlay
                    Vector3 posisi;
                    // Each named prefab gets its own fixed height y, while x is random in -48..42
                    // and z lies within the -72..-62 span. A name that matches none of these gets
                    // y = 3. The names must equal the prefab asset names exactly.
                    if (s.enemyPrefab.name == "rusa1_LOD1")
                    {
                        posisi = new Vector3(Random.Range(-48f, 42f), 1.48f, Random.Range(-62f, -72f));
                    }
                    else if (s.enemyPrefab.name == "gorila1_LOD1")
                    {
                        posisi = new Vector3(Random.Range(-48f, 42f), 0.57f, Random.Range(-62f, -72f));
                    }
                    else if (s.enemyPrefab.name == "badak1_LOD1")
                    {
                        posisi = new Vector3(Random.Range(-48f, 42f), 0.3f, Random.Range(-62f, -72f));
                    }
                    else if (s.enemyPrefab.name == "kangguru1_LOD1")
                    {
                        posisi = new Vector3(Random.Range(-48f, 42f), 0.67f, Random.Range(-62f, -72f));
                    }
                    else if (s.enemyPrefab.name == "rusabsr_LOD1")
                    {
                        posisi = new Vector3(Random.Range(-48f, 42f), 0.21f, Random.Range(-62f, -72f));
                    }
                    else if (s.enemyPrefab.name == "Gajah anim 2_LOD1")
                    {
                        posisi = new Vector3(Random.Range(-48f, 42f), 0f, Random.Range(-62f, -72f));
                    }
                    else if (s.enemyPrefab.name == "Jerapah anim_LOD1")
                    {
                        posisi = new Vector3(Random.Range(-48f, 42f), 1.8f, Random.Range(-62f, -72f));
                    }
                    else if (s.enemyPrefab.name == "Kuda anim_LOD1")
                    {
                        posisi = new Vector3(Random.Range(-48f, 42f), 0.2f, Random.Range(-62f, -72f));
                    }
                    else if (s.enemyPrefab.name == "Tikus anim_LOD1")
                    {
                        posisi = new Vector3(Random.Range(-48f, 42f), 0.2f, Random.Range(-62f, -72f));
                    }
                    else
                    {
                        posisi = new Vector3(Random.Range(-48f, 42f), 3, Random.Range(-62f, -72f));
                    }

                    // The health change is written onto the prefab asset itself, so Instantiate
                    // copies the raised value into the new enemy. The base value is restored on
                    // the prefab right after.
                    realHealth = s.enemyPrefab.GetComponent<Enemy>().health;
                    //Harga nyawa
                    if (enemyStat == 1)
                    {
                        // Since health still equals realHealth at this point, each branch gives
                        // realHealth × (1 + enemyStat / 10). For example, enemyStat 3 with base
                        // 100 gives 100 + 30 = 130, and enemyStat 10 doubles the health.
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((10 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 2)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((20 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 3)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((30 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 4)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((40 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 5)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((50 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 6)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((60 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 7)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((70 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 8)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((80 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 9)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((90 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 10)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((100 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 11)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((110 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 12)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((120 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 13)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((130 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 14)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((140 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 15)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((150 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 16)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((160 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 17)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((170 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 18)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((180 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 19)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((190 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 20)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((200 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 21)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((210 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 22)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((220 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 23)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((230 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 24)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((240 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 25)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((250 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 26)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((260 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 27)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((270 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 28)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((280 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 29)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((290 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 30)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((300 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 31)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((310 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 32)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((320 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 33)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((330 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 34)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((340 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 35)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((350 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 36)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((360 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 37)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((370 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 38)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((380 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 39)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((390 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 40)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((400 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 41)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((410 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 42)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((420 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 43)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((430 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 44)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((440 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 45)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((450 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 46)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((460 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 47)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((470 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 48)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((480 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 49)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((490 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }
                    else if (enemyStat == 50)
                    {
                        s.enemyPrefab.GetComponent<Enemy>().health = realHealth + ((500 * s.enemyPrefab.GetComponent<Enemy>().health) / 100);
                    }

                    //spawn musuh 
                    Instantiate(s.enemyPrefab, posisi, Quaternion.identity);

                    //Normalisasi Health 
                    s.enemyPrefab.GetComponent<Enemy>().health = realHealth;

                    //tandakan bhw musuh sudah di spawned
                    didSpawn = true;

                    // Leaves the loop after one spawn, so each tick adds at most one enemy across
                    // all groups.
                    break;
                }
            }
            //count enemyspawner 
            countFE++;
            //auto skip wave 
            if(!didSpawn)
            {
               // Reached on the first tick that finds every group at its num. It starts the wave
               // countdown and shows the radial image from the next frame on.
               canCD = true;
            }
        
        }
       

        //check apakah ini wave akhir
        if (canCD && transform.parent.FindChild("EnemySpawner (" + gameLogic.GetComponent<ScoreManager>().wave + ")") == null && GameObject.FindGameObjectWithTag("enemy") == null) {
          
            // Reached when this spawner has sent its whole wave (canCD), the parent has no spawner
            // named for the current wave number and no object tagged "enemy" exists, meaning the
            // last wave is cleared.
            GameObject winCanvas = gameLogic.transform.FindChild("Canvas Condition").gameObject;

            // The GameState component on the "Canvas Condition" child of GameLogic shows the win
            // state. Then isGameEnd stops Update, and the radial image and this spawner are
            // switched off.
            winCanvas.GetComponent<GameState>().showState(true);
            isGameEnd = true;
            radImg.SetActive(false);
            gameObject.SetActive(false);
        }

        //buat image radial menghitung mundur untuk vao wave berikutnya 
        if (transform.parent.FindChild("EnemySpawner (" + gameLogic.GetComponent<ScoreManager>().wave + ")") != null && waveCD > 0)
        {
            // The fill shrinks from 1 toward 0 as the countdown runs, and the label shows whole
            // seconds rounded down. For example, waveCD 5.7 out of 20 gives fill 0.285 and the
            // text "5". This only happens while a spawner for the next wave exists; otherwise the
            // image is hidden below.
            imgRad.fillAmount = waveCD / imgRadS;
            textS.text = ((int)waveCD).ToString();
        }else
        {
            if (radImg.activeSelf)
            {
                radImg.SetActive(false);
            }
        }

        //auto skip next wave ketika ditunggu sampai countdown habis
        if (!didSpawn && waveCD < 0)
        {
            //skip wave
            //jika child ada 
            Debug.Log("EnemySpawner (" + (gameLogic.GetComponent<ScoreManager>().wave+1) + ")");
            // The next spawner is looked up by the name "EnemySpawner (wave)" and activated by
            // sibling index wave. So the child with that name must sit at that index, and both
            // reads happen before addWave is called. An automatic skip pays no bonus.
            if (transform.parent.FindChild("EnemySpawner (" + gameLogic.GetComponent<ScoreManager>().wave + ")") != null)
            {
                //ini untuk aktifkan child berikutnya
                //skip next wave
                transform.parent.GetChild(gameLogic.GetComponent<ScoreManager>().wave).gameObject.SetActive(true);
                UiSoundManager.btnStart.Play();

                //ini untuk pindah wave di gameLogic 
                gameLogic.GetComponent<ScoreManager>().addWave();

                //ini untuk menonaktifkan parentnya
                gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Performs the same hand-off as the automatic skip but pays a cash reward first. It does
    /// nothing when no spawner is named for the current wave number, and it checks neither canCD
    /// nor waveCD itself.
    /// </summary>
    public void ToNextWave()
    {
        //ini untuk aktifkan child berikutnya
        //skip wave 
        //jika child ada 
        if (transform.parent.FindChild("EnemySpawner (" + gameLogic.GetComponent<ScoreManager>().wave + ")") != null)
        {
            //ini untuk aktifkan child berikutnya
            transform.parent.GetChild(gameLogic.GetComponent<ScoreManager>().wave).gameObject.SetActive(true);
            UiSoundManager.btnStart.Play();
            //add money
            int cashReward = (int)(waveCD * 1.5);
            gameLogic.GetComponent<ScoreManager>().addMoney(cashReward);

            //ini untuk pindah wave di gameLogic 
            gameLogic.GetComponent<ScoreManager>().addWave();

            //ini untuk menonaktifkan parentnya
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Serializable so the groups can be set in the inspector. spawned is NonSerialized, so Unity
    /// neither stores nor shows it, and it starts at zero.
    /// </summary>
    [System.Serializable]
    public class WaveComponent {
        public GameObject enemyPrefab;
        public int num;
        [System.NonSerialized]
        public int spawned;

    }
}
