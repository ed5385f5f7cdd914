/*
 * Tests the player's paddle: pointer following, mirrored and fading variants, heat from the ball,
 * scoring by difficulty, lives, and power-up collection. A Game instance provides the paddle,
 * ball, player and UI. Input.mousePosition, Game.Hit and game.Collect drive them while Engine
 * steps frames. Results are read from labels, positions, audio play state and PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Paddle control, scoring, lives, power-ups on the paddle.
public class PlayerTests
{
    /// <summary>
    /// Pointer position used by the tests; only its x of 600 matters for the paddle.
    /// </summary>
    static Vector3 ScreenX600 = new Vector3(600, 240, 0);
    /// <summary>
    /// Expected world x for that pointer, compared to three decimal places.
    /// </summary>
    const double WorldX600 = 4.167;

    [Fact]
    public void PaddleFollowsThePointerAndInvertedPlayerMirrorsIt()
    {
        Game.Level("KuiperBelt");
        Game game = new Game();
        // A second paddle with its own PlayerMovement shows the script moves whatever object it is
        // on.
        GameObject other = Game.Body("Paddle", "Untagged", 0, -4);
        other.AddComponent<PlayerMovement>();
        Input.mousePosition = ScreenX600;
        Engine.Frame();
        Assert.Equal(WorldX600, game.paddle.transform.position.x, 3);
        // The pointer's y is ignored, so the paddle stays at -4.
        Assert.Equal(-4, game.paddle.transform.position.y);
        Assert.Equal(WorldX600, other.transform.position.x, 3);

        Game.Level("InvertedPlayer");
        game = new Game();
        // With randVal 1 the inverted level mirrors the pointer, so x becomes negative.
        game.player.randVal = 1;
        Input.mousePosition = ScreenX600;
        Engine.Frame();
        Assert.Equal(-WorldX600, game.paddle.transform.position.x, 3);
    }

    [Fact]
    public void HeatedBallSetsThePaddleOnFireAndItHoldsWhileItBurns()
    {
        Game.Level("VSCanisMajoris");
        Game game = new Game();
        game.ball.isHeated = true;
        Engine.Frame();
        // A hit from a heated ball lights the fire. For 1.2 seconds the paddle ignores the pointer
        // and stays at x 0.
        Game.Hit(game.paddle, game.ballObject);
        Input.mousePosition = ScreenX600;
        Engine.Run(1.2f);
        Assert.True(game.fire.activeInHierarchy);
        Assert.Equal(0, game.paddle.transform.position.x);
        // By 1.4 seconds in total the fire is out and the paddle has moved to the pointer.
        Engine.Run(0.2f);
        Assert.False(game.fire.activeInHierarchy);
        Assert.Equal(WorldX600, game.paddle.transform.position.x, 3);
    }

    [Fact]
    public void DisappearingPlayerFadesOutWithItsPulseAndBackIn()
    {
        Game.Level("DisappearingPlayer");
        Game game = new Game();
        GameObject pulse = game.paddle.transform.FindChild("PulseObject").gameObject;
        // randVal 1 starts the fade: half a second later alpha is 0.5 and the pulse is shown.
        game.player.randVal = 1;
        Engine.Run(0.5f);
        Assert.Equal(0.5, game.paddle.GetComponent<Renderer>().material.color.a, 3);
        Assert.True(pulse.activeInHierarchy);
        // randVal 0 restores full alpha and hides the pulse within one frame.
        game.player.randVal = 0;
        Engine.Frame();
        Assert.Equal(1, game.paddle.GetComponent<Renderer>().material.color.a);
        Assert.False(pulse.activeInHierarchy);
    }

    /// <summary>
    /// Two hits score 2, 4, 8 or 20 for difficulties 1 to 4, so one hit is worth 1, 2, 4 or 10.
    /// </summary>
    [Theory]
    [InlineData(1, "   Score: 2")]
    [InlineData(2, "   Score: 4")]
    [InlineData(3, "   Score: 8")]
    [InlineData(4, "   Score: 20")]
    public void TwoBallHitsScoreByDifficulty(int difficulty, string score)
    {
        Game.Level("KuiperBelt", difficulty);
        Game game = new Game();
        Engine.Frame();
        Game.Hit(game.paddle, game.ballObject);
        Game.Hit(game.paddle, game.ballObject);
        Assert.Equal(score, game.player.scoreText.text);
    }

    [Fact]
    public void NearingUrAnusScoresNothingAndHitsVibrateOnlyWhenToggled()
    {
        Game.Level("NearingUrAnus");
        Game game = new Game();
        Engine.Frame();
        // In this level a hit with Toggle off prints nothing and leaves the score label empty.
        Assert.Equal("", Game.Printed(() => Game.Hit(game.paddle, game.ballObject)));
        Assert.Equal("", game.player.scoreText.text);
        PlayerPrefs.SetInt("Toggle", 1);
        Assert.Equal("Vibrate", Game.Printed(() => Game.Hit(game.paddle, game.ballObject)).Trim());
    }

    [Fact]
    public void MissedBallCostsALifeAndTheFifthMissLoadsTheMenu()
    {
        Game.Level("KuiperBelt");
        Game game = new Game();
        Engine.Frame();
        // There are five lives at the start. Each drop to y -6 costs one and puts the ball back at
        // y 0, except the fifth, which loads Menu and leaves the ball where it fell.
        Assert.Equal(" :5", game.ball.lifeText.text);
        for (int miss = 1; miss <= 5; miss++)
        {
            Assert.Equal("KuiperBelt", Application.loadedLevelName);
            game.ballObject.transform.position = new Vector3(0, -6, 0);
            Engine.Frame();
            Assert.Equal(" :" + (5 - miss), game.ball.lifeText.text);
            Assert.Equal(miss < 5 ? 0 : -6, game.ballObject.transform.position.y);
        }
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void BonusLivesAreGivenOnceAndPlusOneLifeAddsOne()
    {
        Game.Level("KuiperBelt");
        // The reward is stored before the Game is built. It turns 5 lives into 8, and then the key
        // is deleted so the reward is given only once.
        PlayerPrefs.SetInt("BonusLivesRewardAmount", 3);
        Game game = new Game();
        Engine.Frame();
        Assert.Equal(" :8", game.ball.lifeText.text);
        game.Collect("PlusOneLife");
        Assert.Equal(" :9", game.ball.lifeText.text);
        Assert.False(PlayerPrefs.HasKey("BonusLivesRewardAmount"));
    }

    [Theory]
    [InlineData("PlusFive", 0)]
    [InlineData("ClearField", 1)]
    [InlineData("GrowPlayer", 2)]
    [InlineData("PlasmaGun", 3)]
    [InlineData("GrowBall", 4)]
    [InlineData("PlusOneLife", 5)]
    [InlineData("ExtraTime", 6)]
    [InlineData("SlowBall", 7)]
    public void EachPowerUpPlaysItsSoundAndItsName(string powerUp, int name)
    {
        Game.Level("KuiperBelt");
        Game game = new Game();
        Engine.Frame();
        game.Collect(powerUp);
        Assert.True(game.powerUpAudio.isPlaying);
        // Exactly one of the eight name clips plays, and the index is given for each power-up.
        Assert.Equal(new[] { name }, Enumerable.Range(0, 8).Where(i => game.powerUpNames[i].isPlaying));
    }

    [Fact]
    public void PlusFiveAndExtraTimeAddToTheScoreAndTheTime()
    {
        Game.Level("KuiperBelt");
        Game game = new Game();
        Engine.Frame();
        game.Collect("PlusFive");
        Assert.Equal("   Score: 5", game.player.scoreText.text);
        game.Collect("ExtraTime");
        // The added time shows after one frame, and the label reads 1010.
        Engine.Frame();
        Assert.Equal("   Time: 1010", game.timeText.text);
    }
}
