// The host's part for one level, KuiperBelt, on the engine's stand-in: it builds the scene that the game's
// scripts need, plays it as a player and the physics engine would, and prints what the game computed.
// There is no physics engine: the ball is kinematic and the host moves it, and reports each contact.
using System;
using UnityEngine;
using UnityEngine.UI;

Engine.Reset("KuiperBelt");
PlayerPrefs.SetInt("Difficulty", 2);

GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
camera.AddComponent<Camera>();
camera.transform.position = new Vector3(0, 0, -10);

GameObject ball = Body("Ball", "Ball", Vector3.zero);
ball.GetComponent<Rigidbody2D>().isKinematic = true;
Ball ballScript = ball.AddComponent<Ball>();
ballScript.lifeText = new GameObject("Lives").AddComponent<Text>();

GameObject paddle = Body("Gordo", "Player", new Vector3(0, -4, 0));
Player player = paddle.AddComponent<Player>();
player.scoreText = new GameObject("Score").AddComponent<Text>();
Engine.Set(player, "theBall", ballScript);
Engine.Set(player, "powerUpAudio", paddle.AddComponent<AudioSource>());
AudioSource[] powerUpNames = new AudioSource[8];
for (int i = 0; i < powerUpNames.Length; i++)
    powerUpNames[i] = paddle.AddComponent<AudioSource>();
Engine.Set(player, "powerUpNameAudio", powerUpNames);

GameObject level = new GameObject("Level");
LevelSetup levelSetup = level.AddComponent<LevelSetup>();
Engine.Set(levelSetup, "timeText", level.AddComponent<Text>());
Engine.Set(levelSetup, "levelTime", 30f);
Engine.Set(levelSetup, "nextLevel", "VSCanisMajoris");
Engine.Set(player, "levelSetup", levelSetup);

SpawnAsteroids spawner = new GameObject("Asteroid spawner").AddComponent<SpawnAsteroids>();
spawner.gameCamera = camera.GetComponent<Camera>();
spawner.asteroids = new Transform[5];
for (int i = 0; i < spawner.asteroids.Length; i++)
    spawner.asteroids[i] = Engine.Prefab("Asteroid").transform;

GameObject plusFive = Body("PlusFive", "PlusFive", new Vector3(2, 4, 0));
Engine.Set(plusFive.AddComponent<Powerups>(), "attainedPowerUp", Engine.Prefab("Five points").transform);

Input.mousePosition = new Vector3(400, 240, 0);
Engine.Run(1.5f);
for (int hit = 0; hit < 3; hit++)
{
    Input.mousePosition = new Vector3(300 + hit * 100, 240, 0);
    Engine.Run(1);
    ball.transform.position = new Vector3(paddle.transform.position.x, -3, 0);
    paddle.SendMessage("OnCollisionEnter2D", new Collision2D(ball.GetComponent<Collider2D>()));
}
plusFive.transform.position = paddle.transform.position;
plusFive.SendMessage("OnTriggerEnter2D", paddle.GetComponent<Collider2D>());
paddle.SendMessage("OnTriggerEnter2D", plusFive.GetComponent<Collider2D>());
ball.transform.position = new Vector3(0, -6, 0);
while (Application.loadedLevelName == "KuiperBelt")
    Engine.Frame();

Console.WriteLine(player.scoreText.text.Trim());
Console.WriteLine("Lives" + ballScript.lifeText.text);
Console.WriteLine("KuiperBelt high score: " + PlayerPrefs.GetFloat("KuiperBeltHighScore"));
Console.WriteLine("Level loaded next: " + Application.loadedLevelName);

// An object that the physics engine would move and report contacts for, and that can be seen.
static GameObject Body(string name, string tag, Vector3 position)
{
    GameObject body = new GameObject(name) { tag = tag };
    body.transform.position = position;
    body.AddComponent<Rigidbody2D>().gravityScale = 0;
    body.AddComponent<BoxCollider2D>();
    body.AddComponent<SpriteRenderer>();
    return body;
}
