/*
 * Tests survival mode, in which SurvivalModeTrolls steps through timed troll phases. These phases
 * switch an asteroid spawner on and off, push the paddle around, copy the ball, show an effector
 * and a black hole, and record counters in PlayerPrefs. The constructor builds one fresh scene for
 * each test, and the player is given the trolls only after the Game exists.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Survival mode.
public class SurvivalTests
{
    readonly SurvivalModeTrolls trolls;
    readonly GameObject blackHole, effector;
    readonly Game game;

    // The trolls (with their disabled asteroid spawner) come before the player, whose Start reads their barrier.
    public SurvivalTests()
    {
        Game.Level("SurvivalMode");
        Game.Body("Barrier", "Barrier", 0, -5);
        GameObject trollsObject = new GameObject("Trolls");
        SpawnAsteroids spawner = trollsObject.AddComponent<SpawnAsteroids>();
        // The spawner starts disabled because the first troll phase turns it on.
        spawner.enabled = false;
        spawner.gameCamera = Game.camera;
        // With spawnStart at 0.5, the first asteroid comes half a second after the spawner is
        // enabled.
        spawner.spawnStart = 0.5f;
        spawner.asteroids = Enumerable.Range(0, 5).Select(i => Game.Prefab("Asteroid", "Asteroid").transform).ToArray();
        trolls = trollsObject.AddComponent<SurvivalModeTrolls>();
        blackHole = Game.Body("Black hole", "BlackHole1", 3, -3);
        effector = Game.Body("Effector", "Untagged", -3, 0);
        blackHole.SetActive(false);
        effector.SetActive(false);
        // The first troll comes at 2 seconds, and each troll lasts 1 second.
        Game.Set(trolls, ("trollWaitStart", 2f), ("trollingTime", 1f));
        trolls.blackHoles = new[] { blackHole };
        trolls.effector = new[] { effector };
        trolls.effectorSpawnEffect = Game.Prefab("Spawn effect", "Untagged");
        game = new Game();
        Game.Set(game.player, ("survivalTrolls", trolls));
    }

    [Fact]
    public void TrollsComeInTurnOverAndOverAndAreCounted()
    {
        // At 2.1 seconds the first troll has started: the spawner is on and the counter is 1.
        Engine.Run(2.1f);
        Assert.True(trolls.GetComponent<SpawnAsteroids>().enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("TrollsSurpassedInSurvival"));
        Engine.Run(1);
        // One second later the spawner is off again, and exactly one asteroid has come.
        Assert.False(trolls.GetComponent<SpawnAsteroids>().enabled);
        Assert.Single(GameObject.FindGameObjectsWithTag("Asteroid"));
        Engine.Run(2);
        Assert.True(trolls.messWithPlayerPosition);
        Engine.Run(4);
        // The ball copy made by a later phase is kept so the test can check later that it is gone.
        GameObject copy = GameObject.FindGameObjectsWithTag("Ball").Single(b => b != game.ballObject);
        Engine.Run(2);
        Assert.True(effector.activeInHierarchy);
        Engine.Run(2);
        Assert.True(blackHole.activeInHierarchy);
        // During the black-hole phase the ball is fully transparent and its first child is hidden.
        Assert.Equal(0, game.ballObject.GetComponent<SpriteRenderer>().color.a);
        Assert.False(game.ballObject.transform.GetChild(0).gameObject.activeInHierarchy);
        Assert.Equal(6, PlayerPrefs.GetInt("TrollsSurpassedInSurvival"));
        // The longest survival time recorded at this point is 14.
        Assert.Equal(14, PlayerPrefs.GetInt("LongestTimeInSurvival"));
        Engine.Run(1);
        Assert.True(game.ballObject.GetComponent<Rigidbody2D>().velocity.x > 0); // bent toward the black hole
        Engine.Run(1);
        Assert.Equal(7, PlayerPrefs.GetInt("TrollsSurpassedInSurvival"));
        // Each 13 s round brings its asteroid; the copy goes 60 s after it came, and the ball in play stays.
        Engine.Run(54);
        // After 54 more seconds, six asteroids exist in total.
        Assert.Equal(6, GameObject.FindGameObjectsWithTag("Asteroid").Length);
        Assert.False(copy.activeInHierarchy);
        Assert.True(game.ballObject.activeInHierarchy);
    }

    [Fact]
    public void EachHitPutsThePaddleBackAndEveryOtherHitPushesItUpWhileTrolled()
    {
        Engine.Frame();
        // The paddle is lifted to -2. A hit puts it back at -4 and records 2 as the highest score.
        game.paddle.transform.position = new Vector3(0, -2, 0);
        Game.Hit(game.paddle, game.ballObject);
        Assert.Equal(-4, game.paddle.transform.position.y);
        Assert.Equal(2, PlayerPrefs.GetInt("HighestScoreInSurvival"));
        // While trolled, the next hit pushes the paddle above 5 and the hit after it returns the
        // paddle to -4.
        trolls.messWithPlayerPosition = true;
        Game.Hit(game.paddle, game.ballObject);
        Engine.Frame();
        Assert.True(game.paddle.transform.position.y > 5);
        Game.Hit(game.paddle, game.ballObject);
        Engine.Frame();
        Assert.Equal(-4, game.paddle.transform.position.y);
        game.Collect("PlusFive");
        game.Collect("GrowBall");
        // Each collected power-up adds one to the survival count.
        Assert.Equal(2, PlayerPrefs.GetInt("PowerupsCollectedInSurvival"));
    }
}
