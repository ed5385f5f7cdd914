/*
 * Tests the tutorial scene and PowerupSpawner1. TutorialScene is wired to a title, a typer, a
 * highlight, four button images, a hidden ball, paddle and teleport text, and five clips whose
 * lengths of 8, 12, 3, 8 and 4 seconds pace the steps. The tutorial test checks titles, highlight
 * position, visibility and the final level load. The spawner test checks that one of four objects
 * appears after 20 seconds at the place tied to that object.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The tutorial, and PowerupSpawner1.
public class TutorialTests
{
    [Fact]
    public void TutorialTypesEachStepShowsTheBallAndPaddleThenLoadsKuiperBelt()
    {
        Game.Level("Tutorial");
        Text title = Game.Text();
        GameObject typerObject = new GameObject("Narration");
        Text typed = typerObject.AddComponent<Text>();
        Image highlight = new GameObject("Highlight").AddComponent<Image>();
        Image[] buttons = Enumerable.Range(0, 4).Select(i => new GameObject("Button").AddComponent<Image>()).ToArray();
        for (int i = 0; i < buttons.Length; i++)
            buttons[i].rectTransform.position = new Vector3(i, 0, 0);
        GameObject ball = Game.Body("Ball", "Untagged", 0, 0), paddle = Game.Body("Paddle", "Untagged", 0, -4);
        GameObject teleportText = new GameObject("Teleport");
        foreach (GameObject hidden in new[] { ball, paddle, teleportText })
            hidden.SetActive(false);
        // The ball starts transparent, and the tutorial later fades it up to full alpha before
        // showing it.
        ball.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        AudioSource narration = new GameObject("Narration audio").AddComponent<AudioSource>();
        Game.Set(new GameObject("Tutorial").AddComponent<TutorialScene>(), ("text", new[] { title }),
            ("highlightImage", highlight), ("buttonPositons", buttons), ("audSource", narration),
            ("tutorialAudio", new[] { 8f, 12, 3, 8, 4 }.Select(length => new AudioClip { length = length }).ToArray()),
            ("typerScript", typerObject.AddComponent<Typer>()), ("ball", ball), ("paddle", paddle), ("teleportText", teleportText));

        // Just before the first 8-second clip ends, the first title is set and the narration has
        // been typed.
        Engine.Run(7.9f);
        Assert.Equal("Welcome, Gordo!", title.text);
        Assert.StartsWith("Welcome, Gordo! You are", typed.text);
        Assert.EndsWith("It even has your name in it. ", typed.text);
        Assert.True(narration.isPlaying);
        // At 8.1 seconds the second step begins and the highlight moves to the button at x 1.
        Engine.Run(0.2f);
        Assert.Equal("Gameplay and Objective", title.text);
        Assert.Equal(1, highlight.rectTransform.position.x);
        // The ball has reached alpha 1 but is still hidden.
        Engine.Run(12.5f);
        Assert.Equal(1, ball.GetComponent<SpriteRenderer>().color.a, 3);
        Assert.False(ball.activeInHierarchy);
        Engine.Run(3);
        Assert.True(ball.activeInHierarchy && paddle.activeInHierarchy);
        Engine.Run(3);
        Assert.Equal("Settings", title.text);
        Engine.Run(8);
        Assert.Equal("Good luck!", title.text);
        // After the last step the teleport text is shown, and 1.3 seconds later KuiperBelt loads.
        Engine.Run(4);
        Assert.True(teleportText.activeInHierarchy);
        Assert.Equal("Tutorial", Application.loadedLevelName);
        Engine.Run(1.3f);
        Assert.Equal("KuiperBelt", Application.loadedLevelName);
    }

    [Fact]
    public void PowerupSpawner1InstantiatesOneOfItsFourObjectsAtItsPlaceAfter20Seconds()
    {
        Game.Level("KuiperBelt");
        PowerupSpawner1 spawner = new GameObject("Power-up spawner").AddComponent<PowerupSpawner1>();
        spawner.object1 = Game.Prefab("Object1", "PowerUp").transform;
        spawner.object2 = Game.Prefab("Object2", "PowerUp").transform;
        spawner.object3 = Game.Prefab("Object3", "PowerUp").transform;
        spawner.object4 = Game.Prefab("Object4", "PowerUp").transform;
        // At exactly 20 seconds nothing has spawned yet, and one more frame brings one object.
        Engine.Run(20);
        Assert.Empty(GameObject.FindGameObjectsWithTag("PowerUp"));
        Engine.Frame();
        GameObject spawned = Assert.Single(GameObject.FindGameObjectsWithTag("PowerUp"));
        // These are the expected x positions for Object1 to Object4. name[6] is the digit after
        // "Object", so '1' maps to index 0 and '3' maps to index 2, which is -3.
        float[] places = { 0, 3, -3, -2 };
        Assert.Equal(places[spawned.name[6] - '1'], spawned.transform.position.x);
        // Every spawned object appears at height 5.
        Assert.Equal(5, spawned.transform.position.y);
    }
}
