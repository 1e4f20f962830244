using System.Collections.Generic;

/// <summary>
/// The player's progress: the star total and, for each pack, each level's stars and lock.
/// </summary>
[System.Serializable]
public class PlayerData
{
    public int Star;
    public List<PackData> PackData = new List<PackData>();
}

[System.Serializable]
public class PackData
{
    public string Name;
    public List<LevelData> LevelData = new List<LevelData>();
}

[System.Serializable]
public class LevelData
{
    // Id is 1-based; Star -1 marks a level never cleared.
    public int Id;
    public int Star = -1;
    public bool Lock = true;
}
