/*
 * Keeps the player's progress alive across scene loads and writes it to, or reads it from, a
 * binary save file. A single instance survives scene changes through DontDestroyOnLoad, and later
 * copies destroy themselves. Progress lives in the levelComp and unliLevelComp entries plus the
 * counters. setData copies it into a PlayerData object for Save. Load deserializes a PlayerData,
 * normalizes it into pData with setPlayerData, then getData copies it back into the fields.
 * loadLevel pushes the current state onto the level buttons after each change, and the coroutines
 * switch scenes through a "loading" scene.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameData : MonoBehaviour
{
    /// <summary>
    /// Target scene stored by LoadThisScene and read later by LoadNewScene.
    /// </summary>
    private string sceneName;

    /// <summary>
    /// Highest level index that can still unlock a following level; it must be below
    /// levelComp.Length so that levelComp[level + 1] exists.
    /// </summary>
    public int maxLevel;

    /// <summary>
    /// Static handle to the surviving instance, set in Awake.
    /// </summary>
    public static GameData gdata;

    /// <summary>
    /// Button sprite for a finished level; notdone is used for all others.
    /// </summary>
    public Sprite notdone;
    public Sprite done;

    /// <summary>
    /// Saved flag, but Load sets it to true after copying, so after any Load it reads true whatever
    /// the file held.
    /// </summary>
    public bool isIntroDes;

    /// <summary>
    /// One entry per level; star, isDone and isUnlock are the values that get saved.
    /// </summary>
    [System.Serializable]
    public class levels
    {
        public GameObject button;
        public int star;
        public bool isUnlock;
        public bool isDone;
    }

    [System.Serializable]
    public class unliLevels
    {
        public GameObject unliButton;
        public int unliMaxWave;
        public bool isUnliUnlock;
    }


    /// <summary>
    /// Array position is the level number used by saveLevelProg and by the PlayerData arrays.
    /// initPlayerData sizes those arrays for six entries, so more than six entries here would make
    /// setData index past their end.
    /// </summary>
    public levels[] levelComp;
    public unliLevels[] unliLevelComp; 


    /// <summary>
    /// Snapshot that is written to or read from the file; Save replaces it with a fresh object each
    /// time.
    /// </summary>
    public PlayerData pData;

    /// <summary>
    /// Set to true after each Save and each successful Load.
    /// </summary>
    public bool isGameLoaded;



    //skill enemySpawner
    public int a1;
    /// <summary>
    /// Each counter in this block is mirrored field by field in setData, getData, setPlayerData and
    /// reset, so a new one has to be added in all four places to be saved and restored.
    /// </summary>
    public int a2;
    public int a3;
    public int b1;
    public int b2;
    public int b3;
    public int c1;
    public int c2;
    public int c3;
    public int d1;
    public int d2;
    public int d3;
    public int e1;
    public int e2;
    public int e3;
    public int diamond;
    public int itemDmgAll;
    public int itemDmgSome;
    public int itemFreezeAll;
    public int itemFreezeSome;
    public int itemSlowAll;
    public int itemSlowSome;

    void Awake()
    {
        // The first instance to wake becomes gdata and survives scene loads. A copy in a later
        // scene finds gdata pointing at another object and destroys itself.
        if (gdata == null)
        {
            //biar ga di destroy ketika pindah kategori
            DontDestroyOnLoad(gameObject);
            gdata = this;
        }
        else if (gdata != this)
        {
            Destroy(gameObject);
        }
    }  

    // Use this for initialization
    void Start()
    {

        // Allocates the PlayerData arrays before anything writes into them; setData and
        // setPlayerData both index into them.
        initPlayerData(pData);

        //untuk bikin shortcut ketika loath ! di nonatif kan 
        loadLevel();
    }


    #region Function

    /// <summary>
    /// Buttons of unlocked levels become clickable and finished levels get the done sprite;
    /// unlimited-mode buttons only follow their unlock flag.
    /// </summary>
    public void loadLevel()
    {
        foreach (levels a in levelComp)
        {
            a.button.GetComponent<Image>().sprite = a.isDone ? done : notdone;
            a.button.GetComponent<Button>().interactable = a.isUnlock;
        }

        foreach (unliLevels a in unliLevelComp)
        {
            a.unliButton.GetComponent<Button>().interactable = a.isUnliUnlock;
        }
    }

    /// <summary>
    /// Copies the in-memory state into pData. It needs the arrays from initPlayerData, which is why
    /// Save calls it right after them.
    /// </summary>
    public void setData()
    {

        int xa = 0;
        foreach (levels a in levelComp)
        {
            pData.star[xa] = a.star;
            pData.done[xa] = a.isDone;
            pData.unlock[xa] = a.isUnlock;
            xa++;
        }

        int xb = 0;
        foreach (unliLevels a in unliLevelComp)
        {
            pData.unliMaxWave[xb] = a.unliMaxWave;
            pData.unliUnlock[xb] = a.isUnliUnlock;
        }
        //other
        pData.isIntroDes = isIntroDes;

        pData.a1 = a1;
        pData.a2 = a2;
        pData.a3 = a3;
        pData.b1 = b1;
        pData.b2 = b2;
        pData.b3 = b3;
        pData.c1 = c1;
        pData.c2 = c2;
        pData.c3 = c3;
        pData.d1 = d1;
        pData.d2 = d2;
        pData.d3 = d3;
        pData.e1 = e1;
        pData.e2 = e2;
        pData.e3 = e3;
        pData.diamond = diamond;
        pData.itemDmgAll = itemDmgAll;
        pData.itemDmgSome = itemDmgSome;
        pData.itemFreezeAll = itemFreezeAll;
        pData.itemFreezeSome = itemFreezeSome;
        pData.itemSlowAll = itemSlowAll;
        pData.itemSlowSome = itemSlowSome;
    }

    /// <summary>
    /// Reverse of setData. pData must already hold normalized values, which Load ensures by calling
    /// setPlayerData first.
    /// </summary>
    public void getData()
    {
        int xa = 0;
        foreach (levels a in levelComp)
        {
            a.star = pData.star[xa];
            a.isDone = pData.done[xa];
            a.isUnlock = pData.unlock[xa];
            xa++;
        }

        int xb = 0;
        foreach (unliLevels a in unliLevelComp)
        {
            a.unliMaxWave = pData.unliMaxWave[xb];
            a.isUnliUnlock = pData.unliUnlock[xb];
        }

        isIntroDes = pData.isIntroDes;

        a1 = pData.a1;
        a2 = pData.a2;
        a3 = pData.a3;
        b1 = pData.b1;
        b2 = pData.b2;
        b3 = pData.b3;
        c1 = pData.c1;
        c2 = pData.c2;
        c3 = pData.c3;
        d1 = pData.d1;
        d2 = pData.d2;
        d3 = pData.d3;
        e1 = pData.e1;
        e2 = pData.e2;
        e3 = pData.e3;
        diamond = pData.diamond;
        itemDmgAll = pData.itemDmgAll;
        itemDmgSome = pData.itemDmgSome;
        itemFreezeAll = pData.itemFreezeAll;
        itemFreezeSome = pData.itemFreezeSome;
        itemSlowAll = pData.itemSlowAll;
        itemSlowSome = pData.itemSlowSome;
    }

    //bikin array playerdata dengan panjang array sesuai level yg dimiliki 
    public void initPlayerData(PlayerData pData)
    {
        // Six levels and one unlimited level are fixed here, independent of the lengths of the
        // inspector arrays.
        pData.star = new int[6];
        pData.done = new bool[6];
        pData.unlock = new bool[6];

        pData.unliMaxWave = new int[1];
        pData.unliUnlock = new bool[1];
    }

    //Assign playerdata ke variable yg ad di script ini 
    public void setPlayerData(PlayerData a)
    {
        // Copies a loaded PlayerData into pData while tolerating files with fewer levels: an index
        // past the file's star array gets zero stars and is locked and unfinished. With a 4-level
        // save and 6 levelComp entries, levels 4 and 5 come out locked. The file's unlock and done
        // arrays are read at the same index as star.
        int xa = 0;
        foreach (levels b in levelComp)
        {
            if(xa < a.star.Length)
            {
                //value di level
                pData.star[xa] = a.star[xa];
                pData.unlock[xa] = a.unlock[xa];
                pData.done[xa] = a.done[xa];

            }else
            {
                //bikin baru 

                //value di level
                pData.star[xa] = 0;
                pData.unlock[xa] = false;
                pData.done[xa] = false;

            }

            //enable unliLevel 

            if (a.unliMaxWave != null)
            {
                if (xa < a.unliMaxWave.Length)
                {
                    pData.unliUnlock[xa] = a.unliUnlock[xa];
                    pData.unliMaxWave[xa] = a.unliMaxWave[xa];

                }
                else
                {
                    if(xa < pData.unliMaxWave.Length)
                    {
                        //value unlimi level 
                        pData.unliUnlock[xa] = false;
                        pData.unliMaxWave[xa] = 0;
                    }


                }
            }
            else
            {
                //inisialisasi 
                if (xa < pData.unliMaxWave.Length)
                {
                    // A file without unlimited-level arrays yields a locked unlimited level with
                    // max wave zero, as far as pData's one-entry arrays reach.
                    pData.unliUnlock[xa] = false;
                    pData.unliMaxWave[xa] = 0;
                }
            }

            xa++;
        }
      

        //value lainnya
        pData.isIntroDes = a.isIntroDes;

        pData.a1 = a.a1;
        pData.a2 = a.a2;
        pData.a3 = a.a3;
        pData.b1 = a.b1;
        pData.b2 = a.b2;
        pData.b3 = a.b3;
        pData.c1 = a.c1;
        pData.c2 = a.c2;
        pData.c3 = a.c3;
        pData.d1 = a.d1;
        pData.d2 = a.d2;
        pData.d3 = a.d3;
        pData.e1 = a.e1;
        pData.e2 = a.e2;
        pData.e3 = a.e3;
        pData.diamond = a.diamond;
        pData.itemDmgAll = a.itemDmgAll;
        pData.itemDmgSome = a.itemDmgSome;
        pData.itemFreezeAll = a.itemFreezeAll;
        pData.itemFreezeSome = a.itemFreezeSome;
        pData.itemSlowAll = a.itemSlowAll;
        pData.itemSlowSome = a.itemSlowSome;
    }

    //save full
    public void saveUnliLevelProg(int maxWave, int unliLevel)
    {
        // Writes the whole state to the file, not only this entry.
        unliLevelComp[unliLevel].unliMaxWave = maxWave;

        Save();
    }

    public void checkUnliUnlock(int level, bool isDone)
    {
        // Finishing level index 5 unlocks the first unlimited level; any other level leaves the
        // flag as it is.
        if(level == 5 && isDone)
        {
            unliLevelComp[0].isUnliUnlock = true;
        }
    }

    //save full
    public void saveLevelProg(int level, int star, bool isDone, bool isUnlock)
    {
        // Records the result and, when the level is finished, unlocks the next one, then writes
        // the file. With maxLevel 5, finishing level 4 unlocks level 5, while finishing level 5
        // unlocks nothing further.
        levelComp[level].star = star;
        levelComp[level].isDone = isDone;

        if(isDone && level < maxLevel)
        {
            levelComp[level + 1].isUnlock = true;
        }

        checkUnliUnlock(level, isDone);

        Save();        
    }

    //save level progress tanpa merubah main value nya, hanya di assign saja 
    public void setLevelProg(int level, int star, bool isDone, bool isUnlock)
    {
        // Same update as saveLevelProg, but without the unlimited-mode check and without writing
        // the file.
        levelComp[level].star = star;
        levelComp[level].isDone = isDone;

        if (isDone && level < maxLevel)
        {
            levelComp[level + 1].isUnlock = true;
        }      
    }

    //balikin semua value ke 0 / awal ketika new game century
    public void reset()
    {
        // Only the first level starts out unlocked.
        int xa = 0;
        foreach (levels a in levelComp)
        {
            a.star = 0;
            a.isDone = false;
            if(xa==0)
            {
                a.isUnlock = true;
            }else
            {
                a.isUnlock = false;
            }
            xa++;
        }

        foreach (unliLevels a in unliLevelComp)
        {
            a.unliMaxWave = 0;
            a.isUnliUnlock = false;
        }

        //intro des 
        isIntroDes = false;

        a1 = 0;
        a2 = 0;
        a3 = 0;
        b1 = 0;
        b2 = 0;
        b3 = 0;
        c1 = 0;
        c2 = 0;
        c3 = 0;
        d1 = 0;
        d2 = 0;
        d3 = 0;
        e1 = 0;
        e2 = 0;
        e3 = 0;
        diamond = 0;
        itemDmgAll = 0;
        itemDmgSome = 0;
        itemFreezeAll = 0;
        itemFreezeSome = 0;
        itemSlowAll = 0;
        itemSlowSome = 0;
    }

    ///////////////////////////////////////////// >>> Save Load 

    public void Save()
    {
        // File.Create replaces any earlier save. pData is rebuilt in this order because setData
        // writes into the arrays that initPlayerData allocates.
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/playerinfo.dat");

        //karena kita create file baru akan ada rev, jadi butuh inisialisasi PlayerData baru
        pData = new PlayerData();
        initPlayerData(pData);

        //assigna value di PlayerData pData dari main Data yg kita inisialisasi di sini 
        setData();

        //save di file
        bf.Serialize(file, pData);
        file.Close();

        //refresh value
        loadLevel();

        //biar ketika load ke option tdk kelooping
        isGameLoaded = true;
    }

    /// <summary>
    /// Without a save file nothing changes, and isGameLoaded stays as it was.
    /// </summary>
    public void Load()
    {
        //check apakah ada file yg direferensi 
        if (File.Exists(Application.persistentDataPath + "/playerinfo.dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            //hanya tipe PlayerData dan tipe dasar yang boleh dibaca
            bf.Binder = new PlayerDataBinder();
            FileStream file = File.Open(Application.persistentDataPath + "/playerinfo.dat", FileMode.Open);
            //load ke PlayerData
            PlayerData data = (PlayerData)bf.Deserialize(file);

            // setPlayerData fills pData from the file, adjusting for shorter arrays, and only then
            // can getData copy pData into the fields. It writes into the arrays allocated by
            // initPlayerData.
            setPlayerData(data);

            //Load ke data class GameData yg diselalu ada di scene 

            file.Close();

            getData();

            //ini untuk mengubah 2d list di LevelLogic 
            loadLevel();

            isGameLoaded = true;

            //ini untuk pertama kali GameData di buka
            //ini ad di script OptionLogic, di check ketika button option di klik 
            isIntroDes = true;

            // Runs last, once the fields already hold the loaded values.
            TowerUpgrade.twUp.changeStat();
        }

    }

    //batasi tipe yang boleh di deserialize dari file save
    private sealed class PlayerDataBinder : SerializationBinder
    {
        /// <summary>
        /// Allows PlayerData, primitive types, string and arrays whose element type is primitive.
        /// Any other type, or one that cannot be resolved, throws and stops Deserialize. For
        /// example, an int[] passes, while a string[] is refused because string is not a primitive
        /// type.
        /// </summary>
        public override System.Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(PlayerData).FullName)
            {
                return typeof(PlayerData);
            }

            System.Type t = System.Type.GetType(typeName + ", " + assemblyName, false);
            if (t != null && (t.IsPrimitive || t == typeof(string) || (t.IsArray && t.GetElementType().IsPrimitive)))
            {
                return t;
            }

            throw new SerializationException("Tipe tidak diizinkan: " + typeName);
        }
    }

    ///////////////////////////////////////////// >>> End of Save Load 

    public IEnumerator LoadNewScene()
    {
        // Waits two seconds, then loads the scene named by sceneName and yields each frame until
        // loading has finished.
        yield return new WaitForSeconds(2);//ini untuk cek apakah semua scene berhasil dimuat, untuk webgl
        AsyncOperation async = SceneManager.LoadSceneAsync(sceneName);
        while (!async.isDone)
        {
            yield return null;
        }
    }

    //ini dari start ke loading dl, baru kemudian di onload ke sceneName 
    public IEnumerator LoadThisScene(string sceneName)
    {
        // Stores the name before switching to "loading", so LoadNewScene can read it later from
        // the surviving instance.
        this.sceneName= sceneName;
        yield return SceneManager.LoadSceneAsync("loading");
    }

    public IEnumerator LoadStartScene()
    {
        // Starts loading "start" after two seconds and does not wait for it to finish.
        yield return new WaitForSeconds(2);//ini untuk cek apakah semua scene berhasil dimuat, untuk webgl
        SceneManager.LoadSceneAsync("start");
    }
    #endregion
}
