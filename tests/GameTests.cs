/*
 * Drives campaign and free rounds of the Game scene through EngineTest's helpers and checks
 * positions, physics values, pop-ups and saved progress. Each test builds its round with Campaign
 * or Scenes.Game, fakes aiming and shots with the Scenes calls, and reads the results off the Game
 * object and Tools. Shot lists the contacts in the order the cue ball meets them, so that order
 * decides which cushion rule is met. Rounds that need several tries reload the scene with
 * Campaign, while Tools and its player progress carry over between them within one test.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests : EngineTest
{
    [Fact]
    public void CampaignRoundPutsTheBallsOnTheLevelSpots()
    {
        Game game = Campaign(3);
        // Levels is zero-based while Campaign takes a one-based id, so level 3 is index 2;
        // Progress makes the same shift.
        Level level = Tools.PackageObj.Levels[2];

        Assert.Equal(level.BBall, game.BTop.transform.position);
        Assert.Equal(level.SBall, game.STop.transform.position);
        Assert.Equal(level.KBall, game.KTop.transform.position);
        // Level 3 allows six shots, and a new round starts with the third star shown.
        Assert.Equal(6, game.StarBar.GetComponent<StarBar>().ShootLimit);
        Assert.True(game.StarBar.transform.Find("Star3").gameObject.activeSelf);
    }

    [Fact]
    public void FreeRoundOnlyGivesTheShootButtonBack()
    {
        // A free round needs no level id, and its star bar stays hidden.
        Tools.GameMode = "Free";
        Game game = Scenes.Game();
        Button shoot = GameObject.Find("BtnShoot").GetComponent<Button>();

        Assert.False(game.StarBar.activeSelf);
        Scenes.Aim(game.STop.transform.position);
        game.BtnShoot();
        Scenes.Frame();
        // The shoot button stays disabled while the balls roll and is back only after Rest and one
        // more frame.
        Assert.False(shoot.enabled);
        Scenes.Rest();
        Scenes.Frame();

        Assert.True(shoot.enabled);
        // A free round opens no result pop-up after a shot.
        Assert.False(game.PopUpComplate.activeSelf || game.PopUpFailed.activeSelf || game.PopUpReward.activeSelf);
    }

    [Fact]
    public void AimDrawsTheLineToTheFirstThingTheRayMeets()
    {
        Game game = Campaign(1);
        BilliardsTable table = game.Masa.GetComponent<BilliardsTable>();

        // Behind the yellow ball (x 1) lies the right cushion; the line stops at the ball.
        Scenes.Aim(new Vector3(3, 0, -0.5f));

        // Pos keeps the aimed point, while the cue stick sits on the cue ball at its level 1 spot
        // (-2, 0, -0.5).
        Assert.True((table.Pos - new Vector3(3, 0, -0.5f)).magnitude < 0.01f);
        Assert.True(table.Istaka.activeSelf);
        Assert.Equal(new Vector3(-2, 0, -0.5f), table.Istaka.transform.position);
        Assert.True(game.Masa.GetComponent<LineRenderer>().enabled);
        Assert.Equal(game.BTop.transform.position, game.Masa.GetComponent<LineRenderer>().GetPosition(0));
        // The line ends at x 0.85, 0.15 short of the yellow ball's centre at x 1, rather than at
        // the cushion behind it.
        Assert.True((game.Masa.GetComponent<LineRenderer>().GetPosition(1) - new Vector3(0.85f, 0, -0.5f)).magnitude < 0.01f);
    }

    [Fact]
    public void MarkerDragsSetSpinAndElevationWithinTheirLimits()
    {
        Game game = Campaign(1);
        FalsoBar falso = GameObject.Find("Beyaz").GetComponent<BilliardsBall>().FalsoBar.GetComponent<FalsoBar>();
        AciBar aci = GameObject.Find("Beyaz").GetComponent<BilliardsBall>().AciBar.GetComponent<AciBar>();
        RectTransform marker = falso.Isaret.GetComponent<RectTransform>();

        // With DragBegin at the origin, the pointer given to each Drag equals the offset from the
        // drag start.
        Scenes.Pointer(Vector3.zero);
        falso.DragBegin();
        Scenes.Pointer(new Vector3(1.5f, 0, -0.75f));
        falso.Drag();
        // An offset of x 1.5 gives spin x -1 and z -0.75 gives y -0.5, both scaled by -2/3.
        Assert.Equal(-1f, falso.FalsoPos.x, 3);
        Assert.Equal(-0.5f, falso.FalsoPos.y, 3);
        // Both far drags, to x 9 and x 10, leave the marker at anchored x 30, its limit on this
        // side.
        Scenes.Pointer(new Vector3(9, 0, -0.75f));
        falso.Drag();
        Scenes.Pointer(new Vector3(10, 0, -0.75f));
        falso.Drag();
        Assert.Equal(30f, marker.anchoredPosition.x, 3);

        Scenes.Pointer(Vector3.zero);
        aci.DragBegin();
        // Elevation already reaches 21 degrees at z -2, and the drags to -8 and -9 leave the
        // marker at the same 21, so 21 is the cap.
        Scenes.Pointer(new Vector3(0, 0, -2));
        aci.Drag();
        Assert.Equal(21f, aci.Aci, 2);
        Scenes.Pointer(new Vector3(0, 0, -8));
        aci.Drag();
        Scenes.Pointer(new Vector3(0, 0, -9));
        aci.Drag();
        Assert.Equal(21f, aci.Isaret.transform.rotation.eulerAngles.z, 2);
    }

    [Fact]
    public void ShootSendsTheCueBallWithThePowerAndSpinSet()
    {
        Game game = Campaign(1);
        // Spin is set straight on FalsoPos, skipping the marker drag.
        game.BTop.GetComponent<BilliardsBall>().FalsoBar.GetComponent<FalsoBar>().FalsoPos = new Vector2(0, -0.5f);
        Scenes.Aim(game.STop.transform.position);
        // With power 2.5 aimed along +x at the yellow ball, the cue ball leaves at (16, 0, 0), and
        // spin y -0.5 becomes a turn of 8 about z under an angular limit of 90.
        Scenes.Power(2.5f);

        game.BtnShoot();
        Rigidbody body = game.BTop.GetComponent<Rigidbody>();

        Assert.Equal(new Vector3(16, 0, 0), body.velocity);
        Assert.Equal(90f, body.maxAngularVelocity, 3);
        Assert.Equal(new Vector3(0, 0, 8), body.angularVelocity);
        // Only the cue ball is set moving by the shot.
        Assert.Equal(Vector3.zero, game.STop.GetComponent<Rigidbody>().velocity);
        Assert.False(game.Masa.GetComponent<BilliardsTable>().Istaka.activeSelf);
        Assert.False(game.Masa.GetComponent<LineRenderer>().enabled);
        Scenes.Frame();
        Assert.False(GameObject.Find("BtnShoot").GetComponent<Button>().enabled);

        // Side spin on a diagonal shot is put across the shot, to its left, and only turns the ball about y.
        game.BTop.GetComponent<BilliardsBall>().FalsoBar.GetComponent<FalsoBar>().FalsoPos = new Vector2(1, 0);
        // Shoot is called directly with a target one unit along both x and z and a power of 300.
        game.BTop.GetComponent<BilliardsBall>().Shoot(game.BTop.transform.position + new Vector3(1, 0, 1), 300);
        Assert.True(body.angularVelocity.y > 1);
        Assert.Equal(new Vector3(0, body.angularVelocity.y, 0), body.angularVelocity);
    }

    [Fact]
    public void DraggedBallStopsTheBallsAndStaysOnTheTable()
    {
        Game game = Campaign(1);
        // The cue ball is set moving to show that dragging another ball stops it.
        game.BTop.GetComponent<Rigidbody>().velocity = new Vector3(3, 0, 0);

        Scenes.Pointer(new Vector3(9, 0, 0.5f));
        game.STop.SendMessage("OnMouseDrag");

        // Pointer x 9 is past the table, so x is held at 4.46 while z 0.5 is kept; the same 4.46
        // bounds the random spots in LevelEngineTests.
        Assert.Equal(new Vector3(4.46f, 0, 0.5f), game.STop.transform.position);
        Assert.Equal(Vector3.zero, game.BTop.GetComponent<Rigidbody>().velocity);
        Scenes.Pointer(new Vector3(2, 0, 1));
        game.STop.SendMessage("OnMouseDrag");
        // A point inside the table is taken as it is.
        Assert.Equal(new Vector3(2, 0, 1), game.STop.transform.position);
    }

    [Fact]
    public void ShotMeetingTheRuleCompletesTheRound()
    {
        Game game = Campaign(1);

        // Level 1 asks for one cushion, met here by Sari, BandTop, then Kirmizi.
        Shot(game, "Sari", "BandTop", "Kirmizi");

        Assert.True(game.PopUpComplate.activeSelf);
        // Ball dragging is turned off once the round ends, and GameCount counts the finished
        // round.
        Assert.False(game.Masa.GetComponent<BilliardsTable>().DragMouse);
        Assert.Equal(1, Tools.GameCount);
        Assert.False(game.BTop.GetComponent<BilliardsBall>().DetectTop1);
    }

    [Fact]
    public void EachCushionRuleCountsOnlyCushionsBeforeTheSecondObjectBall()
    {
        // The index is the number of cushions a level asks for: 0 is level 2, 1 is level 1, 2 is
        // level 3 and 3 is level 4.
        int[] levelOfRule = { 2, 1, 3, 4 };
        for (int bands = 0; bands <= 3; bands++)
        {
            // The passing order is Sari, then one BandTop per cushion, then Kirmizi, so every
            // cushion comes before the second object ball.
            string[] met = new string[bands + 2];
            met[0] = "Sari";
            for (int i = 1; i <= bands; i++)
            {
                met[i] = "BandTop";
            }
            met[bands + 1] = "Kirmizi";
            Game game = Campaign(levelOfRule[bands]);
            Shot(game, met);
            Assert.True(game.PopUpComplate.activeSelf, "rule " + bands);

            if (bands > 0)
            {
                // The swap moves a cushion after the second object ball; for two cushions the
                // order Kirmizi, BandTop, Sari, BandTop leaves one counted cushion, one short of
                // the rule.
                met[0] = "Kirmizi";
                met[bands] = "Sari";
                met[bands + 1] = "BandTop";
                game = Campaign(levelOfRule[bands]);
                Shot(game, met);
                Assert.False(game.PopUpComplate.activeSelf || game.PopUpReward.activeSelf, "rule " + bands);
                // A shot short of the rule costs one try and offers no reward pop-up.
                Assert.Equal(1, game.StarBar.GetComponent<StarBar>().FailShoot);
            }
        }
    }

    [Fact]
    public void MissesCostStarsPutTheBallsBackAndFailAtTheLimit()
    {
        Game game = Campaign(1);
        // Stars left after each miss: the first miss keeps 3, and the second and fourth each take
        // one away.
        int[] stars = { 3, 2, 2, 1, 1 };

        for (int miss = 1; miss <= 5; miss++)
        {
            // The cue ball is moved off its spot each time to show that a miss puts it back on the
            // level 1 spot.
            game.BTop.transform.position = new Vector3(3, 0, 1);
            Shot(game, "Sari");
            Assert.Equal(stars[miss - 1], game.StarBar.GetComponent<StarBar>().Star);
            Assert.Equal(new Vector3(-2, 0, -0.5f), game.BTop.transform.position);
            Assert.False(game.PopUpFailed.activeSelf);
        }
        Assert.False(game.StarBar.transform.Find("Star3").gameObject.activeSelf);
        // Level 1 allows six shots, so the sixth miss fails the round and FailGame goes from 0 to
        // 1.
        Shot(game, "Sari");

        Assert.True(game.PopUpFailed.activeSelf);
        Assert.Equal("6", TextOf(game.PopUpFailed, "Req2/Text"));
        Assert.Equal("OneBand", game.PopUpFailed.transform.Find("Req1").GetComponent<Image>().sprite.name);
        Assert.Equal(1, Tools.FailGame);
    }

    [Fact]
    public void EveryThirdFailedRoundOffersTheSkipVideo()
    {
        // FailGame starts at 1, so this failure is the second and the next one is the third.
        Tools.FailGame = 1;
        Game game = Campaign(2);
        Misses(game, 3);
        Assert.True(game.PopUpFailed.activeSelf);

        game = Campaign(2);
        // Level 2 allows three shots.
        Misses(game, 3);

        Assert.False(game.PopUpFailed.activeSelf);
        Assert.True(game.PopUpReward.activeSelf);
        Assert.Equal("Watch the video, pass the level.", TextOf(game.PopUpReward, "Content"));
        // The third failure shows the skip video instead of the failed pop-up and resets the count
        // to 0.
        Assert.Equal(0, Tools.FailGame);
    }

    [Fact]
    public void ClearRecordsTheStarsUnlocksTheNextLevelAndSaves()
    {
        Game game = Campaign(1);
        // A clear with no miss keeps all three stars.
        Shot(game, "Sari", "BandTop", "Kirmizi");

        Assert.Equal(3, Progress(1).Star);
        Assert.Equal(3, Tools.PlayerData.Star);
        Assert.False(Progress(2).Lock);
        Assert.Equal("OneBand", game.PopUpComplate.transform.Find("Req1").GetComponent<Image>().sprite.name);
        Assert.Equal("6", TextOf(game.PopUpComplate, "Req2/Text"));
        Animator star = game.PopUpComplate.transform.Find("Star").GetComponent<Animator>();
        Assert.True(star.enabled && star.GetBool("Start3"));
        // The save is read back from disk to show it was written, not only changed in memory.
        PlayerData saved = JsonUtility.FromJson<PlayerData>(File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerData.json")));
        Assert.Equal(3, saved.Star);
        Assert.False(saved.PackData[0].LevelData[1].Lock);
    }

    [Fact]
    public void ReplaySwapsTheStarsAndTheLastLevelUnlocksNothing()
    {
        // Level 4 starts cleared with three stars, out of a total of 5.
        Progress(4).Star = 3;
        Progress(4).Lock = false;
        Tools.PlayerData.Star = 5;
        Game game = Campaign(4);
        Misses(game, 3);
        // Three misses leave two stars, and level 4 asks for three cushions.
        Shot(game, "Sari", "BandTop", "BandTop", "BandTop", "Kirmizi");
        game.RewardPopUpClose();

        // Replaying replaces the level's stars, so 5 - 3 + 2 gives a total of 4; LevelData keeps 4
        // entries, so nothing past the last level is added.
        Assert.Equal(2, Progress(4).Star);
        Assert.Equal(4, Tools.PlayerData.Star);
        Assert.Equal(4, Tools.PlayerData.PackData[0].LevelData.Count);
    }

    [Fact]
    public void WatchedVideoAfterAClearAddsAStar()
    {
        Game game = Campaign(1);
        // Two misses leave two stars, so the clear offers a video for the third.
        Misses(game, 2);
        Shot(game, "Sari", "BandTop", "Kirmizi");
        Assert.True(game.PopUpReward.activeSelf);
        Assert.Equal("Watch the video, earn + 1 stars.", TextOf(game.PopUpReward, "Content"));

        // NextWatched makes the next video count as watched.
        Advertisement.NextWatched = true;
        game.RewardWatchPlay();

        Assert.False(game.PopUpReward.activeSelf);
        Assert.True(game.PopUpComplate.activeSelf);
        Assert.Equal(3, Progress(1).Star);
    }

    [Fact]
    public void ClosedVideosShowThePopUpAndThePaidRestartWipesTheStars()
    {
        Game game = Campaign(1);
        Misses(game, 2);
        Shot(game, "Sari", "BandTop", "Kirmizi");
        // Without NextWatched set, the video ends closed: the completion pop-up shows and the
        // total stays at 2.
        game.RewardWatchPlay();
        Assert.True(game.PopUpComplate.activeSelf);
        Assert.Equal(2, Tools.PlayerData.Star);

        // Restarting a cleared level asks for a video, and watching it sets the level back to -1,
        // the value fresh progress starts with, and takes its 2 stars off the total.
        game.BtnRestart();
        Assert.Equal("Watch the video, play again.", TextOf(game.PopUpReward, "Content"));
        Advertisement.NextWatched = true;
        game.RewardWatchPlay();

        Assert.Equal(-1, Progress(1).Star);
        Assert.Equal(0, Tools.PlayerData.Star);
        Assert.Equal("Game", SceneManager.Loaded);
    }

    [Fact]
    public void SkipVideoUnlocksTheNextLevelAndClosingItShowsTheFailedPopUp()
    {
        // FailGame 2 makes this failure the third, which offers the skip video.
        Tools.FailGame = 2;
        Game game = Campaign(2);
        Misses(game, 3);
        Advertisement.NextWatched = true;
        game.RewardWatchPlay();

        // Watching it unlocks level 3 and opens that level's play pop-up, whose icon shows its
        // TwoBand rule.
        Assert.False(Progress(3).Lock);
        Assert.True(game.PopUpPlay.activeSelf);
        Assert.Equal("Level 3", TextOf(game.PopUpPlay, "Title/Text"));
        Assert.Equal("TwoBand", game.PopUpPlay.transform.Find("Req1").Find("Icon").GetComponent<Image>().sprite.name);

        Tools.FailGame = 2;
        game = Campaign(2);
        Misses(game, 3);
        // Left unwatched, the skip video gives way to the failed pop-up, and level 2 stays at -1
        // stars.
        game.RewardWatchPlay();
        Assert.True(game.PopUpFailed.activeSelf);
        Assert.Equal(-1, Progress(2).Star);
    }

    [Fact]
    public void RoundButtonsOpenTheirPopUpsAndScenes()
    {
        Game game = Campaign(1);
        // While the spin and elevation pop-up is open, ball dragging is off.
        game.BtnPopUpAciFalso();
        Assert.True(game.PopUpAciFalso.activeSelf);
        Assert.False(game.Masa.GetComponent<BilliardsTable>().DragMouse);
        game.BtnPopUpAciFalsoClose();
        Assert.False(game.PopUpAciFalso.activeSelf);
        Assert.True(game.Masa.GetComponent<BilliardsTable>().DragMouse);

        Shot(game, "Sari", "BandTop", "Kirmizi");
        // After clearing level 1, BtnNextLevel opens level 2's play pop-up with its three-shot
        // limit, and closing that pop-up brings the completion pop-up back.
        game.BtnNextLevel();
        Assert.False(game.PopUpComplate.activeSelf);
        Assert.Equal("Level 2", TextOf(game.PopUpPlay, "Title/Text"));
        Assert.Equal("3", TextOf(game.PopUpPlay, "Req2/Txt"));
        game.PlayNextLevelClose();
        Assert.True(game.PopUpComplate.activeSelf);
        Assert.False(game.PopUpPlay.activeSelf);
        // Starting the next level clears FailGame.
        Tools.FailGame = 2;
        game.PlayNextLevel();
        Assert.Equal(2, Tools.LevelId);
        Assert.Equal(0, Tools.FailGame);
        Assert.Equal("Game", SceneManager.Loaded);

        game = Campaign(4);
        // Level 4 is the last level, so BtnNextLevel goes back to the Level scene.
        game.BtnNextLevel();
        Assert.Equal("Level", SceneManager.Loaded);
        game = Campaign(1);
        game.BtnRestart();
        Assert.Equal("Game", SceneManager.Loaded);
        game = Campaign(1);
        game.BtnMainMenu();
        Assert.Equal("Level", SceneManager.Loaded);
        // Exit from a free round goes to Main.
        Tools.GameMode = "Free";
        Scenes.Game().BtnExit();
        Assert.Equal("Main", SceneManager.Loaded);
    }

    [Fact]
    public void TableSnapshotPutsTheBallsBackStopped()
    {
        Game game = Campaign(1);
        BilliardsTable table = game.Masa.GetComponent<BilliardsTable>();
        // SetPos records where the balls are, and Refresh puts them back there and stops them.
        table.SetPos();
        game.STop.transform.position = new Vector3(3, 0, 1);
        game.STop.GetComponent<Rigidbody>().velocity = new Vector3(1, 0, 0);

        table.Refresh();

        Assert.Equal(new Vector3(1, 0, -0.5f), game.STop.transform.position);
        Assert.Equal(Vector3.zero, game.STop.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void ShadowFollowsItsBall()
    {
        Game game = Campaign(1);
        GameObject shadow = game.KTop.GetComponent<BilliardsBall>().Shadow;
        Assert.True(shadow.activeSelf);

        game.KTop.transform.position = new Vector3(1, 0, 1);
        Scenes.Frame();

        // After a frame the shadow sits at the ball's position plus (-0.08, -0.15, 0.05).
        Assert.Equal(new Vector3(0.92f, -0.15f, 1.05f), shadow.transform.position);
    }

    [Fact]
    public void DemoAxisOrbitsTheBallAndSpinTestPushesItsBodyOffCentre()
    {
        Game game = Campaign(1);
        GameObject demo = new GameObject("Demo");
        demo.transform.position = new Vector3(-2, 0, 2);
        demo.AddComponent<DemoAxis>().Top = game.BTop;
        // Start turns the object so that its forward axis points along -z.
        demo.SendMessage("Start");
        Assert.Equal(new Vector3(0, 0, -1), demo.transform.rotation * new Vector3(0, 0, 1));
        Scenes.Pointer(new Vector3(0, 0, 0));
        demo.SendMessage("Update");
        // The demo starts 2.5 from the cue ball at (-2, 0, -0.5), and Update moves it while
        // keeping that distance.
        Assert.Equal(2.5f, (demo.transform.position - game.BTop.transform.position).magnitude, 3);
        Assert.NotEqual(new Vector3(-2, 0, 2), demo.transform.position);

        GameObject body = new GameObject("SpinTest");
        body.transform.position = new Vector3(0, 1, 0);
        body.AddComponent<Rigidbody>();
        body.AddComponent<SpinTest>();
        body.SendMessage("Start");
        // Start sets the angular limit to 15 and sends the body along -x while turning it about
        // -z.
        Assert.Equal(15f, body.GetComponent<Rigidbody>().maxAngularVelocity);
        Assert.Equal(new Vector3(-2, 0, 0), body.GetComponent<Rigidbody>().velocity);
        Assert.Equal(new Vector3(0, 0, -2), body.GetComponent<Rigidbody>().angularVelocity);
    }
}
