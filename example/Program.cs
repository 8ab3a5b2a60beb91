/*
 * Drives a whole run without a player. It builds the game, loads "start", starts GameData's
 * scene-load coroutine for "level" or "endless", and waits until GameLogic exists. It then puts a
 * tower on the spot and plays one second at a time for at most 300 seconds. Each second it
 * upgrades the tower when the builder ship is idle and the shown cost is affordable, and prints
 * the wave, money, live enemies and killed enemies. The run ends on the win panel, or in endless
 * once wave 6 is reached.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the host's part: loads "start", goes to a level as its button does, buys a tower on the
/// spot, upgrades it when money allows and plays until the win (or, in endless, a few waves).
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // Only a first argument of exactly "endless" picks endless mode; anything else plays the
        // story level.
        bool endless = args.Length > 0 && args[0] == "endless";
        Build.Game();
        SceneManager.LoadSceneAsync("start");
        Host.Play(0.1f);
        GameData.gdata.StartCoroutine(GameData.gdata.LoadThisScene(endless ? "endless" : "level"));
        Host.PlayUntil(() => GameObject.Find("GameLogic") != null, 10);
        Host.Step();
        Console.WriteLine("Scene " + (endless ? "endless" : "level") + " is up at " + Time.time + " s");

        ScoreManager score = GameObject.Find("GameLogic").GetComponent<ScoreManager>();
        GameState state = GameObject.Find("Canvas Condition").GetComponent<GameState>();
        flying ship = GameObject.FindGameObjectWithTag("Builder").GetComponent<flying>();
        GameObject.FindGameObjectWithTag("TowerGround").GetComponent<TowerGround>().placeTower(1);
        HashSet<GameObject> enemies = new HashSet<GameObject>();
        int killed = 0;
        bool built = false;
        for (int second = 1; second <= 300; second++)
        {
            Host.Play(1);
            GameObject body = GameObject.FindGameObjectWithTag("Tower");
            Tower tower = body == null ? null : body.GetComponent<Tower>();
            if (tower != null && !built) Console.WriteLine("Tower built: " + body.transform.root.gameObject.name);
            built = tower != null;
            // An upgrade is tried only while flying is enabled, meaning the ship is not flying a
            // build, and when the parsed cost text is at most the money.
            if (tower != null && ship.enabled && int.Parse(tower.cosText.text) <= score.money)
            {
                Console.WriteLine("Upgrading the tower for " + tower.cosText.text);
                tower.upgradeTower(2);
            }
            // Destroyed enemies compare equal to null, so this counts those gone since the last
            // second. It runs before live enemies are added back.
            killed += enemies.RemoveWhere(e => e == null);
            enemies.UnionWith(GameObject.FindGameObjectsWithTag("enemy"));
            string tier = "";
            if (endless)
            {
                Transform waves = GameObject.Find("UnliEnemiesSpawner").transform;
                // Reads the strength tier from the newest wave, the last child of the endless
                // spawner.
                tier = ", strength tier " + waves.GetChild(waves.childCount - 1).GetComponent<EndlessSpawner>().enemyStat;
            }
            Console.WriteLine("t=" + second + "s wave " + score.wave + ", money " + score.money + ", enemies alive " + enemies.Count
                + ", killed " + killed + (tower == null ? ", no tower yet" : ", tower " + body.name + " damage " + tower.damage) + tier);
            if (state.winPanel.activeSelf || (endless && score.wave > 5)) break;
        }
        Console.WriteLine(state.winPanel.activeSelf ? "Outcome: the level is won" : "Outcome: " + (score.wave - 1) + " waves passed");
        Host.Quit();
    }
}
