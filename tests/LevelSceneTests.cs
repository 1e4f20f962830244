/*
 * Checks the Level scene: its star total, its level items, the play and reward pop-ups, and the
 * review prompt. ClearedLevelOne gives level 1 two stars and unlocks level 2 before the scene
 * loads, so the items show that progress.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelSceneTests : EngineTest
{
    GameObject PlayPopUp()
    {
        return GameObject.Find("UI").transform.Find("PlayPopUp").gameObject;
    }

    LvlItem Item(int id)
    {
        return GameObject.Find("Level" + id).GetComponent<LvlItem>();
    }

    LevelScene ClearedLevelOne()
    {
        Progress(1).Star = 2;
        Progress(2).Lock = false;
        Tools.PlayerData.Star = 2;
        return Scenes.Level();
    }

    [Fact]
    public void LevelListShowsTheProgressAndOpensTheLevels()
    {
        LevelScene scene = ClearedLevelOne();
        GameObject topBar = GameObject.Find("TopBar");

        Assert.Equal("2", TextOf(topBar, "StarBar/Txt"));
        Assert.Equal("Istanbul", topBar.transform.Find("Title").GetComponent<Image>().sprite.name);
        Assert.Equal("1", TextOf(Item(1).gameObject, "Txt"));
        Assert.True(Item(1).transform.Find("Star2").gameObject.activeSelf);
        Assert.False(Item(1).transform.Find("Star3").gameObject.activeSelf || Item(1).transform.Find("Lock").gameObject.activeSelf);
        Assert.True(Item(3).transform.Find("Lock").gameObject.activeSelf);

        // Level 3 is locked, so clicking it opens nothing.
        Item(3).Click();
        Assert.False(PlayPopUp().activeSelf || scene.PopUpReward.activeSelf);
        // Clicking a level that has stars offers the replay video and remembers the clicked item.
        Item(1).Click();
        Assert.True(scene.PopUpReward.activeSelf);
        Assert.Same(Item(1).gameObject, scene.ClickedItem);
        scene.RewardPopUpClose();
        Assert.False(scene.PopUpReward.activeSelf);
        Item(2).Click();
        Assert.True(PlayPopUp().activeSelf);
        scene.BtnPlayPopUpClose();
        Assert.False(PlayPopUp().activeSelf);

        Tools.FailGame = 2;
        // BtnPlay starts the level clicked last, level 2, and clears FailGame.
        scene.BtnPlay();
        Assert.Equal(2, Tools.LevelId);
        Assert.Equal(0, Tools.FailGame);
        Assert.Equal("Game", SceneManager.Loaded);
        SceneManager.LoadScene("Level");
        Scenes.Level().BtnBack();
        Assert.Equal("Campaign", SceneManager.Loaded);
    }

    [Fact]
    public void WatchedReplayVideoTakesTheStarsOffAndOpensThePlayPopUp()
    {
        LevelScene scene = ClearedLevelOne();
        Item(1).Click();
        // An unwatched video changes no stars.
        scene.RewardWatchPlay();
        Assert.Equal(2, Tools.PlayerData.Star);
        Assert.False(scene.PopUpReward.activeSelf);

        Item(1).Click();
        Advertisement.NextWatched = true;
        scene.RewardWatchPlay();

        // A watched video takes the level's 2 stars off the total, resets the level to -1, hides
        // its stars, opens the play pop-up for level 1 and saves, as a fresh Begin reads -1 back.
        Assert.Equal(0, Tools.PlayerData.Star);
        Assert.Equal(-1, Progress(1).Star);
        Assert.Equal(-1, Item(1).Star);
        Assert.False(Item(1).transform.Find("Star1").gameObject.activeSelf);
        Assert.True(PlayPopUp().activeSelf);
        Assert.Equal(1, Tools.LevelId);
        Assert.Equal(-1, Scenes.Begin().PlayerData.PackData[0].LevelData[0].Star);
    }

    [Fact]
    public void ReviewPromptComesAfterFiveRoundsUntilThePlayerRates()
    {
        PlayerPrefs.SetInt("Rate", 0);
        Tools.GameCount = 4;
        LevelScene scene = Scenes.Level();
        // Four rounds are too few for the prompt.
        Assert.False(scene.PopUpReview.activeSelf);

        Tools.GameCount = 5;
        SceneManager.LoadScene("Level");
        scene = Scenes.Level();
        Assert.True(scene.PopUpReview.activeSelf);
        // Showing the prompt resets GameCount to 0.
        Assert.Equal(0, Tools.GameCount);
        scene.BtnReviewClose();
        Assert.False(scene.PopUpReview.activeSelf);

        Tools.GameCount = 5;
        SceneManager.LoadScene("Level");
        scene = Scenes.Level();
        scene.BtnReview();
        // Rating sets Rate to 1, and from then on five rounds no longer bring the prompt.
        Assert.Equal(1, PlayerPrefs.GetInt("Rate"));
        Assert.False(scene.PopUpReview.activeSelf);

        Tools.GameCount = 5;
        SceneManager.LoadScene("Level");
        Assert.False(Scenes.Level().PopUpReview.activeSelf);
    }
}
