/*
 * Edits a level package. LoadLevel reads a Package from the JSON file at FilePath, GetLevel moves
 * the three balls to a stored level, SetLevel writes their current positions back, and SaveLevel
 * writes the whole package out again. AddLevelRandomPos builds a new level with the balls on
 * random grid spots, and Clear drops the package and parks the balls at x = -8.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class LevelEngine : MonoBehaviour
{
    public GameObject BTop;
    public GameObject STop;
    public GameObject KTop;

    public Package Package;
    public Level PropLevel;

    public string FilePath = string.Empty;

    private Level TmpLevel;

    // Random Pos
    private float StartX = -3.7f;
    /// <summary>
    /// Origin of the random placement grid used by BallRandomPosition.
    /// </summary>
    private float StartY = -2.3f;

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// If no file exists at FilePath, an error is logged and Package keeps its previous value.
    /// </summary>
    public void LoadLevel()
    {
        if (File.Exists(FilePath))
        {
            string jsonString = File.ReadAllText(FilePath);
            Package = JsonUtility.FromJson<Package>(jsonString);
        }
        else
        {
            Debug.LogError("Cannot load game data!");
        }
    }

    public void SaveLevel()
    {
        string json = JsonUtility.ToJson(Package);

        File.WriteAllText(FilePath, json);
    }

    public void Clear()
    {
        FilePath = string.Empty;
        BTop.transform.position = new Vector3(-8, 0, 0);
        STop.transform.position = new Vector3(-8, 0, 0);
        KTop.transform.position = new Vector3(-8, 0, 0);
        Package = null;
        PropLevel = null;
    }

    public void GetLevel(int LvlIndex)
    {
        // The balls are stopped before being moved to the stored positions.
        BTop.GetComponent<BilliardsBall>().Stop();
        STop.GetComponent<BilliardsBall>().Stop();
        KTop.GetComponent<BilliardsBall>().Stop();
        BTop.transform.position = Package.Levels[LvlIndex].BBall;
        STop.transform.position = Package.Levels[LvlIndex].SBall;
        KTop.transform.position = Package.Levels[LvlIndex].KBall;
        PropLevel = Package.Levels[LvlIndex];
    }

    /// <summary>
    /// The new level is appended to Package.Levels, so a package must already be loaded.
    /// </summary>
    public void AddLevelRandomPos()
    {
        TmpLevel = new Level();

        BTop.transform.position = TmpLevel.BBall = BallRandomPosition();
        STop.transform.position = TmpLevel.SBall = BallRandomPosition();
        KTop.transform.position = TmpLevel.KBall = BallRandomPosition();
        // New levels start with 6 shots and no cushion requirement.
        TmpLevel.ShootLimit = 6;

        TmpLevel.Band = Band.FreeBand;

        Package.Levels.Add(TmpLevel);
    }

    public void RemoveLevel()
    {
        Package.Levels.Remove(PropLevel);
    }

    /// <summary>
    /// Copies the balls' current positions into the level at LvlIndex and makes that level the
    /// current PropLevel.
    /// </summary>
    public void SetLevel(int LvlIndex)
    {
        PropLevel = Package.Levels[LvlIndex];
        PropLevel.BBall = BTop.transform.position;
        PropLevel.SBall = STop.transform.position;
        PropLevel.KBall = KTop.transform.position;
        Package.Levels[LvlIndex] = PropLevel;
    }

    /// <summary>
    /// Returns true when any stored level shares any one of the three ball positions with pTmp.
    /// Unity's Vector3 == compares approximately.
    /// </summary>
    bool CheckBallList(Level pTmp)
    {
        foreach (Level item in Package.Levels)
        {
            if (item.BBall == pTmp.BBall)
            {
                return true;
            }
            if (item.SBall == pTmp.SBall)
            {
                return true;
            }
            if (item.KBall == pTmp.KBall)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Picks a spot on a 20 by 9 grid with 0.4 spacing, giving x from -3.7 to 3.9 and z from -2.3
    /// to 0.9. Example: X 10 and Y 5 give (0.3, 0, -0.3). When TmpLevel.Check returns true for a
    /// spot, it draws again by recursion; an accepted spot is recorded with TmpLevel.Add.
    /// </summary>
    Vector3 BallRandomPosition()
    {
        int X = Random.Range(0, 20);
        int Y = Random.Range(0, 9);

        if (TmpLevel.Check(new Vector3(X * 0.4f + StartX, 0, Y * 0.4f + StartY)))
        {
            return BallRandomPosition();
        }

        TmpLevel.Add(new Vector3(X * 0.4f + StartX, 0, Y * 0.4f + StartY));

        return new Vector3(X * 0.4f + StartX, 0, Y * 0.4f + StartY);
    }
}
