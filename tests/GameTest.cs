using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game from a fresh engine with the "start" scene built, as the example does.
public abstract class GameTest : IDisposable
{
    readonly string folder = Directory.CreateTempSubdirectory().FullName;

    protected GameTest()
    {
        Application.persistentDataPath = folder;
        Build.Game();
        Load("start");
    }

    public void Dispose() { Directory.Delete(folder, true); }

    // The scene is built at the end of one step; nothing in it has started yet.
    protected static void Load(string scene)
    {
        SceneManager.LoadSceneAsync(scene);
        Host.Step();
    }

    protected static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    // A level with its waves held back, so that only the enemies a test makes come.
    protected static ScoreManager QuietLevel()
    {
        Load("level");
        GameObject.Find("Waves").SetActive(false);
        Host.Step();
        return Find<ScoreManager>("GameLogic");
    }

    protected static Enemy Spawn(float x, float z)
    {
        Enemy enemy = UnityEngine.Object.Instantiate(Build.enemy, new Vector3(x, 0, z), Quaternion.identity).GetComponent<Enemy>();
        Host.Step();
        return enemy;
    }

    // Buys a tower on the level's spot and waits for the ship to come home.
    protected static Tower PlaceTower(int kind)
    {
        Find<TowerGround>("TowerGround").placeTower(kind);
        Assert.True(Host.PlayUntil(() => GameObject.FindGameObjectWithTag("Tower") != null, 3));
        Assert.True(Host.PlayUntil(() => GameObject.FindGameObjectWithTag("Builder").GetComponent<flying>().enabled, 10));
        return GameObject.FindGameObjectWithTag("Tower").GetComponent<Tower>();
    }
}
