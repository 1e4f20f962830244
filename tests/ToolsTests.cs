/*
 * Checks how Tools builds, saves and reloads player progress, and how it reports the outcome of
 * the rewarded video through UnityAdsEvents.
 */
using System.Collections.Generic;
using UnityEngine.Advertisements;
using Xunit;

public class ToolsTests : EngineTest
{
    [Fact]
    public void FreshProgressComesFromThePacksAndSavedProgressIsLoadedAtTheNextStart()
    {
        Assert.Equal(0, Tools.PlayerData.Star);
        Assert.Equal(Tools.PackageObj.Levels.Count, Tools.PlayerData.PackData[0].LevelData.Count);
        // Only the first level starts unlocked, and -1 marks a level with no stars yet.
        Assert.False(Progress(1).Lock);
        Assert.True(Progress(2).Lock && Progress(4).Lock);
        Assert.True(Tools.PlayerData.PackData[0].LevelData.TrueForAll(x => x.Star == -1));

        Progress(2).Star = 2;
        Tools.PlayerData.Star = 2;
        Tools.SaveLocal();
        // Begin reads the saved progress back at start.
        Tools = Scenes.Begin();

        Assert.Equal(2, Tools.PlayerData.Star);
        Assert.Equal(2, Progress(2).Star);
    }

    [Fact]
    public void RewardedVideoReportsWhetherItWasWatched()
    {
        List<string> events = new List<string>();
        Tools.UnityAdsEvents += (param, obj) => events.Add(param);

        Advertisement.NextWatched = true;
        Tools.ShowRewardAds();
        // NextWatched covers only one video, so the second call reports closed.
        Tools.ShowRewardAds();

        Assert.Equal(new[] { "RewardAdsComplated", "RewardAdsClosed" }, events);
    }
}
