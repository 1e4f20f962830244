/*
 * Runs one billiards level scene. It reads the mode and level from the shared Tools object, places
 * the three balls and watches their rigidbodies each frame. Once all three balls stop after a
 * shot, it scores the shot and opens the matching popup. In Campaign mode, GameCheck judges the
 * shot against the level's band requirement, updates the StarBar counters, and either offers a
 * reward video or shows the complete or failed popup. Reward-video results arrive through
 * Tools.UnityAdsEvents, where the Complated and isBtnRestarted flags choose between adding a star,
 * wiping the level's stars and restarting, or passing the level. Progress goes into
 * Tools.PlayerData and is written with Tools.SaveLocal.
 */
using Firebase.Analytics;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Game : MonoBehaviour
{

    public GameObject PopUpAciFalso;
    public GameObject Masa;
    public GameObject BTop;
    public GameObject STop;
    public GameObject KTop;
    public GameObject ShootBar;
    public GameObject StarBar;
    /// <summary>
    /// Indexed by band in the order FreeBand, OneBand, TwoBand, ThreeBand. All three popups read
    /// indices 0 to 3, so the array needs at least four sprites.
    /// </summary>
    public Sprite[] ReqIcons;
    public GameObject PopUpComplate;
    public GameObject PopUpFailed;
    public GameObject PopUpPlay;
    public GameObject PopUpReward;

    /// <summary>
    /// Shared Tools component, found by name in Start. Every other method here uses it, so Start
    /// must have run first.
    /// </summary>
    Tools Tools;
    Level LevelData;
    /// <summary>
    /// Set from the first frame the cue ball BTop moves faster than 0.15 until the frame all three
    /// balls read zero speed. It makes the shot resolution in Update run once per shot.
    /// </summary>
    bool isShoot;
    /// <summary>
    /// Result of the last GameCheck. The reward handler, BtnRestart and RewardPopUpClose read it to
    /// pick the popup or action that follows.
    /// </summary>
    bool Complated;
    /// <summary>
    /// Set once the player earns the extra star by video. While it is true, leaving through the
    /// main menu, restart or next level skips the interstitial ad.
    /// </summary>
    bool ShowedReward;
    /// <summary>
    /// Marks that the open reward popup came from BtnRestart, so a completed video wipes the
    /// level's stars and reloads instead of adding a star. RewardPopUpClose clears it again.
    /// </summary>
    bool isBtnRestarted;

    void Start()
    {
        // GameObject.Find returns null when no object named Tools exists, and the GetComponent
        // call then throws.
        Tools = GameObject.Find("Tools").GetComponent<Tools>();
        // Subscribed here and removed in OnDestroy, so reward-ad results reach NAdsEvents only
        // while this scene object exists.
        Tools.UnityAdsEvents += new Tools.EventHandler(NAdsEvents);

        FirebaseAnalytics.LogEvent("Screen", Tools.GameMode, 1);

        // Free mode leaves LevelData null. That is why only the Campaign branch of Update calls
        // GameCheck and the popup setters, which all read LevelData.
        if (Tools.GameMode == "Free")
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                Tools.GoogleAnalytics.LogScreen("Free");
            }
            StarBar.SetActive(false);
        }

        if (Tools.GameMode == "Campaign")
        {
            // LevelId is 1-based: level 1 reads Levels[0].
            LevelData = Tools.PackageObj.Levels[Tools.LevelId - 1];

            BTop.transform.position = LevelData.BBall;
            STop.transform.position = LevelData.SBall;
            KTop.transform.position = LevelData.KBall;

            // The shot limit is copied onto the StarBar, where GameCheck later compares FailShoot
            // against it.
            StarBar.GetComponent<StarBar>().ShootLimit = LevelData.ShootLimit;
            StarBar.GetComponent<StarBar>().SetStarBar();

            if (Application.platform == RuntimePlatform.Android)
            {
                Tools.GoogleAnalytics.LogScreen("Game " + Tools.OpenPackName + " - " + Tools.LevelId);
                Tools.GoogleAnalytics.LogEvent("Game", "Level", Tools.OpenPackName + " - " + Tools.LevelId, 1L);

                FirebaseAnalytics.LogEvent("Game", "Level", Tools.OpenPackName + " - " + Tools.LevelId);
            }
        }
    }

    void Update()
    {
        // Keeps the visible world width fixed at 2 × 2048 / 330 ≈ 12.4 for any aspect ratio.
        // Example: 1920×1080 gives a ratio of 1.778 and a size of 2048 / 1.778 / 330 ≈ 3.49, while
        // a 4:3 screen (ratio 1.333) gives ≈ 4.65 and shows more height.
        var camRatio = (float)Screen.width / Screen.height;
        Camera.main.orthographicSize = 2048f / camRatio / 330f;

        // A speed at or below 0.15 counts as stopped and the ball goes to BilliardsBall.Stop. A
        // faster cue ball means a shot is under way, so the shoot button stays disabled until the
        // balls settle.
        if (BTop.GetComponent<Rigidbody>().velocity.magnitude <= 0.15f)
        {
            BTop.GetComponent<BilliardsBall>().Stop();
        }
        else
        {
            isShoot = true;
            GameObject.Find("UI").transform.Find("TopBar").Find("BtnShoot").GetComponent<Button>().enabled = false;
        }

        // The other two balls only get the stop threshold; their motion alone never sets isShoot.
        if (STop.GetComponent<Rigidbody>().velocity.magnitude <= 0.15f)
            STop.GetComponent<BilliardsBall>().Stop();

        if (KTop.GetComponent<Rigidbody>().velocity.magnitude <= 0.15f)
            KTop.GetComponent<BilliardsBall>().Stop();

        // A shot is resolved only when all three rigidbodies report zero speed and isShoot is
        // still set.
        if (Tools.GameMode == "Campaign")
        {
            if (BTop.GetComponent<Rigidbody>().velocity.magnitude <= 0)
            {
                if (STop.GetComponent<Rigidbody>().velocity.magnitude <= 0)
                {
                    if (KTop.GetComponent<Rigidbody>().velocity.magnitude <= 0)
                    {
                        if (isShoot == true)
                        {
                            // GameCheck must run before DetectClear because it reads the Detect
                            // flags the cue ball gathered during the shot. Clearing them first
                            // would score every shot as a miss.
                            GameCheck();
                            isShoot = false;
                            BTop.GetComponent<BilliardsBall>().DetectClear();
                            GameObject.Find("UI").transform.Find("TopBar").Find("BtnShoot").GetComponent<Button>().enabled = true;
                        }
                    }
                }
            }
        }
        else
        {
            // Free mode does no scoring; it only re-enables the shoot button once the balls
            // settle.
            if (BTop.GetComponent<Rigidbody>().velocity.magnitude <= 0)
            {
                if (STop.GetComponent<Rigidbody>().velocity.magnitude <= 0)
                {
                    if (KTop.GetComponent<Rigidbody>().velocity.magnitude <= 0)
                    {
                        if (isShoot == true)
                        {
                            isShoot = false;
                            GameObject.Find("UI").transform.Find("TopBar").Find("BtnShoot").GetComponent<Button>().enabled = true;
                        }
                    }
                }
            }
        }
    }

    void OnDestroy()
    {
        // A new delegate with the same target and method compares equal, so this removes the
        // handler added in Start. Without it, later events would still call into this destroyed
        // component.
        Tools.UnityAdsEvents -= new Tools.EventHandler(NAdsEvents);
    }

    /// <summary>
    /// Handles reward-video results from Tools. A completed video has three cases: a completed
    /// level plus restart wipes the stored stars and reloads; a completed level alone adds one star
    /// and shows the complete popup; a failed level unlocks the next level and moves on as if
    /// passed. A closed video falls back to the popup the shot result would have shown.
    /// </summary>
    private void NAdsEvents(string param, UnityEngine.Object obj)
    {
        switch (param)
        {
            case "RewardAdsComplated":

                if (Complated)
                {
                    if (isBtnRestarted)
                    {
                        // Subtracts this level's stored stars from the total before marking the
                        // level -1 (no result), so the total stays the sum of stored level stars.
                        // Example: a total of 10 with 3 stored becomes 7.
                        Tools.PlayerData.Star -= Tools.PlayerData.PackData.Find(x => x.Name == Tools.OpenPackName).LevelData.Find(x => x.Id == Tools.LevelId).Star;
                        Tools.PlayerData.PackData.Find(x => x.Name == Tools.OpenPackName).LevelData.Find(x => x.Id == Tools.LevelId).Star = -1;

                        Tools.SaveLocal();

                        if (Application.platform == RuntimePlatform.Android)
                        {
                            Tools.GoogleAnalytics.LogEvent("Reward", "Restart", "GameScene", 1L);

                            FirebaseAnalytics.LogEvent("Reward", "Restart", "GameScene");
                        }

                        SceneManager.LoadScene("Game");
                    }
                    else
                    {
                        if (Application.platform == RuntimePlatform.Android)
                        {
                            Tools.GoogleAnalytics.LogEvent("Reward", "Star1", "GameScene", 1L);

                            FirebaseAnalytics.LogEvent("Reward", "Star1", "GameScene");
                        }

                        // The extra star is added before SetComplatedPopUp runs, so both the
                        // stored and the total stars include it.
                        StarBar.GetComponent<StarBar>().Star += 1;
                        PopUpReward.SetActive(false);
                        PopUpComplate.SetActive(true);
                        SetComplatedPopUp();
                        ShowedReward = true;
                    }
                }
                else
                {
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        Tools.GoogleAnalytics.LogEvent("Reward", "LevelPass", "GameScene", 1L);

                        FirebaseAnalytics.LogEvent("Reward", "LevelPass", "GameScene");
                    }

                    PopUpReward.SetActive(false);
                    // Levels are 1-based, so a next level exists unless LevelId equals the level
                    // count.
                    if (Tools.LevelId != Tools.PackageObj.Levels.Count)
                    {
                        Tools.PlayerData.PackData.Find(x => x.Name == Tools.OpenPackName).LevelData.Find(x => x.Id == Tools.LevelId + 1).Lock = false;
                    }
                    Tools.SaveLocal();
                    // BtnNextLevel shows the next level's details, or returns to the level list
                    // when this was the last level.
                    BtnNextLevel();
                }
                break;
            case "RewardAdsClosed":

                PopUpReward.SetActive(false);

                // Declining the video shows the plain result: the complete popup with the current
                // stars, or the failed popup.
                if (Complated)
                {
                    PopUpComplate.SetActive(true);
                    SetComplatedPopUp();
                }
                else
                {
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        Tools.GoogleAnalytics.LogEvent("Reward", "Failed", string.Empty, 1L);

                        FirebaseAnalytics.LogEvent("Reward", "Failed", 1);
                    }

                    PopUpFailed.SetActive(true);
                    SetFailedPopUp();
                }
                break;
        }
    }

    /// <summary>
    /// Scores the finished shot from the cue ball's BilliardsBall flags. FreeBand needs DetectTop1
    /// and DetectTop2, and each higher band adds one flag: OneBand needs DetectBand1, TwoBand adds
    /// DetectBand2 and ThreeBand adds DetectBand3. A pass locks table dragging and offers a star
    /// video below 3 stars. A miss counts a failed shot, puts the balls back, and ends the attempt
    /// once FailShoot reaches ShootLimit.
    /// </summary>
    void GameCheck()
    {
        // Reset on each call, so a Band value outside the four handled cases scores as a miss.
        Complated = false;

        if (LevelData.Band == Band.FreeBand)
        {
            if (BTop.GetComponent<BilliardsBall>().DetectTop1 == true && BTop.GetComponent<BilliardsBall>().DetectTop2 == true)
            {
                Complated = true;
            }
        }
        else if (LevelData.Band == Band.OneBand)
        {
            if (BTop.GetComponent<BilliardsBall>().DetectTop1 == true && BTop.GetComponent<BilliardsBall>().DetectTop2 == true && BTop.GetComponent<BilliardsBall>().DetectBand1 == true)
            {
                Complated = true;
            }
        }
        else if (LevelData.Band == Band.TwoBand)
        {
            if (BTop.GetComponent<BilliardsBall>().DetectTop1 == true && BTop.GetComponent<BilliardsBall>().DetectTop2 == true && BTop.GetComponent<BilliardsBall>().DetectBand1 == true && BTop.GetComponent<BilliardsBall>().DetectBand2 == true)
            {
                Complated = true;
            }
        }
        else if (LevelData.Band == Band.ThreeBand)
        {
            if (BTop.GetComponent<BilliardsBall>().DetectTop1 == true && BTop.GetComponent<BilliardsBall>().DetectTop2 == true && BTop.GetComponent<BilliardsBall>().DetectBand1 == true && BTop.GetComponent<BilliardsBall>().DetectBand2 == true && BTop.GetComponent<BilliardsBall>().DetectBand3 == true)
            {
                Complated = true;
            }
        }

        if (Complated)
        {
            Masa.GetComponent<BilliardsTable>().DragMouse = false;

            // Below three stars the player is first offered a video for one more star. In that
            // case the complete popup and the star save come later, from NAdsEvents or
            // RewardPopUpClose.
            if (StarBar.GetComponent<StarBar>().Star < 3)
            {
                PopUpReward.SetActive(true);
                if (Application.systemLanguage == SystemLanguage.Vietnamese)
                {
                    PopUpReward.transform.Find("Content").GetComponent<Text>().text = "Xem video, kiếm được + 1 sao.";
                }
                else
                {
                    PopUpReward.transform.Find("Content").GetComponent<Text>().text = "Watch the video, earn + 1 stars.";
                }
            }
            else
            {
                PopUpComplate.SetActive(true);
                SetComplatedPopUp();
            }

            // GameCount is raised on both branches, so every resolved campaign shot adds one.
            // LevelScene opens the review popup once it reaches 5.
            Tools.GameCount += 1;
        }
        else
        {
            StarBar.GetComponent<StarBar>().FailShoot += 1;
            StarBar.GetComponent<StarBar>().SetStarBar();
            // After every miss the balls go back to the level's start positions.
            ResetLevelBall();

            // Example: with a ShootLimit of 6, the sixth missed shot ends the attempt.
            if (StarBar.GetComponent<StarBar>().FailShoot >= StarBar.GetComponent<StarBar>().ShootLimit)
            {
                Masa.GetComponent<BilliardsTable>().DragMouse = false;
                // FailGame lives on Tools, so it counts failed attempts across scene reloads. The
                // third failure offers a video to pass the level and resets the count; BtnPlay and
                // PlayNextLevel also reset it.
                Tools.FailGame += 1;

                if (Tools.FailGame >= 3)
                {
                    PopUpReward.SetActive(true);
                    Tools.FailGame = 0;

                    if (Application.systemLanguage == SystemLanguage.Vietnamese)
                    {
                        PopUpReward.transform.Find("Content").GetComponent<Text>().text = "Xem video, vượt qua mức.";
                    }
                    else
                    {
                        PopUpReward.transform.Find("Content").GetComponent<Text>().text = "Watch the video, pass the level.";
                    }
                }
                else
                {
                    PopUpFailed.SetActive(true);
                    SetFailedPopUp();
                }
            }
            Tools.GameCount += 1;
        }
    }

    /// <summary>
    /// Fills the failed popup with the level's shot limit and the band icon taken from ReqIcons.
    /// </summary>
    void SetFailedPopUp()
    {
        PopUpFailed.transform.Find("Req2").Find("Text").GetComponent<Text>().text = LevelData.ShootLimit.ToString();

        if (LevelData.Band == Band.FreeBand)
        {
            PopUpFailed.transform.Find("Req1").GetComponent<Image>().sprite = ReqIcons[0];
        }
        else if (LevelData.Band == Band.OneBand)
        {
            PopUpFailed.transform.Find("Req1").GetComponent<Image>().sprite = ReqIcons[1];
        }
        else if (LevelData.Band == Band.TwoBand)
        {
            PopUpFailed.transform.Find("Req1").GetComponent<Image>().sprite = ReqIcons[2];
        }
        else if (LevelData.Band == Band.ThreeBand)
        {
            PopUpFailed.transform.Find("Req1").GetComponent<Image>().sprite = ReqIcons[3];
        }
    }

    /// <summary>
    /// Stores this attempt's stars for the level while keeping PlayerData.Star equal to the sum of
    /// stored level stars. It then unlocks the next level, fills the popup, starts the star
    /// animation and saves. A stored -1 means no earlier result; any other stored value is
    /// replaced, even by a lower one. Example: stored 2 and earned 3 gives total −2 +3, a net +1,
    /// and the stored value becomes 3.
    /// </summary>
    void SetComplatedPopUp()
    {
        if (Tools.PlayerData.PackData.Find(x => x.Name == Tools.OpenPackName).LevelData.Find(x => x.Id == Tools.LevelId).Star == -1)
        {
            Tools.PlayerData.PackData.Find(x => x.Name == Tools.OpenPackName).LevelData.Find(x => x.Id == Tools.LevelId).Star = StarBar.GetComponent<StarBar>().Star;
            Tools.PlayerData.Star += StarBar.GetComponent<StarBar>().Star;
        }
        else
        {
            Tools.PlayerData.Star -= Tools.PlayerData.PackData.Find(x => x.Name == Tools.OpenPackName).LevelData.Find(x => x.Id == Tools.LevelId).Star;
            Tools.PlayerData.Star += StarBar.GetComponent<StarBar>().Star;
            Tools.PlayerData.PackData.Find(x => x.Name == Tools.OpenPackName).LevelData.Find(x => x.Id == Tools.LevelId).Star = StarBar.GetComponent<StarBar>().Star;
        }

        if (Tools.LevelId != Tools.PackageObj.Levels.Count)
        {
            Tools.PlayerData.PackData.Find(x => x.Name == Tools.OpenPackName).LevelData.Find(x => x.Id == Tools.LevelId + 1).Lock = false;
        }

        if (LevelData.Band == Band.FreeBand)
        {
            PopUpComplate.transform.Find("Req1").GetComponent<Image>().sprite = ReqIcons[0];
        }
        else if (LevelData.Band == Band.OneBand)
        {
            PopUpComplate.transform.Find("Req1").GetComponent<Image>().sprite = ReqIcons[1];
        }
        else if (LevelData.Band == Band.TwoBand)
        {
            PopUpComplate.transform.Find("Req1").GetComponent<Image>().sprite = ReqIcons[2];
        }
        else if (LevelData.Band == Band.ThreeBand)
        {
            PopUpComplate.transform.Find("Req1").GetComponent<Image>().sprite = ReqIcons[3];
        }
        PopUpComplate.transform.Find("Req2").Find("Text").GetComponent<Text>().text = LevelData.ShootLimit.ToString();

        // Only the flag for 1, 2 or 3 stars is set; with 0 stars the animator is enabled but gets
        // no flag.
        PopUpComplate.transform.Find("Star").GetComponent<Animator>().enabled = true;
        if (StarBar.GetComponent<StarBar>().Star == 1)
        {
            PopUpComplate.transform.Find("Star").GetComponent<Animator>().SetBool("Start1", true);
        }
        if (StarBar.GetComponent<StarBar>().Star == 2)
        {
            PopUpComplate.transform.Find("Star").GetComponent<Animator>().SetBool("Start2", true);
        }
        if (StarBar.GetComponent<StarBar>().Star == 3)
        {
            PopUpComplate.transform.Find("Star").GetComponent<Animator>().SetBool("Start3", true);
        }
        // One save covers all the PlayerData changes above.
        Tools.SaveLocal();
    }

    void ResetLevelBall()
    {
        BTop.transform.position = LevelData.BBall;
        STop.transform.position = LevelData.SBall;
        KTop.transform.position = LevelData.KBall;
    }

    /// <summary>
    /// On Android it logs the exit with the player's UniqId. It then returns to Main from free
    /// play, or to the level list from campaign.
    /// </summary>
    public void BtnExit()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            GameObject.Find("Tools").GetComponent<Tools>().GoogleAnalytics.LogEvent("BtnActivity", "BtnGameExit", GameObject.Find("Tools").GetComponent<Tools>().UniqId, 1L);

            FirebaseAnalytics.LogEvent("BtnGameExit", GameObject.Find("Tools").GetComponent<Tools>().UniqId, 1);
        }

        if (Tools.GameMode == "Free")
        {
            SceneManager.LoadScene("Main");
        }
        else
        {
            SceneManager.LoadScene("Level");
        }
    }

    /// <summary>
    /// Table dragging is turned off while this popup is open and turned back on when it closes.
    /// </summary>
    public void BtnPopUpAciFalso()
    {
        Masa.GetComponent<BilliardsTable>().DragMouse = false;
        PopUpAciFalso.SetActive(true);
    }

    public void BtnPopUpAciFalsoClose()
    {
        Masa.GetComponent<BilliardsTable>().DragMouse = true;
        PopUpAciFalso.SetActive(false);
    }

    public void BtnShoot()
    {
        ShootBar.GetComponent<ShootBar>().Shoot();
    }

    /// <summary>
    /// The interstitial ad is skipped once ShowedReward is set.
    /// </summary>
    public void BtnMainMenu()
    {
        if (Application.platform == RuntimePlatform.Android && ShowedReward == false)
        {
            Tools.ShowAds();
        }
        SceneManager.LoadScene("Level");
    }

    /// <summary>
    /// After a completed level, restarting costs a reward video, which then wipes the level's stars
    /// in NAdsEvents. Otherwise the scene simply reloads, with an ad on Android unless a reward was
    /// already shown.
    /// </summary>
    public void BtnRestart()
    {
        if (Complated)
        {
            PopUpReward.SetActive(true);
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                PopUpReward.transform.Find("Content").GetComponent<Text>().text = "Xem video, phát lại.";
            }
            else
            {
                PopUpReward.transform.Find("Content").GetComponent<Text>().text = "Watch the video, play again.";
            }
            isBtnRestarted = true;
        }
        else
        {
            if (Application.platform == RuntimePlatform.Android && ShowedReward == false)
            {
                Tools.ShowAds();
            }
            SceneManager.LoadScene("Game");
        }
    }

    /// <summary>
    /// Levels.Count &gt;= LevelId + 1 means a next level exists. Example: LevelId 3 with 10 levels
    /// shows Level 4, read from Levels[3]. After the last level it shows an ad on Android and
    /// returns to the level list.
    /// </summary>
    public void BtnNextLevel()
    {
        if (Tools.PackageObj.Levels.Count >= Tools.LevelId + 1)
        {
            int ValueLevelId = Tools.LevelId + 1;
            PopUpPlay.SetActive(true);
            PopUpComplate.SetActive(false);
            PopUpPlay.transform.Find("Title").Find("Text").GetComponent<Text>().text = "Level " + ValueLevelId;

            if (Tools.PackageObj.Levels[ValueLevelId - 1].Band == Band.FreeBand)
            {
                PopUpPlay.transform.Find("Req1").Find("Icon").GetComponent<Image>().sprite = ReqIcons[0];
            }
            else if (Tools.PackageObj.Levels[ValueLevelId - 1].Band == Band.OneBand)
            {
                PopUpPlay.transform.Find("Req1").Find("Icon").GetComponent<Image>().sprite = ReqIcons[1];
            }
            else if (Tools.PackageObj.Levels[ValueLevelId - 1].Band == Band.TwoBand)
            {
                PopUpPlay.transform.Find("Req1").Find("Icon").GetComponent<Image>().sprite = ReqIcons[2];
            }
            else if (Tools.PackageObj.Levels[ValueLevelId - 1].Band == Band.ThreeBand)
            {
                PopUpPlay.transform.Find("Req1").Find("Icon").GetComponent<Image>().sprite = ReqIcons[3];
            }
            PopUpPlay.transform.Find("Req2").Find("Txt").GetComponent<Text>().text = Tools.PackageObj.Levels[ValueLevelId - 1].ShootLimit.ToString();
        }
        else
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                Tools.ShowAds();
            }
            SceneManager.LoadScene("Level");
        }
    }

    /// <summary>
    /// LevelId is raised before the Game scene reloads, because Start reads the level at the new
    /// LevelId. FailGame starts over for the new level.
    /// </summary>
    public void PlayNextLevel()
    {
        if (Application.platform == RuntimePlatform.Android && ShowedReward == false)
        {
            Tools.ShowAds();
        }
        Tools.FailGame = 0;
        Tools.LevelId += 1;
        SceneManager.LoadScene("Game");
    }

    /// <summary>
    /// Cancelling the next-level popup goes back to the complete popup.
    /// </summary>
    public void PlayNextLevelClose()
    {
        PopUpComplate.SetActive(true);
        PopUpPlay.SetActive(false);
    }

    /// <summary>
    /// Asks Tools to show the reward video; its result comes back through NAdsEvents.
    /// </summary>
    public void RewardWatchPlay()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Tools.GoogleAnalytics.LogEvent("Reward", "ShowReward", "GameScene", 1L);

            FirebaseAnalytics.LogEvent("Reward", "ShowReward", "GameScene");
        }

        Tools.ShowRewardAds();
    }

    /// <summary>
    /// Clearing isBtnRestarted keeps a later reward video from being treated as a paid restart.
    /// </summary>
    public void RewardPopUpClose()
    {
        PopUpReward.SetActive(false);
        isBtnRestarted = false;
        if (Complated)
        {
            PopUpComplate.SetActive(true);
            SetComplatedPopUp();
        }
        else
        {
            PopUpFailed.SetActive(true);
            SetFailedPopUp();
        }
    }
}
