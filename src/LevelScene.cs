/*
 * Drives the level list for the open pack. It shows the player's total stars and a pack title
 * sprite chosen by Tools.OpenPackName. After five or more counted games it offers a review popup
 * until the player rates. Play starts the Game scene for the level held in Tools, and a completed
 * reward video wipes that level's stored stars and refreshes and re-clicks the selected list item.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Firebase.Analytics;

public class LevelScene : MonoBehaviour
{
    /// <summary>
    /// Indexed by pack: 0 Istanbul, 1 Bogota, 2 Mexico, 3 Hanoi, 4 Seul. Any other pack name keeps
    /// the sprite already set.
    /// </summary>
    public Sprite[] Title;

    public GameObject PopUpReward;
    public GameObject PopUpReview;

    Tools Tools;

    /// <summary>
    /// Assigned from outside. NAdsEvents uses it, so it must point at an object with a LvlItem
    /// before a reward video completes.
    /// </summary>
    [HideInInspector]
    public GameObject ClickedItem;

    void Start()
    {
        Tools = GameObject.Find("Tools").GetComponent<Tools>();
        Tools.UnityAdsEvents += new Tools.EventHandler(NAdsEvents);

        GameObject.Find("TopBar").transform.Find("StarBar").Find("Txt").GetComponent<Text>().text = Tools.PlayerData.Star.ToString();

        if (Tools.OpenPackName == "Istanbul")
        {
            GameObject.Find("TopBar").transform.Find("Title").GetComponent<Image>().sprite = Title[0];
        }
        else if (Tools.OpenPackName == "Bogota")
        {
            GameObject.Find("TopBar").transform.Find("Title").GetComponent<Image>().sprite = Title[1];
        }
        else if (Tools.OpenPackName == "Mexico")
        {
            GameObject.Find("TopBar").transform.Find("Title").GetComponent<Image>().sprite = Title[2];
        }
        else if (Tools.OpenPackName == "Hanoi")
        {
            GameObject.Find("TopBar").transform.Find("Title").GetComponent<Image>().sprite = Title[3];
        }
        else if (Tools.OpenPackName == "Seul")
        {
            GameObject.Find("TopBar").transform.Find("Title").GetComponent<Image>().sprite = Title[4];
        }
        GameObject.Find("TopBar").transform.Find("Title").GetComponent<Image>().SetNativeSize();

        // GameCount grows in Game with each scored shot. A missing Rate key reads as 0, so the
        // popup keeps appearing until BtnReview stores 1, and each showing resets the count.
        if (Tools.GameCount >= 5)
        {
            if (PlayerPrefs.GetInt("Rate") == 0)
            {
                Tools.GameCount = 0;
                PopUpReview.SetActive(true);
            }
        }
    }

    void OnDestroy()
    {
        Tools.UnityAdsEvents -= new Tools.EventHandler(NAdsEvents);
    }

    public void BtnBack()
    {
        SceneManager.LoadScene("Campaign");
    }

    public void BtnPlayPopUpClose()
    {
        GameObject.Find("UI").transform.Find("PlayPopUp").gameObject.SetActive(false);
    }

    public void BtnPlay()
    {
        // FailGame is reset, so the video-to-pass offer counts only failures on the level being
        // started.
        Tools.FailGame = 0;
        SceneManager.LoadScene("Game");
    }

    public void RewardWatchPlay()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Tools.GoogleAnalytics.LogEvent("Reward", "ShowReward", "LevelScene", 1L);

            FirebaseAnalytics.LogEvent("Reward", "ShowReward", "LevelScene");
        }

        Tools.ShowRewardAds();
    }

    public void RewardPopUpClose()
    {
        PopUpReward.SetActive(false);
    }

    public void BtnReview()
    {
        // Setting Rate to 1 stops Start from showing the review popup again; the store page then
        // opens.
        PlayerPrefs.SetInt("Rate", 1);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.torvivan.uctop");
        PopUpReview.SetActive(false);
    }

    public void BtnReviewClose()
    {
        PopUpReview.SetActive(false);
    }

    private void NAdsEvents(string param, UnityEngine.Object obj)
    {
        switch (param)
        {
            case "RewardAdsComplated":

                if (Application.platform == RuntimePlatform.Android)
                {
                    Tools.GoogleAnalytics.LogEvent("Reward", "Restart", "LevelScene", 1L);

                    FirebaseAnalytics.LogEvent("Reward", "Restart", "LevelScene");
                }

                PopUpReward.SetActive(false);

                // Keeps the total equal to the sum of stored stars, then marks the level -1 so
                // Game's SetComplatedPopUp stores the next result as a first result.
                Tools.PlayerData.Star -= Tools.PlayerData.PackData.Find(x => x.Name == Tools.OpenPackName).LevelData.Find(x => x.Id == Tools.LevelId).Star;
                Tools.PlayerData.PackData.Find(x => x.Name == Tools.OpenPackName).LevelData.Find(x => x.Id == Tools.LevelId).Star = -1;

                Tools.SaveLocal();

                // The list item gets Star -1 and is redrawn and clicked again, so it matches the
                // reset data.
                ClickedItem.GetComponent<LvlItem>().Star = -1;
                ClickedItem.GetComponent<LvlItem>().SetItem();
                ClickedItem.GetComponent<LvlItem>().Click();

                break;
            case "RewardAdsClosed":
                PopUpReward.SetActive(false);
                break;
        }
    }
}
