using System.Linq;
using FluffyUnderware.Curvy;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One short test a job of the game, played from the scene.
public class JobTests
{
    [Fact]
    public void HomeScreenPreparesTheRoadHidesTheHudAndShowsSkinsBadgeAndBannerAfterTheFirstLaunch()
    {
        // On a second launch the skins button and banner appear; a best score of 50 unlocks
        // exactly one skin not yet tried, hence a badge of 1.
        var game = Play.Load(launches: 2, bestScore: 50);
        var home = Play.All<HomePanel>()[0];
        Assert.Equal(GameController.GameState.PrepareThings, game.State);
        Assert.False(game.gameHUD.gameObject.activeSelf);
        Assert.NotEmpty(Play.All<ColorBlocks>());
        Assert.True(home.ballzButton.activeSelf);
        Assert.Equal(1, home.BallzBadgeNumber);
        Assert.Equal("1", home.ballzButton.transform.Find("Badge").Find("Text").GetComponent<Text>().text);
        Assert.True(AdManager.Instance.IsBannerShown);
    }

    [Fact]
    public void StartingTheFirstGameShowsTipsThenTheBallDropsAndItsLandingRunsTheGame()
    {
        var game = Play.Load();
        Play.All<HomePanel>()[0].StartGame();
        Play.Frames(1);
        Assert.Empty(Play.All<HomePanel>());
        Assert.Equal(1, PlayerWarehouse.TotalGamePlayRounds);
        Assert.Single(Play.All<TipsPanel>());
        Assert.False(Play.Ball<Rigidbody>().useGravity);

        // The tap removes the tips and turns gravity on, but the run only starts once the ball
        // touches the road.
        Engine.SetInput(true, null);
        Play.Frames(1);
        Assert.Empty(Play.All<TipsPanel>());
        Assert.True(Play.Ball<Rigidbody>().useGravity);
        Assert.True(game.gameHUD.gameObject.activeSelf);

        Engine.Contact(Play.Ball<Collider>(), Play.All<Collider>().First(c => c.CompareTag("Road")));
        Assert.Equal(GameController.GameState.Gaming, game.State);
        Assert.Equal(game.initPlayerSpeed, game.PlayerSplineSpeed);
        Assert.True(Play.All<ViewsGenerator>()[0].enabled);
        // After 30 frames, one second, the ball is about 10 along the spline, so the starting
        // speed is about 10 per second.
        Play.Frames(30);
        Assert.InRange(game.playerSplineController.AbsolutePosition, 9, 11);
    }

    [Fact]
    public void RoadIsACircleOfControlPointsBackToItsStartWithTheStageMaterial()
    {
        var game = Play.Load();
        var points = game.roadPath.GetComponentsInChildren<CurvySplineSegment>();
        // The 20th control point sits on the first, which closes the road into a loop.
        Assert.Equal(20, points.Length);
        Assert.Equal(points[0].transform.position, points[19].transform.position);
        var road = Play.All<Collider>().First(c => c.CompareTag("Road")).GetComponent<Renderer>();
        Assert.True(road.enabled);
        Assert.Same(Play.All<RoadConfig>()[0].roadMaterial, road.sharedMaterial);
    }

    [Fact]
    public void KeysSteerTheBallSidewaysWithinTheLimit()
    {
        Play.Start();
        Engine.SetInput(false, new[] { KeyCode.D });
        Play.Frames(90);
        // Three seconds of holding a key stop the ball near 2.3 on either side, which is the
        // sideways limit.
        Assert.InRange(Play.Ball<Transform>().localPosition.x, 2.2f, 2.4f);
        Engine.SetInput(false, new[] { KeyCode.A });
        Play.Frames(90);
        Assert.InRange(Play.Ball<Transform>().localPosition.x, -2.4f, -2.2f);
    }

    [Fact]
    public void DoorOfTheBallsColourScoresSpeedsUpAndFades()
    {
        var game = Play.Start();
        // The door counts as the ball's own colour when its name matches the ball's mark.
        var door = Play.All<ColorDoor>().First(d => d.name == Play.Mark());
        Play.Touch(door);
        Assert.Equal(1, game.gameHUD.Score);
        // Each own-colour door adds one point and one unit of speed.
        Assert.Equal(game.initPlayerSpeed + 1, game.PlayerSplineSpeed);
        Play.Frames(20);
        Assert.Equal(0, door.GetComponent<Renderer>().material.GetColor("_TintColor").a);
    }

    [Fact]
    public void BlockDoorEndsTheGame()
    {
        var game = Play.Start();
        Play.Touch(Play.All<BlockDoor>()[0]);
        Assert.Equal(GameController.GameState.GameOver, game.State);
    }

