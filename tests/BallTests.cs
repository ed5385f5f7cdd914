/*
 * Each test builds a fresh level with Game.Level and then Game, and checks the ball's serve, the
 * ball and enemy power-ups, black-hole pull and ClearField. Time moves only through Engine.Run and
 * Engine.Frame, at a fixed 0.02 s per frame, so Run(1.1f) is 55 frames. The waits are set just
 * before and just past the length being checked, as with 9.9 and 10.1 or 15.1. A power-up arrives
 * through Game.Collect, which sends OnTriggerEnter2D to the paddle from a new body tagged with
 * that power-up's name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The ball, the enemy paddle, and the power-ups that change them for a while.
public class BallTests
{
    /// <summary>
    /// Difficulty 4 is set. After 45 frames (0.9 s) the ball must still be at rest, and after 10
    /// more (1.1 s) it must be moving downward at 30.
    /// </summary>
    [Fact]
    public void BallIsServedAtItsDifficultySpeed()
    {
        Game.Level("KuiperBelt", 4);
        Game game = new Game();
        Rigidbody2D ballBody = game.ballObject.GetComponent<Rigidbody2D>();
        Engine.Run(0.9f);
        Assert.Equal(0, ballBody.velocity.magnitude);
        Engine.Run(0.2f);
        Assert.Equal(30, ballBody.velocity.magnitude, 3);
        Assert.True(ballBody.velocity.y < 0);
    }

    [Fact]
    public void SlowBallSpeedUpBallAndGrowBallLastAWhile()
    {
        Game.Level("KuiperBelt", 1);
        Game game = new Game();
        Rigidbody2D ballBody = game.ballObject.GetComponent<Rigidbody2D>();
        // Waiting 1.1 s gets the ball served first, the same wait at which the serve test sees it
        // moving.
        Engine.Run(1.1f);
        game.Collect("SlowBall");
        Engine.Frame();
        Assert.Equal(10, ballBody.velocity.magnitude, 3);
        // This runs 755 frames, just past 15 s, and then expects the served speed of 20 again.
        Engine.Run(15.1f);
        Assert.Equal(20, ballBody.velocity.magnitude, 3);
        game.Collect("SpeedUpBall");
        Engine.Frame();
        Assert.Equal(35, ballBody.velocity.magnitude, 3);
        Engine.Run(15.1f);
        Assert.Equal(20, ballBody.velocity.magnitude, 3);
        game.Collect("GrowBall");
        Assert.Equal(4, game.ballObject.transform.localScale.x);
        Engine.Run(10.1f);
        Assert.Equal(1, game.ballObject.transform.localScale.x);
    }

    [Fact]
    public void BallIsPulledTowardActiveBlackHolesAndCanBeDestroyed()
    {
        Game.Level("ProximaCentauri");
        GameObject blackHole = Game.Body("Black hole", "BlackHole1", 5, 0);
        blackHole.AddComponent<BlackHole>();
        // The black hole is added before Game, so the ball's behaviours and the hole's start in
        // the same first frame.
        Game game = new Game();
        Rigidbody2D ballBody = game.ballObject.GetComponent<Rigidbody2D>();
        Engine.Run(1.1f);
        Vector2 before = ballBody.velocity;
        Engine.Frame();
        Assert.True(ballBody.velocity.x > before.x);
        // The pull must raise x toward the hole at (5, 0), yet leave the speed at 15.
        Assert.Equal(15, ballBody.velocity.magnitude, 3);
        blackHole.SetActive(false);
        before = ballBody.velocity;
        // An inactive object's behaviours get no FixedUpdate or Update, and tag searches skip it.
        Engine.Frame();
        Assert.Equal(before.x, ballBody.velocity.x);

        game.ball.DestroyBall();
        // Destroy removes objects only at the end of a frame, so one Frame must run before the
        // search.
        Engine.Frame();
        Assert.Null(GameObject.FindWithTag("Ball"));
    }

    [Fact]
    public void EnemyFollowsTheBallAndItsPowerUpsFreezeSlowAndInvertItForAWhile()
    {
        Game.Level("NearingUrAnus");
        Game game = new Game();
        EnemyAI enemy = Game.Body("Enemy", "Enemy", -4, 4).AddComponent<EnemyAI>();
        Engine.Frame();
        // One frame's step is 4 × 0.9 × 0.02 = 0.072 to the right of -4, and 0.9 is the
        // movementSpeed that the later checks treat as normal.
        Assert.Equal(-4 + 4 * 0.9 * 0.02, enemy.transform.position.x, 4);
        game.Collect("FreezeEnemy");
        float frozenAt = enemy.transform.position.x;
        // Together with the next Run(0.2f), this brackets the end of the freeze between 9.9 and
        // 10.1 s.
        Engine.Run(9.9f);
        Assert.Equal(frozenAt, enemy.transform.position.x);
        Engine.Run(0.2f);
        Assert.True(enemy.transform.position.x > frozenAt);
        game.Collect("SlowEnemy");
        Assert.Equal(0.3f, enemy.movementSpeed);
        Engine.Run(10.1f);
        Assert.Equal(0.9f, enemy.movementSpeed);
        game.Collect("InvertEnemy");
        float before = enemy.transform.position.x;
        Engine.Frame();
        Assert.True(enemy.transform.position.x < before);
        // After 5 s the speed must be back at 0.9.
        Engine.Run(5);
        Assert.Equal(0.9f, enemy.movementSpeed);
    }

    [Fact]
    public void ClearFieldDestroysTheAsteroidsForPointsClearsTheStarsAndFlashes()
    {
        Game.Level("VSCanisMajoris");
        Game game = new Game();
        Game.Body("Asteroid", "Asteroid", 2, 2);
        Game.Body("Asteroid", "Asteroid", -2, 2);
        GameObject star = Game.Body("Star1", "Stars", 0, 3);
        // This Frame gives Awake and Start to the behaviours that Game added before the power-up
        // arrives.
        Engine.Frame();
        game.Collect("ClearField");
        Engine.Frame();
        Assert.Empty(GameObject.FindGameObjectsWithTag("Asteroid"));
        // Two asteroids must score 4, with the three leading spaces kept exactly.
        Assert.Equal("   Score: 4", game.player.scoreText.text);
        Assert.False(star.activeInHierarchy);
        // A clone of the Flash prefab does not carry the prefab's asset flag, so it is active and
        // found, while the prefab itself stays hidden.
        Assert.NotNull(GameObject.FindWithTag("Flash"));
    }

    // BlackHole3 is away, as ten beam hits leave it, and ClearField comes twice.
    [Fact]
    public void ClearFieldTakesTheBlackHolesAwayFor10Seconds()
    {
        Game.Level("ProximaCentauri");
        Game game = new Game();
        GameObject[] blackHoles = Enumerable.Range(1, 4).Select(i => Game.Body("Black hole", "BlackHole" + i, i, 3)).ToArray();
        // BlackHole3 starts inactive, so the final check shows that ClearField's return of the
        // black holes leaves it inactive.
        blackHoles[2].SetActive(false);
        Engine.Frame();
        game.Collect("ClearField");
        game.Collect("ClearField");
        Assert.All(blackHoles, b => Assert.False(b.activeInHierarchy));
        Engine.Run(10.1f);
        Assert.Equal(new[] { true, true, false, true }, blackHoles.Select(b => b.activeInHierarchy));
    }

    [Fact]
    public void GrowPlayerGrowsThePaddleFor15Seconds()
    {
        Game.Level("KuiperBelt");
        Game game = new Game();
        Engine.Frame();
        game.Collect("GrowPlayer");
        Engine.Run(2);
        // These are checked to one decimal.
        Assert.Equal(3, game.paddle.transform.localScale.x, 1);
        Assert.Equal(2, game.paddle.transform.localScale.y, 1);
        Engine.Run(14);
        // Run(14) brings the total to 16 s, past 15, when x must be back at 1.6.
        Assert.Equal(1.6f, game.paddle.transform.localScale.x);
    }
}
