/*
 * Builds every prefab and scene of the game in code for the Host engine. Game must run first: it
 * resets Host and makes the shared particle, bullet and range-cylinder prefabs, the twelve tower
 * prefabs, the enemy prefab and the two endless wave prefabs. It keeps them in the static fields
 * that StartScene, Spot, Spawner and EndlessWave read later. It then registers four scene builders
 * under the names Program loads; "level" and "endless" both start from Level and differ only in
 * their spawners. Each part is made through Child, which parents, places and sets activity before
 * any component goes on.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's prefabs and scenes in code, as Unity's scene files would hold them; art is
/// left blank. One helper per kind of object.
/// </summary>
public static class Build
{
    /// <summary>
    /// Index is (group - 1) * 3 + (level - 1), so towers[4] is group 2 level 2 and towers[9] is the
    /// first tower of group 4.
    /// </summary>
    public static GameObject[] towers;   // twr11, twr12, twr13, twr21 ... twr43
    public static GameObject enemy;
    public static GameObject[] endlessWaves;

    // A fresh engine with the prefabs made and the scenes "start", "loading", "level" and "endless" registered.
    public static void Game()
    {
        Host.Reset();
        GameObject particle = Host.Prefab("Particle");
        GameObject bullet = Host.Prefab("Bullet");
        bullet.AddComponent<Bullet>();
        GameObject cylinder = Host.Prefab("RangeCylinder");
        cylinder.SetActive(false);
        towers = new GameObject[12];
        // Built from the last index down so that towers[i + 1] already exists when a level 1 or 2
        // tower is given it as its upgrade. For example, i = 3 gives group 2, level 1 and next =
        // towers[4]. A level 3 tower (i % 3 == 2) gets null instead.
        for (int i = 11; i >= 0; i--)
            towers[i] = TowerPrefab(i / 3 + 1, i % 3 + 1, i % 3 == 2 ? null : towers[i + 1], bullet, cylinder, particle);
        // Health 100, money value 10, speed 4, shared by both story and endless waves.
        enemy = EnemyPrefab("rusa1_LOD1", 100, 10, 4, particle);
        // Must follow the enemy prefab, because EndlessWave puts the static enemy into each wave.
        // The two waves hold 3 and 2 enemies.
        endlessWaves = new[] { EndlessWave("EndlessWave 0", 3), EndlessWave("EndlessWave 1", 2) };

        Host.AddScene("start", StartScene);
        // This scene makes no objects; it only runs a coroutine on GameData.gdata, so a GameData
        // must exist by then, as StartScene makes one.
        Host.AddScene("loading", () => GameData.gdata.StartCoroutine(GameData.gdata.LoadNewScene()));
        Host.AddScene("level", () =>
        {
            Level();
            GameObject waves = new GameObject("Waves");
            // Names come out as "EnemySpawner", "EnemySpawner (1)" and "EnemySpawner (2)", with
            // enemyStat 0, 1 and 2 and 4 enemies each.
            for (int i = 0; i < 3; i++)
                Spawner(waves, i == 0 ? "EnemySpawner" : "EnemySpawner (" + i + ")", i, 4);
        });
        Host.AddScene("endless", () =>
        {
            Level();
            new GameObject("UnliEnemiesSpawner").AddComponent<UnliEnemiesSpawner>().enemySpawner = endlessWaves;
        });
    }

    // Made under parent before any component, so the parts of a prefab never wake.
    public static GameObject Child(GameObject parent, string name, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        GameObject child = new GameObject(name);
        // The parent setter keeps the world placement, and a fresh object sits at the origin, so
        // localPosition is set only after parenting. For example, under a root at (0, 8, 10) with
        // no rotation, Child(x: 0, y: 3, z: 1) ends at world (0, 11, 11).
        child.transform.parent = parent.transform;
        child.transform.localPosition = new Vector3(x, y, z);
        child.transform.localRotation = Quaternion.identity;
        // An inactive child, and everything under it, is skipped by GameObject.Find and the tag
        // searches until it is switched on.
        child.SetActive(active);
        return child;
    }

    public static Text Label(GameObject parent, string name)
    {
        return Child(parent, name).AddComponent<Text>();
    }

    // The objects that live through every scene: GameData, TowerUpgrade and UiSoundManager.
    public static void StartScene()
    {
        GameObject data = new GameObject("GameData");
        GameData gameData = data.AddComponent<GameData>();
        gameData.maxLevel = 5;
        gameData.done = new Sprite { name = "done" };
        gameData.notdone = new Sprite { name = "notdone" };
        gameData.pData = new PlayerData();
        // Six buttons, "Level 1" to "Level 6", hang under the GameData object, and only the first
        // starts unlocked.
        gameData.levelComp = Enumerable.Range(1, 6).Select(i => new GameData.levels { button = LevelButton(data, "Level " + i), isUnlock = i == 1 }).ToArray();
        gameData.unliLevelComp = new[] { new GameData.unliLevels { unliButton = LevelButton(data, "Endless") } };

        TowerUpgrade upgrade = new GameObject("TowerUpgrade").AddComponent<TowerUpgrade>();
        // Each twrGL field takes towers[(G - 1) * 3 + (L - 1)].
        upgrade.twr11 = towers[0]; upgrade.twr12 = towers[1]; upgrade.twr13 = towers[2];
        upgrade.twr21 = towers[3]; upgrade.twr22 = towers[4]; upgrade.twr23 = towers[5];
        upgrade.twr31 = towers[6]; upgrade.twr32 = towers[7]; upgrade.twr33 = towers[8];
        upgrade.twr41 = towers[9]; upgrade.twr42 = towers[10]; upgrade.twr43 = towers[11];

        GameObject sounds = new GameObject("UiSoundManager");
        sounds.AddComponent<UiSoundManager>();
        for (int i = 0; i < 11; i++) sounds.AddComponent<AudioSource>();
    }

    public static GameObject LevelButton(GameObject parent, string name)
    {
        GameObject button = Child(parent, name);
        button.AddComponent<Image>();
        button.AddComponent<Button>();
        return button;
    }

    // GameLogic, the Player, the builder ship and a tower spot.
    public static void Level()
    {
        // Starts with 150 money; a group 1 level 1 tower costs 50 by the TowerPrefab formula.
        GameLogic(150);
        // The tag is what AStarAi looks up in Start as the target every enemy walks to.
        new GameObject("Player") { tag = "Player" };
        Ship();
        // The single tower spot lies at world (0, 0, -12).
        Spot(0, -12);
    }

    public static ScoreManager GameLogic(int money)
    {
        GameObject logic = new GameObject("GameLogic");
        ScoreManager score = logic.AddComponent<ScoreManager>();
        score.money = money;
        GameObject condition = Child(logic, "Canvas Condition");
        GameState state = condition.AddComponent<GameState>();
        // Both panels start hidden, so only GameState.showState makes one visible.
        state.winPanel = Child(condition, "Win", active: false);
        state.losePanel = Child(condition, "Lose", active: false);
        return score;
    }

    public static flying Ship()
    {
        // The ship is found by its "Builder" tag. flying takes this position and rotation as its
        // hover centre when it starts.
        GameObject ship = new GameObject("Builder ship") { tag = "Builder" };
        ship.transform.position = new Vector3(0, 8, 10);
        ship.transform.rotation = Quaternion.Euler(0, 180, 0);
        return ship.AddComponent<flying>();
    }

    public static TowerGround Spot(float x, float z)
    {
        GameObject spot = new GameObject("TowerGround") { tag = "TowerGround" };
        spot.transform.position = new Vector3(x, 0, z);
        TowerGround ground = spot.AddComponent<TowerGround>();
        // The build canvas starts hidden.
        ground.canvas = Child(spot, "CanvasTower", active: false);
        ground.canvas.tag = "canvasTmptTower";
        ground.attText = Label(ground.canvas, "Att");
        ground.ranText = Label(ground.canvas, "Ran");
        ground.spdText = Label(ground.canvas, "Spd");
        ground.cosText = Label(ground.canvas, "Cos");
        ground.cylin = Child(spot, "Range", active: false);
        ground.tempatTower = spot;
        // A bare spot offers only the level 1 tower of each group: indexes 0, 3, 6 and 9.
        ground.tower1 = towers[0];
        ground.tower2 = towers[3];
        ground.tower3 = towers[6];
        ground.tower4 = towers[9];
        return ground;
    }

    // A tower prefab: group 1 fires two bullets, group 3 hits an area and slows.
    public static GameObject TowerPrefab(int group, int level, GameObject next, GameObject bullet, GameObject cylinder, GameObject particle)
    {
        // For group 2 level 3, this gives "Tower 2-3 a_LOD1" with the body "tower 2-3".
        GameObject root = Host.Prefab("Tower " + group + "-" + level + " a_LOD1");
        GameObject body = Child(root, "tower " + group + "-" + level);
        body.tag = "Tower";
        Child(body, "Base");
        // Group 1 gets two tips, 0.5 to each side; every other group gets one centred tip. All
        // tips sit 3 up and 1 forward.
        if (group == 1)
        {
            Child(body, "RightTip", 0.5f, 3, 1);
            Child(body, "LeftTip", -0.5f, 3, 1);
        }
        else Child(body, "Tip", 0, 3, 1);
        GameObject canvasUp = Child(root, "CanvasUp", 0, 5, 0, false);
        canvasUp.tag = "canvasTmptTowerUp";
        GameObject panel = Child(canvasUp, "Panel");
        Child(panel, "SellInfo", active: false).AddComponent<Text>();

        body.AddComponent<AudioSource>();
        Tower tower = body.AddComponent<Tower>();
        // A per-group base plus 40 for each level above the first. For example, group 2 level 3
        // costs 60 + 80 = 140.
        tower.cost = new[] { 50, 60, 70, 90 }[group - 1] + 40 * (level - 1);
        // The division is integer division, so halves are dropped. Group 1 gives 10, 15 and 20 by
        // level, and group 2 level 2 gives 25 * 3 / 2 = 37.
        tower.damage = new[] { 10, 25, 15, 12 }[group - 1] * (level + 1) / 2;
        // A per-group base plus 2 per level. For example, group 4 level 3 gets 20 + 4 = 24.
        tower.range = new[] { 25, 25, 22, 20 }[group - 1] + 2 * (level - 1);
        // Only the group decides the attack speed; it does not change with level.
        tower.attackSpeed = new[] { 0.5f, 2f, 2.5f, 0.6f }[group - 1];
        // Only group 3 gets the area radius of 6 and the 1 second slow; the others get 0 for both.
        tower.areaAttack = group == 3 ? 6 : 0;
        tower.slowTime = group == 3 ? 1 : 0;
        tower.bulletPrefab = bullet;
        tower.canvasUp = canvasUp;
        // A level 3 tower gets null as next, so it names its own root as its upgrade.
        tower.towerUp = next ?? root;
        tower.cyl = cylinder;
        tower.sellPar = particle;
        tower.attText = Label(panel, "Att");
        tower.ranText = Label(panel, "Ran");
        tower.spdText = Label(panel, "Spd");
        tower.cosText = Label(panel, "Cos");
        return root;
    }

    public static GameObject EnemyPrefab(string name, float health, int money, float speed, GameObject particle)
    {
        GameObject prefab = Host.Prefab(name);
        prefab.tag = "enemy";
        Child(prefab, "Hit", 0, 1, 0);
        Child(prefab, "HitArea");
        GameObject bar = Child(prefab, "HealthBar", 0, 2, 0);
        Enemy enemy = prefab.AddComponent<Enemy>();
        // Health is set before the HealthBar exists, so when HealthBar.Awake reads the root Enemy
        // it takes 100 as full health.
        enemy.health = health;
        enemy.moneyValue = money;
        enemy.par = particle;
        prefab.AddComponent<AStarAi>().speed = speed;
        bar.AddComponent<HealthBar>().bar = bar.AddComponent<Image>();
        return prefab;
    }

    // The countdown to the next wave: CanvasRad/ImageNextWave with its Text.
    static void Countdown(GameObject spawner)
    {
        GameObject image = Child(Child(spawner, "CanvasRad"), "ImageNextWave", active: false);
        image.AddComponent<Image>();
        Label(image, "Text");
    }

    // A story wave; only the first of a level is active.
    public static EnemiesSpawner Spawner(GameObject parent, string name, int enemyStat, int num)
    {
        // Only the first spawner made under a parent is active. Under an empty "Waves",
        // "EnemySpawner" starts active, while "(1)" and "(2)" start inactive.
        GameObject spawner = Child(parent, name, active: parent.transform.childCount == 0);
        Countdown(spawner);
        EnemiesSpawner waves = spawner.AddComponent<EnemiesSpawner>();
        // One second between enemies and 8 seconds between waves, with one wave component of num
        // copies of the shared enemy.
        waves.spawnCD = 1;
        waves.waveCD = 8;
        waves.enemyStat = enemyStat;
        waves.waveComps = new[] { new EnemiesSpawner.WaveComponent { enemyPrefab = enemy, num = num } };
        return waves;
    }

    // An endless wave prefab, for UnliEnemiesSpawner to copy.
    public static GameObject EndlessWave(string name, int num)
    {
        GameObject prefab = Host.Prefab(name);
        Countdown(prefab);
        EndlessSpawner waves = prefab.AddComponent<EndlessSpawner>();
        // Endless waves use shorter gaps than story waves: 0.5 seconds between enemies and 3
        // seconds between waves.
        waves.spawnCD = 0.5f;
        waves.waveCD = 3;
        waves.waveComps = new[] { new EndlessSpawner.WaveComponent { enemyPrefab = enemy, num = num } };
        return prefab;
    }
}
