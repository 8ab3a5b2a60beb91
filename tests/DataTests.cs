/*
 * Checks the game's persistent data: tower stat upgrades driven by GameData levels, binary save
 * and load to playerinfo.dat, level progress and unlocking, reset, and the scene-loading
 * coroutines that keep one GameData across scenes. GameData.gdata is the shared instance each test
 * reads. GameTest points Application.persistentDataPath at a new temporary folder, so every test
 * starts without a save file.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TowerUpgradeTests : GameTest
{
    /// <summary>
    /// Reads the stats from tower prefab i itself, not from a placed copy.
    /// </summary>
    static Tower Stats(int i) { return Build.towers[i].GetComponentInChildren<Tower>(); }

    [Fact]
    public void ChangeStatAppliesTheLevelsOnceAndQuittingPutsTheBaseBack()
    {
        Host.Step();
        GameData data = GameData.gdata;
        // The upgrade levels are set before changeStat runs twice. Both passes must give the same
        // numbers, for example cost 50 to 45 and damage 10 to 13, so the levels are applied to
        // base values rather than stacked.
        data.a1 = 2; data.a3 = 3; data.b3 = 1; data.c3 = 3; data.d2 = 3;
        for (int pass = 0; pass < 2; pass++)
        {
            TowerUpgrade.twUp.changeStat();
            Assert.Equal(new[] { 45, 13 }, new[] { Stats(0).cost, Stats(0).damage });
            Assert.Equal(new[] { 1.9f, 4f, 23f }, new[] { Stats(3).attackSpeed, Stats(6).slowTime, Stats(9).range });
        }
        // After quitting, the prefabs must be back at their base values.
        Host.Quit();
        Assert.Equal(new[] { 50, 10 }, new[] { Stats(0).cost, Stats(0).damage });
        Assert.Equal(new[] { 2f, 1f, 20f }, new[] { Stats(3).attackSpeed, Stats(6).slowTime, Stats(9).range });
    }
}

[System.Serializable]
public class NotPlayerData { public int diamond = 99; }

public class SaveLoadTests : GameTest
{
    /// <summary>
    /// Every public int field of GameData except maxLevel. The save test writes a distinct value
    /// into each, and the reset test expects each to be zero.
    /// </summary>
    static readonly FieldInfo[] counts = typeof(GameData).GetFields().Where(f => f.FieldType == typeof(int) && f.Name != "maxLevel").ToArray();

    public SaveLoadTests() { Host.Step(); }

    [Fact]
    public void SaveThenLoadOnAFreshGameDataBringsBackEveryValue()
    {
        GameData data = GameData.gdata;
        // Values 10, 11, 12 and so on make any swapped or dropped field show up as a mismatch.
        for (int i = 0; i < counts.Length; i++) counts[i].SetValue(data, 10 + i);
        data.levelComp[2] = new GameData.levels { button = data.levelComp[2].button, star = 3, isDone = true, isUnlock = true };
        data.unliLevelComp[0].unliMaxWave = 12;
        data.unliLevelComp[0].isUnliUnlock = true;
        data.Save();

        // Rebuilding the game and loading start gives a new GameData, so the later Load must read
        // from the file and not from memory.
        Build.Game();
        Load("start");
        Host.Step();
        GameData fresh = GameData.gdata;
        Assert.NotSame(data, fresh);
        fresh.Load();
        Assert.True(fresh.isGameLoaded);
        Assert.Equal(Enumerable.Range(10, counts.Length), counts.Select(f => (int)f.GetValue(fresh)));
        Assert.Equal(new object[] { 3, true, true, false }, new object[] { fresh.levelComp[2].star, fresh.levelComp[2].isDone, fresh.levelComp[2].isUnlock, fresh.levelComp[3].isUnlock });
        Assert.Equal(12, fresh.unliLevelComp[0].unliMaxWave);
        Assert.True(fresh.unliLevelComp[0].isUnliUnlock);
        Assert.Same(fresh.done, fresh.levelComp[2].button.GetComponent<Image>().sprite);
    }

    [Fact]
    public void ASaveFileHoldingAnotherTypeIsRefusedAndChangesNothing()
    {
        // A file holding NotPlayerData instead of PlayerData must make Load throw before anything
        // changes: diamond stays 5 and isGameLoaded stays false.
        using (FileStream file = File.Create(Application.persistentDataPath + "/playerinfo.dat"))
            new BinaryFormatter().Serialize(file, new NotPlayerData());
        GameData.gdata.diamond = 5;
        Assert.Throws<SerializationException>(() => GameData.gdata.Load());
        Assert.Equal(5, GameData.gdata.diamond);
        Assert.False(GameData.gdata.isGameLoaded);
    }

    [Fact]
    public void ASaveWithFewerLevelsLoadsWithTheRestLockedAndNotDone()
    {
        // An older save that covers only two levels. Level index 3 is marked done beforehand, and
        // the test expects Load to leave it and the other levels past the file's arrays locked,
        // unstarred and not done.
        PlayerData old = new PlayerData { star = new[] { 3, 2 }, done = new[] { true, true }, unlock = new[] { true, true }, diamond = 8 };
        using (FileStream file = File.Create(Application.persistentDataPath + "/playerinfo.dat"))
            new BinaryFormatter().Serialize(file, old);
        GameData data = GameData.gdata;
        data.setLevelProg(3, 1, true, true);
        data.Load();
        Assert.Equal(new[] { 3, 2, 0, 0, 0, 0 }, data.levelComp.Select(l => l.star));
        Assert.Equal(new[] { true, true, false, false, false, false }, data.levelComp.Select(l => l.isUnlock));
        Assert.False(data.levelComp[3].isDone);
        Assert.False(data.unliLevelComp[0].isUnliUnlock);
        Assert.Equal(8, data.diamond);
    }

    [Fact]
    public void SaveLevelProgUnlocksTheNextLevelAndTheLastOneUnlocksEndless()
    {
        GameData data = GameData.gdata;
        Assert.False(data.levelComp[1].button.GetComponent<Button>().interactable);
        // Finishing level 0 writes the file, unlocks and enables level 1 only, and sets the done
        // and not-done sprites. Finishing index 5, the last of six, unlocks the endless button.
        data.saveLevelProg(0, 3, true, true);
        Assert.True(File.Exists(Application.persistentDataPath + "/playerinfo.dat"));
        Assert.True(data.levelComp[1].isUnlock);
        Assert.True(data.levelComp[1].button.GetComponent<Button>().interactable);
        Assert.False(data.levelComp[2].button.GetComponent<Button>().interactable);
        Assert.Same(data.done, data.levelComp[0].button.GetComponent<Image>().sprite);
        Assert.Same(data.notdone, data.levelComp[1].button.GetComponent<Image>().sprite);
        Assert.False(data.unliLevelComp[0].unliButton.GetComponent<Button>().interactable);

        data.saveLevelProg(5, 2, true, true);
        Assert.True(data.unliLevelComp[0].isUnliUnlock);
        Assert.True(data.unliLevelComp[0].unliButton.GetComponent<Button>().interactable);
    }

    [Fact]
    public void ResetLeavesOnlyTheFirstLevelOpenAndEveryCountAtZero()
    {
        GameData data = GameData.gdata;
        data.setLevelProg(2, 3, true, true);
        data.unliLevelComp[0].isUnliUnlock = true;
        data.diamond = 7;
        // The diamond value of 7 is among the counts that reset must bring back to zero.
        data.reset();
        Assert.Equal(new[] { true, false, false, false, false, false }, data.levelComp.Select(l => l.isUnlock));
        Assert.All(data.levelComp, l => Assert.False(l.isDone));
        Assert.False(data.unliLevelComp[0].isUnliUnlock);
        Assert.All(counts, f => Assert.Equal(0, f.GetValue(data)));
    }
}

public class SceneFlowTests : GameTest
{
    [Fact]
    public void LoadThisSceneGoesThroughLoadingToTheSceneAndLoadStartSceneGoesBack()
    {
        Host.Step();
        GameData data = GameData.gdata;
        GameObject menu = new GameObject("Menu");
        // LoadThisScene removes the current scene's objects within one step, as the Menu object
        // shows. GameLogic appears only later, within 3 s, while GameData stays the same instance.
        data.StartCoroutine(data.LoadThisScene("level"));
        Host.Step();
        Assert.True(menu == null);
        Assert.Null(GameObject.Find("GameLogic"));
        Assert.True(Host.PlayUntil(() => GameObject.Find("GameLogic") != null, 3));
        Assert.Same(data, GameData.gdata);
        Assert.False(data == null);

        data.StartCoroutine(data.LoadStartScene());
        Assert.True(Host.PlayUntil(() => GameObject.Find("GameLogic") == null, 3));
        Host.Step();
        Assert.Same(data, GameData.gdata);
        // After returning to start, exactly one object carries GameData, so no second copy
        // survives the return.
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.GetComponent<GameData>() != null);
    }
}
