/*
 * Counts the level time down each frame and shows it rounded. When the time runs out, it stores
 * the player's score as this scene's high score if that score is higher, then loads nextLevel.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
class LevelSetup : MonoBehaviour
{
	[SerializeField]private Text timeText;
	[SerializeField]private float levelTime = 60;
	[Tooltip("The scene loaded when the time is up; the last level names the win video's")]
	[SerializeField]private string nextLevel = "Menu";
	private Player playerScript;

	void Start()
	{
		playerScript = GameObject.FindWithTag ("Player").GetComponent<Player> ();
	}

	void Update()
	{
		levelTime = levelTime - Time.deltaTime;
		timeText.text = "   Time: " + levelTime.ToString ("F0");

		if (levelTime <= 0) 
		{
			// The key is the scene name plus "HighScore", for example KuiperBeltHighScore. An
			// unset key reads 0, so a first positive score is stored.
			string highScore = Application.loadedLevelName + "HighScore";
			if (playerScript.playerScore > PlayerPrefs.GetFloat (highScore))
				PlayerPrefs.SetFloat (highScore, playerScript.playerScore);

			Application.LoadLevel (nextLevel);
		}
	}

	public void ExtraTime()
	{
		levelTime = levelTime + 10;
	}
}
