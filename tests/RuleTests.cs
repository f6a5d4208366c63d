/*
 * Unit tests that drive the game through the Play, Engine and Scene helpers. Each test loads or
 * starts a game, steps frames, feeds key input or simulated touches, then asserts on state, score,
 * speed or positions. Several tests broadcast OnReset to a door's or coin's parent and sample the
 * result many times, so random placement and prize rolls are checked as sets of outcomes rather
 * than single values. The Rolls helper collects those samples for the weighted-prize test.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules, branches and error paths the jobs rest on.
public class RuleTests
{
    [Fact]
    public void FirstLaunchHasNoSkinsButtonNorBannerAndAutoStartPlaysByItself()
    {
        Play.Load();
        Assert.False(Play.All<HomePanel>()[0].ballzButton.activeSelf);
        Assert.False(AdManager.Instance.IsBannerShown);

        // autoStart is set before the second load, and the last assertion expects the load to
        // clear it, so it acts as a one-shot flag.
        HomePanel.autoStart = true;
        Play.Load(launches: 2);
        Assert.Empty(Play.All<HomePanel>());
        Assert.Empty(Play.All<TipsPanel>());
        Assert.True(Play.Ball<Rigidbody>().useGravity);
        Assert.False(HomePanel.autoStart);
    }

    [Fact]
    public void PlayerIsReadyOnlyFromPrepareThingsAndTheGameEndsOnlyWhileGaming()
    {
        var game = Play.Load();
        // Calling GameOver before SetPlayerReady must leave the state in PrepareThings, so the
        // game can only end from Gaming.
        game.GameOver();
        Assert.Equal(GameController.GameState.PrepareThings, game.State);
        game.SetPlayerReady();
        Assert.Equal(GameController.GameState.Gaming, game.State);
        game.GameOver();
        // Once the game has ended, SetPlayerReady no longer changes the state, and spline speed is
        // expected to be zero.
        game.SetPlayerReady();
        Assert.Equal(GameController.GameState.GameOver, game.State);
        Assert.Equal(0, game.PlayerSplineSpeed);
    }

    [Fact]
    public void SwitchModeFlipsTheSideAndSpeedsUpOnAKey()
    {
        var game = Play.Start();
        var movement = Play.Ball<PlayerMovement>();
        Scene.Set(movement, "switchMode", true);
        // Ten idle frames come before each key press. The first press sets the offset to 1.5 and
        // raises speed by 1 over initPlayerSpeed. The second press flips the offset to -1.5.
        Play.Frames(10);
        Engine.SetInput(true, null);
        Play.Frames(1);
        Assert.Equal(1.5f, movement.deltaXToSplineController);
        Assert.Equal(game.initPlayerSpeed + 1, game.PlayerSplineSpeed);
        Play.Frames(10);
        Engine.SetInput(true, null);
        Play.Frames(1);
        Assert.Equal(-1.5f, movement.deltaXToSplineController);
    }

    [Fact]
    public void BallSpinsWithItsSpeedAndNothingMovesAfterGameOver()
    {
        var game = Play.Start();
        var ball = Play.Ball<Transform>();
        Play.Frames(1);
        float spin = ball.localEulerAngles.x;
        Play.Frames(1);
        // This is the rotation per frame at the initial speed. Doubling the speed must double the
        // next frame's rotation, compared to three decimal places.
        spin = ball.localEulerAngles.x - spin;
        game.PlayerSplineSpeed = game.initPlayerSpeed * 2;
        float before = ball.localEulerAngles.x;
        Play.Frames(1);
        Assert.Equal(2 * spin, ball.localEulerAngles.x - before, 3);

        game.GameOver();
        Vector3 position = ball.position;
        // Holding D for 30 frames after GameOver must not move the ball at all.
        Engine.SetInput(false, new[] { KeyCode.D });
        Play.Frames(30);
        Assert.Equal(position, ball.position);
    }

    [Fact]
    public void CentreHitsGrowAComboAndAPlainHitResetsIt()
    {
        var game = Play.Start();
        var doors = Play.All<ColorDoor>().Where(d => d.name == Play.Mark()).ToArray();
        Play.Touch(doors[0].GetComponentInChildren<DoorCenter>());
        Play.Touch(doors[1].GetComponentInChildren<DoorCenter>());
        // The first centre hit scores 1 and the second scores 2, which makes 3. Speed rises by one
        // for each centre hit.
        Assert.Equal(1 + 2, game.gameHUD.Score);
        Assert.Equal(game.initPlayerSpeed + 2, game.PlayerSplineSpeed);
        // Touching a door that was already passed leaves the score at 3.
        Play.Touch(doors[1]);
        Assert.Equal(3, game.gameHUD.Score);

        // After OnReset the door counts again. A plain hit adds 1, making 4, and speed drops back
        // to initPlayerSpeed + 1, so the combo gain is lost.
        doors[0].transform.parent.BroadcastMessage("OnReset");
        Play.Touch(doors[0]);
        Assert.Equal(3 + 1, game.gameHUD.Score);
        Assert.Equal(game.initPlayerSpeed + 1, game.PlayerSplineSpeed);
    }

    [Fact]
    public void DoorOfAnotherColourEndsTheGameAndResetsShuffleTheDoors()
    {
        var game = Play.Start();
        var door = Play.All<ColorDoor>().First(d => d.name != Play.Mark());
        var places = new HashSet<float>();
        // Twenty resets are expected to place a door of another colour only at x = -1.2 or 1.2,
        // and to use both places.
        for (int i = 0; i < 20; i++)
        {
            door.transform.parent.BroadcastMessage("OnReset");
            places.Add(door.transform.localPosition.x);
        }
        Assert.Equal(new[] { -1.2f, 1.2f }, places.OrderBy(x => x));

        // Touching it ends the game without adding any score.
        Play.Touch(door);
        Assert.Equal(GameController.GameState.GameOver, game.State);
        Assert.Equal(0, game.gameHUD.Score);
    }

    [Fact]
    public void BonusHandlersActOnlyOnTheirOwnType()
    {
        var game = Play.Start();
        var door = Play.All<BonusDoor>()[0];
        // After each reset, the door is given bonus 7 and touched twice. Totals of exactly 7 money
        // and 7 score show that each handler pays once per reset and ignores the other types.
        foreach (var type in new[] { BonusDoor.BonusType.Money, BonusDoor.BonusType.Score, BonusDoor.BonusType.GameOver })
        {
            door.transform.parent.BroadcastMessage("OnReset");
            door.bonusType = type;
            door.bonus = 7;
            Play.Touch(door);
            Play.Touch(door);
        }
        Assert.Equal(7, PlayerWarehouse.PlayerMoney);
        Assert.Equal(7, game.gameHUD.Score);
        Assert.Equal(GameController.GameState.GameOver, game.State);
    }

    [Fact]
    public void BonusRollsGiveOnlyThePrizesTheirWeightsAllow()
    {
        var game = Play.Start();
        var rolls = Rolls();
        Assert.DoesNotContain(rolls, r => r.Key == BonusDoor.BonusType.GameOver);
        // With no best score, no roll is GameOver. A roll below 10 is allowed for any type, and
        // only Score may also roll 20 to 39.
        Assert.All(rolls, r => Assert.True(r.Value < 10 || r.Key == BonusDoor.BonusType.Score && r.Value >= 20 && r.Value < 40));

        // At score 300, a best score of 100 still yields no GameOver in 200 rolls, but a best
        // score of 101 yields at least one.
        game = Play.Start(launches: 2, bestScore: 100);
        game.gameHUD.AddScore(300);
        Assert.DoesNotContain(Rolls(), r => r.Key == BonusDoor.BonusType.GameOver);

        game = Play.Start(launches: 2, bestScore: 101);
        game.gameHUD.AddScore(300);
        Assert.Contains(Rolls(), r => r.Key == BonusDoor.BonusType.GameOver);
    }

    private static List<KeyValuePair<BonusDoor.BonusType, int>> Rolls()
    {
        var door = Play.All<BonusDoor>()[0];
        var rolls = new List<KeyValuePair<BonusDoor.BonusType, int>>();
        // Resets the same first bonus door 200 times, recording the type and amount rolled each
        // time.
        for (int i = 0; i < 200; i++)
        {
            door.transform.parent.BroadcastMessage("OnReset");
            rolls.Add(new KeyValuePair<BonusDoor.BonusType, int>(door.bonusType, door.bonus));
        }
        return rolls;
    }

    [Fact]
    public void CoinLinePlacesItsCoinAtRandomAndACoinFollowsItsTarget()
    {
        var game = Play.Start();
        var coin = Play.All<Coin>()[0];
        var places = new HashSet<float>();
        for (int i = 0; i < 5; i++)
        {
            coin.transform.parent.BroadcastMessage("OnReset");
            places.Add(coin.transform.localPosition.x);
        }
        // Five resets must give five distinct x positions, all within -2 to 2.
        Assert.Equal(5, places.Count);
        Assert.All(places, x => Assert.InRange(x, -2, 2));

        float distance = Vector3.Distance(coin.transform.position, game.player.transform.position);
        coin.StartFollow(game.player.transform);
        Play.Frames(10);
        // After ten frames of following the player, the coin must have closed more than half of
        // the starting gap.
        Assert.True(Vector3.Distance(coin.transform.position, game.player.transform.position) < distance / 2);
    }

    [Fact]
    public void InactiveViewsAreReusedAndResetAndFarOnesDeactivated()
    {
        Play.Start();
        var coin = Play.All<Coin>()[0];
        var line = coin.transform.parent.gameObject;
        // The coin is collected and its line is hidden. Up to 3000 frames are stepped until the
        // line comes back, which must not create a second CoinLine and must re-enable the coin's
        // collider.
        Play.Touch(coin);
        line.SetActive(false);
        for (int i = 0; i < 3000 && !line.activeSelf; i++)
        {
            Play.Frames(1);
        }
        Assert.Single(Play.All<CoinLine>());
        Assert.True(line.activeSelf && coin.GetComponent<Collider>().enabled);

        // A line placed 300 units behind the player must be deactivated within 31 frames.
        line.transform.position = MainGameController.Instance.player.transform.position + new Vector3(0, 0, -300);
        Play.Frames(31);
        Assert.False(line.activeSelf);
    }

    [Fact]
    public void LockedSkinCannotBeSelectedAndTheBadgeCountsUnlockedSkinsNotTried()
    {
        var game = Play.Load(launches: 2);
        game.skinPanel.ShowPanel(null);
        // With no best score, clicking the second skin leaves the mark on Red and the badge at 0.
        // With a best score of 100, the badge counts two skins.
        game.skinPanel.BallSkins[1].OnClickItem();
        Assert.Equal("Red", Play.Mark());
        Assert.Equal(0, Play.All<HomePanel>()[0].BallzBadgeNumber);

        Play.Load(launches: 2, bestScore: 100);
        Assert.Equal(2, Play.All<HomePanel>()[0].BallzBadgeNumber);
    }
}
