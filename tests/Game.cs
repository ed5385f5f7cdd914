using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The tests share the engine's static scene: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The host's part for the tests: a level's scene built as loading it would, then the paddle and the ball
// joined as the levels join them.
sealed class Game
{
    public static Camera camera;
    public readonly GameObject paddle, ballObject, fire;
    public readonly Player player;
    public readonly Ball ball;
    public readonly LevelSetup levelSetup;
    public readonly UnityEngine.UI.Text timeText = Text();
    public readonly AudioSource powerUpAudio;
    public readonly AudioSource[] powerUpNames = new AudioSource[8];

    // An empty level named name with the main camera at the origin, fresh preferences, a fixed random seed and
    // the pointer at the screen's centre.
    public static void Level(string name, int difficulty = 2)
    {
        // Clears the scene and the frame count, so Time.time restarts at 0 for each test.
        Engine.Reset(name);
        PlayerPrefs.DeleteAll();
        // With a fixed seed every Random.Range sequence repeats from run to run, which checks on
        // spawned positions rely on.
        UnityEngine.Random.InitState(1);
        PlayerPrefs.SetInt("Difficulty", difficulty);
        // 400, 240 is half of the stub screen's 800 × 480.
        Input.mousePosition = new Vector3(400, 240, 0);
        camera = Body("Main Camera", "MainCamera", 0, 0).AddComponent<Camera>();
        // Bodies sit at z = 0, 10 units in front of the camera.
        camera.transform.position = new Vector3(0, 0, -10);
    }

    public Game()
    {
        ballObject = Body("Ball", "Ball", 0, 0);
        ballObject.GetComponent<Rigidbody2D>().isKinematic = true;
        Body("Trail", "Untagged", 0, 0).transform.SetParent(ballObject.transform);
        ball = ballObject.AddComponent<Ball>();
        ball.lifeText = Text();

        paddle = Body("Gordo", "Player", 0, -4);
        Body("PulseObject", "Untagged", 0, -4).transform.SetParent(paddle.transform);
        fire = Body("Fire", "Untagged", 0, -4);
        fire.transform.SetParent(paddle.transform);
        fire.SetActive(false);
        player = paddle.AddComponent<Player>();
        player.scoreText = Text();
        player.playerFire = fire.transform;
        powerUpAudio = paddle.AddComponent<AudioSource>();
        for (int i = 0; i < powerUpNames.Length; i++)
            powerUpNames[i] = paddle.AddComponent<AudioSource>();
        levelSetup = new GameObject("Level").AddComponent<LevelSetup>();
        // Engine.Set reaches private fields through reflection, walking up the base classes; a
        // misspelt name throws MissingFieldException.
        Engine.Set(levelSetup, "timeText", timeText);
        // 1000 s keeps time-up, and the level load it brings, out of every test that doesn't set
        // its own level time.
        Engine.Set(levelSetup, "levelTime", 1000f);
        // A prefab is an asset, never active in the hierarchy, so its scripts run only in the
        // copies that get instantiated.
        GameObject beam = Prefab("Beam", "PlasmaBeam");
        PlasmaBeam beamScript = beam.AddComponent<PlasmaBeam>();
        beamScript.asteroidExplosion = Prefab("Explosion", "Explosion").transform;
        beamScript.asteroidExplosionSound = beam.AddComponent<AudioSource>();
        beamScript.asteroidExplosionSound.clip = new AudioClip { length = 1 };
        player.plasmaBeam = beam.transform;
        Set(player, ("theBall", ball), ("powerUpAudio", powerUpAudio), ("powerUpNameAudio", powerUpNames),
            ("gunAudio", paddle.AddComponent<AudioSource>()), ("clearFieldFlash", Prefab("Flash", "Flash").transform),
            ("levelSetup", levelSetup));
    }

    public static void Hit(GameObject struck, GameObject by)
    {
        struck.SendMessage("OnCollisionEnter2D", new Collision2D(by.GetComponent<Collider2D>()));
    }

    // The paddle touches a power-up of that name.
    public void Collect(string powerUp)
    {
        // A fresh body, tagged with the power-up's name, is made each time; the message reaches
        // the paddle at once, with no frame run.
        Touch(paddle, Body(powerUp, powerUp, 0, 0));
    }

    public static void Touch(GameObject touched, GameObject by)
    {
        touched.SendMessage("OnTriggerEnter2D", by.GetComponent<Collider2D>());
    }

    // A body that the physics engine would report contacts for, and that can be seen.
    public static GameObject Body(string name, string tag, float x, float y)
    {
        GameObject body = Parts(new GameObject(name), tag);
        body.transform.position = new Vector3(x, y, 0);
        return body;
    }

    public static GameObject Prefab(string name, string tag)
    {
        return Parts(Engine.Prefab(name), tag);
    }

    static GameObject Parts(GameObject body, string tag)
    {
        body.tag = tag;
        body.AddComponent<Rigidbody2D>().gravityScale = 0;
        body.AddComponent<BoxCollider2D>();
        body.AddComponent<SpriteRenderer>();
        return body;
    }

    public static Text Text()
    {
        return new GameObject("Text").AddComponent<Text>();
    }

    public static T Set<T>(T target, params (string field, object value)[] fields) where T : UnityEngine.Object
    {
        foreach ((string field, object value) in fields)
            Engine.Set(target, field, value);
        return target;
    }

    // What the game printed (the device's and the log's lines) while act ran.
    public static string Printed(Action act)
    {
        // Restored in finally so that an act that throws doesn't leave later tests printing into
        // this writer.
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            act();
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }
}
