/// <summary>
/// What GameData writes to the save file and reads back.
/// </summary>
[System.Serializable]
public class PlayerData
{
    /// <summary>
    /// A new PlayerData, as Build hands GameData, starts with every array null and every number
    /// zero until something fills or loads it.
    /// </summary>
    public int[] star;
    public bool[] done;
    public bool[] unlock;
    public int[] unliMaxWave;
    public bool[] unliUnlock;
    public bool isIntroDes;

    public int a1;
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
}