    [Fact]
    public void ExchangeBallGivesItsColourPlaysTheRingAndShrinksTheOthersUntilReset()
    {
        Play.Start();
        // Once a colour is taken, every exchange ball in the group shrinks to zero and further
        // touches change nothing until OnReset restores them.
        var blue = Play.All<ExchangeBall>().First(b => b.name == "Blue");
        var balls = blue.transform.parent.GetComponentsInChildren<ExchangeBall>();
        Play.Touch(blue);
        Assert.Equal("Blue", Play.Mark());
        Assert.Equal(Scene.Blue, Play.Ball<Renderer>().sharedMaterial.GetColor("_EmissionColor"));
        Assert.True(MainGameController.Instance.player.transform.Find("Ring").gameObject.activeSelf);
        Play.Frames(15);
        Assert.All(balls, b => Assert.Equal(Vector3.zero, b.transform.localScale));
        Play.Touch(balls.First(b => b.name == "Red"));
        Assert.Equal("Blue", Play.Mark());

        blue.transform.parent.BroadcastMessage("OnReset");
        Play.Frames(15);
        Assert.All(balls, b => Assert.True(b.exchangable && b.transform.localScale.x == 1));
    }

    [Fact]
    public void BonusDoorRollsAPrizeAndPassingItPaysIt()
    {
        var game = Play.Start();
        var door = Play.All<BonusDoor>()[0];
        // OnReset rolls a new prize, so the door is touched with a fresh roll.
        door.transform.parent.BroadcastMessage("OnReset");
        Play.Touch(door);
        int paid = door.bonusType == BonusDoor.BonusType.Score ? game.gameHUD.Score : PlayerWarehouse.PlayerMoney;
        Assert.Equal(door.bonus, paid);
        // The rolls give either less than 10 or, for score, 20 to 39, so a paid prize is always
        // between 1 and 39.
        Assert.InRange(paid, 1, 39);
        Assert.False(door.transform.Find("QuestionMark").gameObject.activeSelf);
    }

    [Fact]
    public void CoinAddsMoneyAndPlaysItsCollectAnimation()
    {
        Play.Start();
        var coin = Play.All<Coin>()[0];
        Play.Touch(coin);
        Assert.Equal(1, PlayerWarehouse.PlayerMoney);
        Assert.False(coin.transform.Find("Model").gameObject.activeSelf);
        Assert.True(coin.transform.Find("CollectAnim").gameObject.activeSelf);
        // 100 frames, about 3.3 s, give the collect animation time to finish and hide itself.
        Play.Frames(100);
        Assert.False(coin.transform.Find("CollectAnim").gameObject.activeSelf);
    }

    [Fact]
    public void ViewsAreGeneratedAheadOfTheRunningBall()
    {
        var game = Play.Start();
        int before = Play.All<RecycleDistanceItem>().Length;
        Play.Frames(300);
        var views = Play.All<RecycleDistanceItem>();
        Assert.True(views.Length > before);
        // Every view measures its recycling distance from the player's transform.
        Assert.All(views, v => Assert.Same(game.player.transform, v.theObject));
    }

    [Fact]
    public void ScoreAnimationRisesAndHidesAndItsExplosionIsPooled()
    {
        var game = Play.Start();
        game.scoreAdditionAnim.ShowScoreAddtion(3, true);
        Assert.Equal("+3", game.scoreAdditionAnim.GetComponentInChildren<Text>().text);
        // Only one explosion exists; the second call below must reuse it rather than create
        // another.
        var explosion = Play.All<ParticleSystem>().Single();
        Play.Frames(20);
        Assert.False(game.scoreAdditionAnim.gameObject.activeSelf);
        Play.Frames(50);
        Assert.False(explosion.gameObject.activeSelf);
        game.scoreAdditionAnim.ShowScoreAddtion(1, true);
        Assert.Same(explosion, Play.All<ParticleSystem>().Single());
    }

    [Fact]
    public void GameOverStopsTheBallExplodesItInItsColourAndKeepsTheBestScore()
    {
        var game = Play.Start();
        game.gameHUD.AddScore(12);
        game.GameOver();
        Assert.Equal(0, game.playerSplineController.Speed);
        // The best score of 0 is replaced by this run's 12 when the game ends.
        Assert.Equal(12, PlayerWarehouse.BestScoreRecord);
        var sphere = game.player.GetComponentInChildren<PlayerBoomSphereAnim>();
        Play.Frames(1);
        // The ball starts with the red mark, so its explosion is tinted red.
        Assert.Equal(Scene.Red.r, sphere.GetComponent<Renderer>().material.GetColor("_TintColor").r);
        Play.Frames(30);
        Assert.False(sphere.gameObject.activeSelf);
    }

    [Fact]
    public void SkinPanelHidesTheBannerAndAnUnlockedBallSkinBecomesTheBall()
    {
        var game = Play.Load(launches: 2, bestScore: 50);
        var home = Play.All<HomePanel>()[0];
        home.OnClickSkinPanel();
        Assert.True(game.skinPanel.gameObject.activeSelf);
        Assert.False(AdManager.Instance.IsBannerShown);
        // Skin 1 is unlocked at a best score of 50; picking it renames the ball and switches its
        // mark to blue.
        game.skinPanel.BallSkins[1].OnClickItem();
        Assert.Equal("Ocean", game.player.name);
        Assert.Equal("Blue", Play.Mark());
        game.skinPanel.ClosePanel();
        // Trying the new skin clears it from the badge count, so 1 drops to 0.
        Assert.Equal(0, home.BallzBadgeNumber);
        Assert.True(AdManager.Instance.IsBannerShown);
    }
}
