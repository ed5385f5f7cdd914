/*
 * Drives a settings screen backed by PlayerPrefs. On Awake it seeds defaults for music volume,
 * sound effects volume, vibration and difficulty, then copies the stored values into the sliders,
 * toggle, label and difficulty highlight images. Start then paints a row of star icons from each
 * mode's stored high score, three stars per mode. The public methods are UI callbacks: each writes
 * its new value to PlayerPrefs straight away and updates the matching widget or audio source, so
 * the stored keys are the state shared between this screen and any other reader of them.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
class Settings : MonoBehaviour
{
    [SerializeField]
    Slider musicSlider;
    [SerializeField]
    Slider soundEffectsSlider;
    /// <summary>
    /// Only SetMusicVolume pushes a volume into this source; Awake sets the slider but not the
    /// source.
    /// </summary>
    [SerializeField]
    AudioSource musicVolume;
    [SerializeField]
    Texture achievedStar;
    [SerializeField]
    Texture notAchievedStar;
    /// <summary>
    /// Star icons laid out three per game mode; SetStars reads indices 3 through 23, so the array
    /// needs at least 24 entries, and indices 0 to 2 are never set by this class.
    /// </summary>
    [SerializeField]
    RawImage[] stars;
    [SerializeField]
    Toggle vibrationToggle;
    /// <summary>
    /// One highlight per difficulty level, where level n is shown by entry n - 1; exactly four
    /// entries are indexed.
    /// </summary>
    [SerializeField]
    Image[] difficultySelectedImages;
    [SerializeField]
    Text toggleText;

    /// <summary>
    /// Defaults are written only when a key is absent, so values chosen in an earlier session
    /// survive. Difficulty must be seeded before DisableOtherImages reads it, or a first run would
    /// match no level and leave the images as the scene set them.
    /// </summary>
    protected void Awake()
    {
        if (!PlayerPrefs.HasKey("MusicVolume"))
        {
            PlayerPrefs.SetFloat("MusicVolume", 1);
        }
        if (!PlayerPrefs.HasKey("SoundEffectsVolume"))
        {
            PlayerPrefs.SetFloat("SoundEffectsVolume", 1);
        }
        if (!PlayerPrefs.HasKey("Toggle"))
        {
            PlayerPrefs.SetInt("Toggle", 0);
        }
        // Stored value 0 means off and 1 means on, the same values ToggleVibrationalFeedback
        // writes. Setting isOn here raises the toggle's value-changed event when the state
        // changes, so any handler bound to it runs during Awake.
        if (PlayerPrefs.GetInt("Toggle") == 0)
        {
            vibrationToggle.isOn = false;
            toggleText.text = "Vibration Off";
        }
        else
        {
            vibrationToggle.isOn = true;
            toggleText.text = "Vibration On";
        }
        if (!PlayerPrefs.HasKey("Difficulty"))
        {
            PlayerPrefs.SetInt("Difficulty", 2);
        }
        DisableOtherImages();
        // The sliders are filled last, after the defaults exist, so a first run shows full volume
        // (1) on both.
        musicSlider.value = PlayerPrefs.GetFloat("MusicVolume");
        soundEffectsSlider.value = PlayerPrefs.GetFloat("SoundEffectsVolume");
    }
    /// <summary>
    /// Runs after every Awake in the scene, so the star icons are painted once per scene load from
    /// the high scores stored at that moment.
    /// </summary>
    protected void Start()
    {
        SetStars();
    }

    /// <summary>
    /// Enables only the highlight matching the stored difficulty, e.g. 3 enables entry 2 and
    /// disables entries 0, 1 and 3. A value outside 1 to 4 matches no branch and leaves every image
    /// as it was.
    /// </summary>
    void DisableOtherImages()
    {
        if (PlayerPrefs.GetInt("Difficulty") == 1)
        {
            difficultySelectedImages[0].enabled = true;
            difficultySelectedImages[1].enabled = false;
            difficultySelectedImages[2].enabled = false;
            difficultySelectedImages[3].enabled = false;
        }

        if (PlayerPrefs.GetInt("Difficulty") == 2)
        {
            difficultySelectedImages[0].enabled = false;
            difficultySelectedImages[1].enabled = true;
            difficultySelectedImages[2].enabled = false;
            difficultySelectedImages[3].enabled = false;
        }

        if (PlayerPrefs.GetInt("Difficulty") == 3)
        {
            difficultySelectedImages[0].enabled = false;
            difficultySelectedImages[1].enabled = false;
            difficultySelectedImages[2].enabled = true;
            difficultySelectedImages[3].enabled = false;

        }

        if (PlayerPrefs.GetInt("Difficulty") == 4)
        {
            difficultySelectedImages[0].enabled = false;
            difficultySelectedImages[1].enabled = false;
            difficultySelectedImages[2].enabled = false;
            difficultySelectedImages[3].enabled = true;
        }
    }

    /// <summary>
    /// Every mode uses the same thresholds on its high score: above 20 earns one star, above 30
    /// two, above 40 three, with inclusive upper bounds, so 30 gives one star and 35 gives two.
    /// Each branch assigns all three icons of its group, so whichever range matches overwrites any
    /// earlier state.
    /// </summary>
    protected void SetStars()
    {
        // PlayerPrefs.GetFloat returns 0 for a missing key, which already falls at or under 20, so
        // a mode never played shows three empty stars.
        if (PlayerPrefs.GetFloat("DisappearingPlayerHighScore") <= 20 || !PlayerPrefs.HasKey("DisappearingPlayerHighScore"))
        {
            stars[18].texture = notAchievedStar;
            stars[19].texture = notAchievedStar;
            stars[20].texture = notAchievedStar;
        }
        if (PlayerPrefs.GetFloat("DisappearingPlayerHighScore") > 20 && PlayerPrefs.GetFloat("DisappearingPlayerHighScore") <= 30)
        {
            stars[18].texture = achievedStar;
            stars[19].texture = notAchievedStar;
            stars[20].texture = notAchievedStar;
        }
        if (PlayerPrefs.GetFloat("DisappearingPlayerHighScore") > 30 && PlayerPrefs.GetFloat("DisappearingPlayerHighScore") <= 40)
        {
            stars[18].texture = achievedStar;
            stars[19].texture = achievedStar;
            stars[20].texture = notAchievedStar;
        }
        if (PlayerPrefs.GetFloat("DisappearingPlayerHighScore") > 40)
        {
            stars[18].texture = achievedStar;
            stars[19].texture = achievedStar;
            stars[20].texture = achievedStar;
        }

        if (PlayerPrefs.GetFloat("EagleNebulaHighScore") <= 20 || !PlayerPrefs.HasKey("EagleNebulaHighScore"))
        {
            stars[15].texture = notAchievedStar;
            stars[16].texture = notAchievedStar;
            stars[17].texture = notAchievedStar;
        }
        if (PlayerPrefs.GetFloat("EagleNebulaHighScore") > 20 && PlayerPrefs.GetFloat("EagleNebulaHighScore") <= 30)
        {
            stars[15].texture = achievedStar;
            stars[16].texture = notAchievedStar;
            stars[17].texture = notAchievedStar;
        }
        if (PlayerPrefs.GetFloat("EagleNebulaHighScore") > 30 && PlayerPrefs.GetFloat("EagleNebulaHighScore") <= 40)
        {
            stars[15].texture = achievedStar;
            stars[16].texture = achievedStar;
            stars[17].texture = notAchievedStar;
        }
        if (PlayerPrefs.GetFloat("EagleNebulaHighScore") > 40)
        {
            stars[15].texture = achievedStar;
            stars[16].texture = achievedStar;
            stars[17].texture = achievedStar;
        }

        if (PlayerPrefs.GetFloat("InvertedPlayerHighScore") <= 20 || !PlayerPrefs.HasKey("InvertedPlayerHighScore"))
        {
            stars[12].texture = notAchievedStar;
            stars[13].texture = notAchievedStar;
            stars[14].texture = notAchievedStar;
        }
        if (PlayerPrefs.GetFloat("InvertedPlayerHighScore") > 20 && PlayerPrefs.GetFloat("InvertedPlayerHighScore") <= 30)
        {
            stars[12].texture = achievedStar;
            stars[13].texture = notAchievedStar;
            stars[14].texture = notAchievedStar;
        }
        if (PlayerPrefs.GetFloat("InvertedPlayerHighScore") > 30 && PlayerPrefs.GetFloat("InvertedPlayerHighScore") <= 40)
        {
            stars[12].texture = achievedStar;
            stars[13].texture = achievedStar;
            stars[14].texture = notAchievedStar;
        }
        if (PlayerPrefs.GetFloat("InvertedPlayerHighScore") > 40)
        {
            stars[12].texture = achievedStar;
            stars[13].texture = achievedStar;
            stars[14].texture = achievedStar;
        }

        // Groups are not written in index order: this mode owns indices 3 to 5, the lowest group.
        if (PlayerPrefs.GetFloat("KuiperBeltHighScore") <= 20 || !PlayerPrefs.HasKey("KuiperBeltHighScore"))
        {
            stars[3].texture = notAchievedStar;
            stars[4].texture = notAchievedStar;
            stars[5].texture = notAchievedStar;
        }
        if (PlayerPrefs.GetFloat("KuiperBeltHighScore") > 20 && PlayerPrefs.GetFloat("KuiperBeltHighScore") <= 30)
        {
            stars[3].texture = achievedStar;
            stars[4].texture = notAchievedStar;
            stars[5].texture = notAchievedStar;
        }
        if (PlayerPrefs.GetFloat("KuiperBeltHighScore") > 30 && PlayerPrefs.GetFloat("KuiperBeltHighScore") <= 40)
        {
            stars[3].texture = achievedStar;
            stars[4].texture = achievedStar;
            stars[5].texture = notAchievedStar;
        }
        if (PlayerPrefs.GetFloat("KuiperBeltHighScore") > 40)
        {
            stars[3].texture = achievedStar;
            stars[4].texture = achievedStar;
            stars[5].texture = achievedStar;
        }

        // Indices 9 to 11 sit between the 6 to 8 group written below and the 12 to 14 group
        // written above.
        if (PlayerPrefs.GetFloat("ProximaCentauriHighScore") <= 20 || !PlayerPrefs.HasKey("ProximaCentauriHighScore"))
        {
            stars[9].texture = notAchievedStar;
            stars[10].texture = notAchievedStar;
            stars[11].texture = notAchievedStar;
        }
        if (PlayerPrefs.GetFloat("ProximaCentauriHighScore") > 20 && PlayerPrefs.GetFloat("ProximaCentauriHighScore") <= 30)
        {
            stars[9].texture = achievedStar;
            stars[10].texture = notAchievedStar;
            stars[11].texture = notAchievedStar;
        }
        if (PlayerPrefs.GetFloat("ProximaCentauriHighScore") > 30 && PlayerPrefs.GetFloat("ProximaCentauriHighScore") <= 40)
        {
            stars[9].texture = achievedStar;
            stars[10].texture = achievedStar;
            stars[11].texture = notAchievedStar;
        }
        if (PlayerPrefs.GetFloat("ProximaCentauriHighScore") > 40)
        {
            stars[9].texture = achievedStar;
            stars[10].texture = achievedStar;
            stars[11].texture = achievedStar;
        }

        if (PlayerPrefs.GetFloat("RandomPaddlesHighScore") <= 20 || !PlayerPrefs.HasKey("RandomPaddlesHighScore"))
        {
            stars[21].texture = notAchievedStar;
            stars[22].texture = notAchievedStar;
            stars[23].texture = notAchievedStar;
        }
        if (PlayerPrefs.GetFloat("RandomPaddlesHighScore") > 20 && PlayerPrefs.GetFloat("RandomPaddlesHighScore") <= 30)
        {
            stars[21].texture = achievedStar;
            stars[22].texture = notAchievedStar;
            stars[23].texture = notAchievedStar;
        }
        if (PlayerPrefs.GetFloat("RandomPaddlesHighScore") > 30 && PlayerPrefs.GetFloat("RandomPaddlesHighScore") <= 40)
        {
            stars[21].texture = achievedStar;
            stars[22].texture = achievedStar;
            stars[23].texture = notAchievedStar;
        }
        if (PlayerPrefs.GetFloat("RandomPaddlesHighScore") > 40)
        {
            stars[21].texture = achievedStar;
            stars[22].texture = achievedStar;
            stars[23].texture = achievedStar;
        }

        if (PlayerPrefs.GetFloat("VSCanisMajorisHighScore") <= 20 || !PlayerPrefs.HasKey("VSCanisMajorisHighScore"))
        {
            stars[6].texture = notAchievedStar;
            stars[7].texture = notAchievedStar;
            stars[8].texture = notAchievedStar;
        }
        if (PlayerPrefs.GetFloat("VSCanisMajorisHighScore") > 20 && PlayerPrefs.GetFloat("VSCanisMajorisHighScore") <= 30)
        {
            stars[6].texture = achievedStar;
            stars[7].texture = notAchievedStar;
            stars[8].texture = notAchievedStar;
        }
        if (PlayerPrefs.GetFloat("VSCanisMajorisHighScore") > 30 && PlayerPrefs.GetFloat("VSCanisMajorisHighScore") <= 40)
        {
            stars[6].texture = achievedStar;
            stars[7].texture = achievedStar;
            stars[8].texture = notAchievedStar;
        }
        if (PlayerPrefs.GetFloat("VSCanisMajorisHighScore") > 40)
        {
            stars[6].texture = achievedStar;
            stars[7].texture = achievedStar;
            stars[8].texture = achievedStar;
        }
    }

    /// <summary>
    /// Reads the toggle's new state rather than flipping the stored value, so the stored flag and
    /// label always follow what the toggle shows; 1 is written for on and 0 for off, the values
    /// Awake reads back.
    /// </summary>
    public void ToggleVibrationalFeedback()
    {
        if (vibrationToggle.isOn)
        {
            PlayerPrefs.SetInt("Toggle", 1);
            toggleText.text = "Vibration On";
        }
        else
        {
            PlayerPrefs.SetInt("Toggle", 0);
            toggleText.text = "Vibration Off";
        }
    }

    /// <summary>
    /// Stores the slider value first, then applies the stored value to the music source, so the
    /// playing volume and the saved setting stay equal.
    /// </summary>
    public void SetMusicVolume()
    {
        PlayerPrefs.SetFloat("MusicVolume", musicSlider.value);
        musicVolume.volume = PlayerPrefs.GetFloat("MusicVolume");
    }

    /// <summary>
    /// Only persists the value; nothing in this class applies it to an audio source.
    /// </summary>
    public void SetSoundEfectsVolume()
    {
        PlayerPrefs.SetFloat("SoundEffectsVolume", soundEffectsSlider.value);
    }

    /// <summary>
    /// Each SetDifficultyLevel method stores its level and enables the matching highlight, the same
    /// mapping DisableOtherImages uses on load, so the screen matches storage without a reload.
    /// </summary>
    public void SetDifficultyLevel1()
    {
        PlayerPrefs.SetInt("Difficulty", 1);
        difficultySelectedImages[0].enabled = true;
        difficultySelectedImages[1].enabled = false;
        difficultySelectedImages[2].enabled = false;
        difficultySelectedImages[3].enabled = false;
    }

    public void SetDifficultyLevel2()
    {
        PlayerPrefs.SetInt("Difficulty", 2);
        difficultySelectedImages[0].enabled = false;
        difficultySelectedImages[1].enabled = true;
        difficultySelectedImages[2].enabled = false;
        difficultySelectedImages[3].enabled = false;
    }

    public void SetDifficultyLevel3()
    {
        PlayerPrefs.SetInt("Difficulty", 3);
        difficultySelectedImages[0].enabled = false;
        difficultySelectedImages[1].enabled = false;
        difficultySelectedImages[2].enabled = true;
        difficultySelectedImages[3].enabled = false;
    }

    public void SetDifficultyLevel4()
    {
        PlayerPrefs.SetInt("Difficulty", 4);
        difficultySelectedImages[0].enabled = false;
        difficultySelectedImages[1].enabled = false;
        difficultySelectedImages[2].enabled = false;
        difficultySelectedImages[3].enabled = true;
    }
}
