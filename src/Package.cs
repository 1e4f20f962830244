using System.Collections.Generic;

/// <summary>
/// A level pack, as saved in its JSON file.
/// </summary>
[System.Serializable]
public class Package
{
    public List<Level> Levels = new List<Level>();
}
