/*
 * Drives the story waves of the level scene and the endless waves of the endless scene by stepping
 * time. In the story level, the EnemiesSpawner children of Waves take turns being active as their
 * countdowns end or ToNextWave is called, and ScoreManager's wave and money follow each change. In
 * endless mode, UnliEnemiesSpawner instead instantiates EndlessWave prefabs as its children and
 * sets their enemyStat and counts from the number passed to nextWave.
 */
using UnityEngine;
using Xunit;

public class StoryWaveTests : GameTest
{
    [Fact]
    public void SpawnsOneEnemyATickWithRaisedHealthWhileThePrefabKeepsItsOwn()
    {
        Load("level");
        // With enemyStat 3, a spawned enemy has 130 health while the prefab keeps its 100, so the
        // raise applies to each copy only.
        Find<EnemiesSpawner>("EnemySpawner").enemyStat = 3;
        Host.Step();
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy");
        Assert.Single(enemies);
        Assert.Equal(130f, enemies[0].GetComponent<Enemy>().health);
        Assert.Equal(100f, Build.enemy.GetComponent<Enemy>().health);
        // The next enemy comes about one second later: there is still one at 0.9 s and there are
        // two at 1.1 s.
        Host.Play(0.9f);
        Assert.Single(GameObject.FindGameObjectsWithTag("enemy"));
        Host.Play(0.2f);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("enemy").Length);
    }

    [Fact]
    public void WhenTheCountdownRunsOutTheNextSpawnerIsActiveAndTheWaveIsTwo()
    {
        Load("level");
        Transform waves = GameObject.Find("Waves").transform;
        ScoreManager score = Find<ScoreManager>("GameLogic");
        // Waiting for wave 2 lets the first spawner finish, and four enemies are expected by then.
        Assert.True(Host.PlayUntil(() => score.wave == 2, 20));
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("enemy").Length);
        Assert.False(waves.GetChild(0).gameObject.activeSelf);
        Assert.True(waves.GetChild(1).gameObject.activeSelf);
        Assert.True(UiSoundManager.btnStart.isPlaying);
    }

    [Fact]
    public void ToNextWavePaysForTheTimeLeftAndAdvancesButNotOnTheLastWave()
    {
        Load("level");
        Host.Step();
        Transform waves = GameObject.Find("Waves").transform;
        ScoreManager score = Find<ScoreManager>("GameLogic");
        // Skipping early pays 12 for the time left on top of 150, and spawner 1 takes over.
        waves.GetChild(0).GetComponent<EnemiesSpawner>().ToNextWave();
        Assert.Equal(150 + 12, score.money);
        Assert.Equal(2, score.wave);
        Assert.True(waves.GetChild(1).gameObject.activeSelf);
        Assert.False(waves.GetChild(0).gameObject.activeSelf);

        Host.Step();
        // With wave set to 3, ToNextWave neither pays nor advances: money stays at 162 and spawner
        // 1 stays active.
        score.wave = 3;
        waves.GetChild(1).GetComponent<EnemiesSpawner>().ToNextWave();
        Assert.Equal(162, score.money);
        Assert.True(waves.GetChild(1).gameObject.activeSelf);
    }

    [Fact]
    public void TheLastWaveClearedShowsTheWin()
    {
        Load("level");
        Transform waves = GameObject.Find("Waves").transform;
        waves.GetChild(0).gameObject.SetActive(false);
        EnemiesSpawner last = waves.GetChild(2).GetComponent<EnemiesSpawner>();
        // The last spawner is cut to two enemies. Killing the first must not show the win panel;
        // only killing the second does.
        last.waveComps[0].num = 2;
        last.gameObject.SetActive(true);
        Find<ScoreManager>("GameLogic").wave = 3;
        GameState state = Find<GameState>("Canvas Condition");
        Host.Play(0.1f);
        GameObject.FindGameObjectWithTag("enemy").GetComponent<Enemy>().TakeDamage(1000);
        Host.Play(0.5f);
        Assert.False(state.winPanel.activeSelf);
        Assert.True(Host.PlayUntil(() => GameObject.FindGameObjectWithTag("enemy") != null, 1));
        Host.Step();
        GameObject.FindGameObjectWithTag("enemy").GetComponent<Enemy>().TakeDamage(1000);
        Assert.True(Host.PlayUntil(() => state.winPanel.activeSelf, 1));
        Assert.True(UiSoundManager.btnWin.isPlaying);
        Assert.False(last.gameObject.activeSelf);
    }
}

public class EndlessWaveTests : GameTest
{
    [Fact]
    public void WavesComeFromPrefabZeroThenTheNextOnceTheCountdownRunsOut()
    {
        Load("endless");
        Host.Step();
        Transform unli = GameObject.Find("UnliEnemiesSpawner").transform;
        // The first endless wave comes from prefab 0 with enemyStat 0.
        Assert.Equal("EndlessWave 0(Clone)", unli.GetChild(0).gameObject.name);
        Assert.Equal(0, unli.GetChild(0).GetComponent<EndlessSpawner>().enemyStat);
        Assert.True(Host.PlayUntil(() => Find<ScoreManager>("GameLogic").wave == 2, 10));
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("enemy").Length);
        Assert.False(unli.GetChild(0).gameObject.activeSelf);
        Assert.Equal("EndlessWave 1(Clone)", unli.GetChild(1).gameObject.name);
    }

    [Fact]
    public void NextWavePicksTheTierAndLoopsToPrefabZeroWithDoubledCounts()
    {
        Load("endless");
        Host.Step();
        UnliEnemiesSpawner unli = Find<UnliEnemiesSpawner>("UnliEnemiesSpawner");
        // nextWave(25) gives the second wave enemyStat 13 and a count of 2. nextWave(250) loops
        // back to prefab 0 with enemyStat 52 and a count of 6, twice the prefab's 3, while the
        // prefab itself keeps 3.
        unli.nextWave(25);
        EndlessSpawner second = unli.transform.GetChild(1).GetComponent<EndlessSpawner>();
        Assert.Equal(13, second.enemyStat);
        Assert.Equal(2, second.waveComps[0].num);
        unli.nextWave(250);
        EndlessSpawner looped = unli.transform.GetChild(2).GetComponent<EndlessSpawner>();
        Assert.Equal("EndlessWave 0(Clone)", looped.gameObject.name);
        Assert.Equal(52, looped.enemyStat);
        Assert.Equal(6, looped.waveComps[0].num);
        Assert.Equal(3, Build.endlessWaves[0].GetComponent<EndlessSpawner>().waveComps[0].num);
    }

    [Fact]
    public void ToNextWavePaysForTheTimeLeftAndAdvances()
    {
        Load("endless");
        // After 0.04 s of play, skipping the wave pays 4 for the time left.
        Host.Play(0.04f);
        Transform unli = GameObject.Find("UnliEnemiesSpawner").transform;
        ScoreManager score = Find<ScoreManager>("GameLogic");
        unli.GetChild(0).GetComponent<EndlessSpawner>().ToNextWave();
        Assert.Equal(150 + 4, score.money);
        Assert.Equal(2, score.wave);
        Assert.False(unli.GetChild(0).gameObject.activeSelf);
        Assert.True(unli.GetChild(1).gameObject.activeSelf);
    }
}
