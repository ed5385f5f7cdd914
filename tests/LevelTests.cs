/*
 * Xunit tests drive level scripts through the Game and Engine helpers. Each test loads a scene
 * with Game.Level, builds objects, advances time with Engine.Run or Engine.Frame, and then checks
 * UI text, PlayerPrefs and Application.loadedLevelName. PlayerPrefs carries state between steps,
 * so a value stored before a Game or Menu is built, such as an earlier high score, changes what
 * later frames do. The Menu helper wires a Settings component to newly made UI parts and runs one
 * frame, so its start-up defaults are in place before anything is checked.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Power-up objects, the level timer, settings, the win video.
public class LevelTests
{
    [Fact]
    public void TimeUpSavesABeatenHighScoreAndLoadsTheNextLevel()
    {
        // First half: with no stored high score, a score of 12 is saved and the level named in
        // nextLevel is loaded.
        Game.Level("KuiperBelt");
        Game game = new Game();
        Game.Set(game.levelSetup, ("levelTime", 5f), ("nextLevel", "VSCanisMajoris"));
        game.player.playerScore = 12;
        Engine.Run(1);
        // One second into a 5-second timer the label shows 4, so the label counts down the time
        // left.
        Assert.Equal("   Time: 4", game.timeText.text);
        // Another 4.1 seconds brings the total to 5.1 and ends the level.
        Engine.Run(4.1f);
        Assert.Equal(12, PlayerPrefs.GetFloat("KuiperBeltHighScore"));
        Assert.Equal("VSCanisMajoris", Application.loadedLevelName);

        // Second half: a stored 12 must survive a score of 8. With no nextLevel set, Menu is
        // loaded instead.
        Game.Level("KuiperBelt");
        PlayerPrefs.SetFloat("KuiperBeltHighScore", 12);
        game = new Game();
        Game.Set(game.levelSetup, ("levelTime", 5f));
        game.player.playerScore = 8;
        Engine.Run(5.1f);
        Assert.Equal(12, PlayerPrefs.GetFloat("KuiperBeltHighScore"));
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void SpawnedPowerUpTouchingThePlayerScoresLeavesItsEffectAndResets()
    {
        Game.Level("KuiperBelt");
        Game game = new Game();
        GameObject powerUp = Game.Body("PlusFive", "PlusFive", 0, 0);
        Game.Set(powerUp.AddComponent<Powerups>(), ("attainedPowerUp", Game.Prefab("Effect", "Effect").transform));
        powerUp.SetActive(false);
        Game.Set(new GameObject("Power-up spawner").AddComponent<PowerupSpawner>(), ("objectsToSpawn", new[] { powerUp.transform }));
        // A little over 20 seconds lets the spawner show the hidden power-up, which then appears
        // at height 4.
        Engine.Run(20.1f);
        Assert.True(powerUp.activeInHierarchy);
        Assert.Equal(4, powerUp.transform.position.y);
        // Vibrate is only printed when the Toggle preference is 1, so the preference is set before
        // the touch.
        PlayerPrefs.SetInt("Toggle", 1);
        Assert.Equal("Vibrate", Game.Printed(() => Game.Touch(powerUp, game.paddle)).Trim());
        // A paddle touch on this spawned object adds 2 to the score and hides the object at once.
        Assert.Equal("   Score: 2", game.player.scoreText.text);
        Assert.False(powerUp.activeInHierarchy);
        // The Effect object can only be found after one more frame.
        Engine.Frame();
        Assert.NotNull(GameObject.FindWithTag("Effect"));

        // Second half: a shown power-up that falls to y -6 is hidden and moved back to height 0
        // within a single frame.
        powerUp.SetActive(true);
        powerUp.transform.position = new Vector3(0, -6, 0);
        Engine.Frame();
        Assert.False(powerUp.activeInHierarchy);
        Assert.Equal(0, powerUp.transform.position.y);
    }

    /// <summary>
    /// Builds one Settings component wired to new sliders, a toggle, a label, an audio source, four
    /// difficulty images and 24 star images. It then runs a frame so the component's start-up code
    /// reads PlayerPrefs.
    /// </summary>
    sealed class Menu
    {
        public readonly Settings settings;
        public readonly Slider music = Part<Slider>(), soundEffects = Part<Slider>();
        public readonly Toggle vibration = Part<Toggle>();
        public readonly Text toggleText = Game.Text();
        public readonly AudioSource musicVolume = Part<AudioSource>();
        public readonly Image[] difficulties = Enumerable.Range(0, 4).Select(i => Part<Image>()).ToArray();
        public readonly RawImage[] stars = Enumerable.Range(0, 24).Select(i => Part<RawImage>()).ToArray();
        public readonly Texture achieved = new Texture(), notAchieved = new Texture();

        public Menu()
        {
            settings = Game.Set(new GameObject("Settings").AddComponent<Settings>(), ("musicSlider", music),
                ("soundEffectsSlider", soundEffects), ("vibrationToggle", vibration), ("toggleText", toggleText),
                ("musicVolume", musicVolume), ("difficultySelectedImages", difficulties), ("stars", stars),
                ("achievedStar", achieved), ("notAchievedStar", notAchieved));
            Engine.Frame();
        }

        /// <summary>
        /// Counts achieved stars in the three-star group that starts at index first. For example,
        /// Achieved(21) looks at stars 21, 22 and 23.
        /// </summary>
        public int Achieved(int first)
        {
            return stars.Skip(first).Take(3).Count(s => s.texture == achieved);
        }

        /// <summary>
        /// Each part gets its own GameObject, named after its component type.
        /// </summary>
        static T Part<T>() where T : Component, new()
        {
            return new GameObject(typeof(T).Name).AddComponent<T>();
        }
    }

    [Fact]
    public void SettingsStartWithDefaultsShowEachLevelsStarsAndSaveChanges()
    {
        Game.Level("Menu");
        // Clearing every preference makes the defaults checked below come from Settings and not
        // from earlier tests.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetFloat("KuiperBeltHighScore", 35);
        PlayerPrefs.SetFloat("VSCanisMajorisHighScore", 20);
        PlayerPrefs.SetFloat("ProximaCentauriHighScore", 25);
        PlayerPrefs.SetFloat("RandomPaddlesHighScore", 41);
        Menu menu = new Menu();
        Assert.Equal(1, menu.music.value);
        Assert.Equal(1, menu.soundEffects.value);
        Assert.False(menu.vibration.isOn);
        Assert.Equal("Vibration Off", menu.toggleText.text);
        // With no saved difficulty, 2 is stored and only the second of the four images is enabled.
        Assert.Equal(2, PlayerPrefs.GetInt("Difficulty"));
        Assert.Equal(new[] { false, true, false, false }, menu.difficulties.Select(i => i.enabled));
        // The groups start at 3, 6, …, 21, which gives seven groups of three. With the high scores
        // stored above, they must hold 2, 0, 1, 0, 0, 0 and 3 achieved stars.
        Assert.Equal(new[] { 2, 0, 1, 0, 0, 0, 3 }, new[] { 3, 6, 9, 12, 15, 18, 21 }.Select(menu.Achieved));

        // Choosing difficulty 3 stores 3 and moves the enabled image to index 2.
        menu.settings.SetDifficultyLevel3();
        Assert.Equal(3, PlayerPrefs.GetInt("Difficulty"));
        Assert.Equal(new[] { false, false, true, false }, menu.difficulties.Select(i => i.enabled));
        // The toggle is set first because ToggleVibrationalFeedback reads it, then stores 1 under
        // Toggle and changes the label.
        menu.vibration.isOn = true;
        menu.settings.ToggleVibrationalFeedback();
        Assert.Equal(1, PlayerPrefs.GetInt("Toggle"));
        Assert.Equal("Vibration On", menu.toggleText.text);
        menu.music.value = 0.4f;
        menu.settings.SetMusicVolume();
        // Music volume goes directly to the audio source, while the sound-effect volume is saved
        // to PlayerPrefs.
        Assert.Equal(0.4f, menu.musicVolume.volume);
        menu.soundEffects.value = 0.7f;
        menu.settings.SetSoundEfectsVolume();
        Assert.Equal(0.7f, PlayerPrefs.GetFloat("SoundEffectsVolume"));
    }

    [Fact]
    public void WinVideoPlaysAndTheMenuFollowsAfter44Seconds()
    {
        Game.Level("WinVideo");
        new GameObject("Video").AddComponent<PlayWinVideo>();
        // The video starts on the first frame, as the printed line shows.
        Assert.Equal("Playing projectgordo1.mp4", Game.Printed(Engine.Frame).Trim());
        // At 43.9 seconds the WinVideo scene is still loaded. Another 0.1 seconds reaches 44 and
        // loads Menu.
        Engine.Run(43.9f);
        Assert.Equal("WinVideo", Application.loadedLevelName);
        Engine.Run(0.1f);
        Assert.Equal("Menu", Application.loadedLevelName);
    }
}
