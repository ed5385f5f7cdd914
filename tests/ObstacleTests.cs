/*
 * Tests the hazard and weapon scripts: plasma-gun beams, asteroid and paddle spawners, hit
 * counting on black holes, stars and random paddles, star bouncing, and rotation. Each test loads
 * a scene, places tagged bodies with Game.Body or prefabs with Game.Prefab, touches or hits them
 * through Game helpers, and steps time with Engine. Most results are found by tag with
 * FindGameObjectsWithTag or FindWithTag, so a tag must match for its check to see an object.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The plasma gun, asteroids, obstacles.
public class ObstacleTests
{
    [Fact]
    public void PlasmaGunFiresPairsOfBeamsUpwardFor20Seconds()
    {
        Game.Level("KuiperBelt");
        Game game = new Game();
        // One frame runs first so the scene's scripts start before the gun is collected.
        Engine.Frame();
        game.Collect("PlasmaGun");
        Engine.Run(0.25f);
        GameObject[] beams = GameObject.FindGameObjectsWithTag("PlasmaBeam");
        // After a quarter second there are six beams. They are fired in pairs, and the first pair
        // sits at x -1 and x 1.
        Assert.Equal(6, beams.Length);
        Assert.Equal(new float[] { -1, 1 }, beams.Take(2).Select(b => b.transform.position.x).OrderBy(x => x));
        // A second later the first beam is above -3, so the beams move upward.
        Engine.Run(1);
        Assert.True(beams[0].transform.position.y > -3);
        // Another 25 seconds runs past the 20-second firing window, after which no beam is left.
        Engine.Run(25);
        Assert.Empty(GameObject.FindGameObjectsWithTag("PlasmaBeam"));
    }

    [Fact]
    public void BeamDestroysAnAsteroidForPointsAndTenHitsTakeABlackHoleAStarAndARandomPaddleAwayFor10Seconds()
    {
        Game.Level("ProximaCentauri");
        Game game = new Game();
        // A copy of the player's beam prefab at the origin is used to touch each target.
        GameObject beam = (GameObject)UnityEngine.Object.Instantiate(game.player.plasmaBeam.gameObject, Vector3.zero, Quaternion.identity);
        GameObject asteroid = Game.Body("Asteroid", "Asteroid", 0, 2);
        BlackHole blackHole = Game.Body("Black hole", "BlackHole2", 3, 3).AddComponent<BlackHole>();
        Star star = Game.Body("Star3", "Stars", -3, 3).AddComponent<Star>();
        RandomPaddle paddle = Game.Body("Random paddle", "RandomPaddle4", 0, 3).AddComponent<RandomPaddle>();
        paddle.paddleExplosion = Game.Prefab("Debris", "Debris");
        Engine.Frame();
        // The touch destroys the asteroid, scores 2, leaves an Explosion and starts the beam's
        // explosion sound.
        Game.Touch(beam, asteroid);
        Engine.Frame();
        Assert.Null(GameObject.FindWithTag("Asteroid"));
        Assert.Equal("   Score: 2", game.player.scoreText.text);
        Assert.NotNull(GameObject.FindWithTag("Explosion"));
        Assert.True(beam.GetComponent<PlasmaBeam>().asteroidExplosionSound.isPlaying);

        // Each target is touched ten times. Afterwards each one is hidden and its hitCount is back
        // to 0.
        for (int hit = 0; hit < 10; hit++)
        {
            Game.Touch(beam, blackHole.gameObject);
            Game.Touch(beam, star.gameObject);
            Game.Touch(beam, paddle.gameObject);
        }
        Engine.Frame();
        Assert.All(new MonoBehaviour[] { blackHole, star, paddle }, o => Assert.False(o.gameObject.activeInHierarchy));
        Assert.Equal(0, blackHole.hitCount + star.hitCount + paddle.hitCount);
        // Only the random paddle has an explosion prefab set, so the Debris object comes from it.
        Assert.NotNull(GameObject.FindWithTag("Debris"));
        // After ten seconds all three targets are active again.
        Engine.Run(10);
        Assert.All(new MonoBehaviour[] { blackHole, star, paddle }, o => Assert.True(o.gameObject.activeInHierarchy));
    }

    [Fact]
    public void AsteroidsSpawnAtTheHeightsOfTheirDifficultyUntilStopped()
    {
        // Difficulty 1 is passed in because spawn heights depend on the difficulty.
        Game.Level("KuiperBelt", 1);
        SpawnAsteroids spawner = new GameObject("Asteroid spawner").AddComponent<SpawnAsteroids>();
        spawner.gameCamera = Game.camera;
        spawner.asteroids = Enumerable.Range(0, 5).Select(i => Game.Prefab("Asteroid", "Asteroid").transform).ToArray();
        // No asteroid appears in the first five seconds.
        Engine.Run(5);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Asteroid"));
        Engine.Run(40);
        GameObject[] asteroids = GameObject.FindGameObjectsWithTag("Asteroid");
        // Rounded to three places, the only heights seen are -0.5, 1.3 and 2.
        Assert.Equal(new[] { -0.5, 1.3, 2 }, asteroids.Select(a => Math.Round(a.transform.position.y, 3)).Distinct().OrderBy(y => y));
        // After stopping, ten more seconds add no asteroid.
        spawner.StopAsteroidSpawns();
        Engine.Run(10);
        Assert.Equal(asteroids.Length, GameObject.FindGameObjectsWithTag("Asteroid").Length);
    }

    [Fact]
    public void RandomPaddleIsPushedSidewaysAndSpawnPaddlesShowsOneEvery5Seconds()
    {
        Game.Level("RandomPaddles");
        new Game();
        // Four paddles sit at (0, 3) with tags RandomPaddle1 to RandomPaddle4, and only the first
        // gets the RandomPaddle script.
        GameObject[] paddles = Enumerable.Range(1, 4).Select(i => Game.Body("Paddle" + i, "RandomPaddle" + i, 0, 3)).ToArray();
        paddles[0].AddComponent<RandomPaddle>();
        Game.Set(new GameObject("Paddle spawner").AddComponent<SpawnPaddles>(),
            ("paddle1", paddles[0]), ("paddle2", paddles[1]), ("paddle3", paddles[2]), ("paddle4", paddles[3]));
        Engine.Frame();
        // On its first frame RandomPaddle sets a sideways speed of 4000 in one direction or the
        // other, so only the size is checked.
        Assert.Equal(4000, Math.Abs(paddles[0].GetComponent<Rigidbody2D>().velocity.x));
        // Eight rounds of hiding all four paddles and waiting five seconds must each leave exactly
        // one paddle shown.
        for (int spawn = 0; spawn < 8; spawn++)
        {
            foreach (GameObject paddle in paddles)
                paddle.SetActive(false);
            Engine.Run(5);
            Assert.Single(paddles, p => p.activeInHierarchy);
        }
    }

    [Fact]
    public void StarBouncesOffTheWallsAndPulsesWhenTheBallHitsIt()
    {
        Game.Level("VSCanisMajoris");
        GameObject star = Game.Body("Star1", "Stars", 0, 3);
        Animator animator = star.AddComponent<Animator>();
        RuntimeAnimatorController pulse = new RuntimeAnimatorController();
        Game.Set(star.AddComponent<Star>(), ("pulseController", pulse));
        Rigidbody2D body = star.GetComponent<Rigidbody2D>();
        // A LeftWall hit gives an x velocity of 0.2, and a TopWall hit gives a y velocity of -0.2.
        Game.Hit(star, Game.Body("Wall", "LeftWall", -8, 3));
        Assert.Equal(0.2, body.velocity.x, 3);
        Game.Hit(star, Game.Body("Wall", "TopWall", 0, 5));
        Assert.Equal(-0.2, body.velocity.y, 3);
        // A Ball hit assigns the pulse controller, which is removed again 1.32 seconds later.
        Game.Hit(star, Game.Body("Ball", "Ball", 0, 2));
        Assert.Same(pulse, animator.runtimeAnimatorController);
        Engine.Run(1.32f);
        Assert.Null(animator.runtimeAnimatorController);
    }

    [Fact]
    public void RotationSpinsAtItsSpeed()
    {
        Game.Level("EagleNebula");
        Rotation rotation = Game.Body("Nebula", "Untagged", 0, 0).AddComponent<Rotation>();
        rotation.rotationSpeed = 90;
        Engine.Run(1);
        // At 90 degrees per second for one second the body turns 90 degrees about z, and the
        // quaternion's z is sin(45°) ≈ 0.707.
        Assert.Equal(Math.Sin(Math.PI / 4), rotation.transform.rotation.z, 3);
    }
}
