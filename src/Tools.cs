/*
 * Holds the game-wide state on the kept Tools object. Awake keeps it across scene loads. Start
 * reads each pack listed in PackNames from Resources into Packs, then loads the saved progress or
 * builds it fresh. PackageObj looks up OpenPackName in Packs, so it works only after Start and for
 * a listed name; otherwise the dictionary throws. SaveLocal writes PlayerData back as JSON, and
 * the rewarded-ad result reaches UnityAdsEvents subscribers as a string.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shared services on the "Tools" object, kept across scene loads: the level packs, the player's
/// progress, the values that pass between scenes, ads and analytics.
/// </summary>
public class Tools : MonoBehaviour
{
    public delegate void EventHandler(string param, Object obj);
    public event EventHandler UnityAdsEvents;

    // The packs shipped as Resources/<name>.json.
    public string[] PackNames = { "Istanbul" };
    public GoogleAnalyticsV4 GoogleAnalytics;

    public string GameMode = "Free";
    public string OpenPackName = "Istanbul";
    public int LevelId = 1;
    public int GameCount;
    public int FailGame;
    public string UniqId;

    public PlayerData PlayerData;

    Dictionary<string, Package> Packs = new Dictionary<string, Package>();

    public Package PackageObj
    {
        get { return Packs[OpenPackName]; }
    }

    string SavePath
    {
        get { return Path.Combine(Application.persistentDataPath, "PlayerData.json"); }
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        UniqId = SystemInfo.deviceUniqueIdentifier;

        foreach (string name in PackNames)
        {
            // A missing resource gives null, and reading .text then throws.
            Packs[name] = JsonUtility.FromJson<Package>(Resources.Load<TextAsset>(name).text);
        }

        if (File.Exists(SavePath))
        {
            PlayerData = JsonUtility.FromJson<PlayerData>(File.ReadAllText(SavePath));
        }
        else
        {
            // No save yet: every level unplayed, only the first of each pack open.
            PlayerData = new PlayerData();
            foreach (string name in PackNames)
            {
                PackData pack = new PackData();
                pack.Name = name;
                for (int i = 1; i <= Packs[name].Levels.Count; i++)
                {
                    // Level 1 of each pack starts open and every other level starts locked, all
                    // with Star -1.
                    pack.LevelData.Add(new LevelData { Id = i, Lock = i != 1 });
                }
                PlayerData.PackData.Add(pack);
            }
        }
    }

    public void SaveLocal()
    {
        File.WriteAllText(SavePath, JsonUtility.ToJson(PlayerData));
    }

    public void ShowAds()
    {
        Advertisement.Show("video");
    }

    public void ShowRewardAds()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = RewardAdsResult;
        Advertisement.Show("rewardedVideo", options);
    }

    void RewardAdsResult(ShowResult result)
    {
        if (UnityAdsEvents != null)
        {
            // Skipped, like any result other than Finished, is reported as "RewardAdsClosed". With
            // no subscribers nothing is raised.
            UnityAdsEvents(result == ShowResult.Finished ? "RewardAdsComplated" : "RewardAdsClosed", this);
        }
    }
}
