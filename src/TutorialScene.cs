/*
 * Runs a timed tutorial as a chain of steps: welcome, gameplay, a practice step that fades in a
 * ball and paddle, settings, then a goodbye that loads the "KuiperBelt" scene. Each step sets the
 * title, hands a message to the typer, plays its own audio clip, and uses Invoke to start the next
 * step once that clip ends. Steps advance on clip lengths alone, so the order of tutorialAudio
 * must match the step order.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TutorialScene : MonoBehaviour
{
	[SerializeField] Text[] text;
	[SerializeField] Image highlightImage;
	[SerializeField] Image[] buttonPositons;
	[SerializeField] Text[] titleText;
	[SerializeField] AudioClip[] tutorialAudio;
	[SerializeField] AudioSource audSource;
	[SerializeField] Typer typerScript;

	[SerializeField] GameObject ball;
	[SerializeField] GameObject paddle;
	[SerializeField] GameObject teleportText;

	float ballAlpha;
	float paddleAlpha;

	SpriteRenderer ballRenderer;
	SpriteRenderer paddleRenderer;

	void Start()
	{
		// The renderers are fetched after this call; the fade ramps that use them only start in
		// GoToPlayPartTwo, two clip lengths later.
		GoToWelcome();
		ballRenderer = ball.GetComponent<SpriteRenderer>();
		paddleRenderer = paddle.GetComponent<SpriteRenderer>();
	}

	void GoToWelcome()
	{
		text[0].text = "Welcome, Gordo!";
		typerScript.msg = "Welcome, Gordo! You are currently in the training session for Project Gordo 1! Look! It even has your name in it. ";
		StartCoroutine(typerScript.TypeIn());
		audSource.clip = tutorialAudio[0];
		audSource.Play();
		// The highlight moves to the button image matching this step, so buttonPositons needs four
		// entries, one per highlighted step.
		Invoke("GoToGameplay", tutorialAudio[0].length);
		highlightImage.rectTransform.position = buttonPositons[0].rectTransform.position;
	}

	void GoToGameplay()
	{
		text[0].text = "Gameplay and Objective";
		typerScript.msg = "Now, this is a simple game. All you must do is place your finger on the screen and move the paddle around to hit the ball. Each time you hit the ball, you get points. If you miss, you lose a life. ";
		StartCoroutine(typerScript.TypeIn());
		audSource.clip = tutorialAudio[1];
		audSource.Play();
		Invoke("GoToPlayPartTwo", tutorialAudio[1].length);
		highlightImage.rectTransform.position = buttonPositons[1].rectTransform.position;
	}

	void GoToPlayPartTwo()
	{		
		audSource.clip = tutorialAudio[2];
		audSource.Play();
		typerScript.msg = "I'll spawn in a paddle and a ball for you to test on. Let the ball hit the paddle three times to proceed. ";
		StartCoroutine(typerScript.TypeIn());
		// SpawnInObjects waits another clip-2 length, so Settings begins two clip-2 lengths after
		// this step starts.
		Invoke("SpawnInObjects", tutorialAudio[2].length);
		// Both ramps start now while the ball and paddle are still inactive, so the fades may
		// finish before the objects appear.
		InvokeRepeating("InvokeColourRamp1", 0, 0.001f);
		InvokeRepeating("InvokeColourRamp2", 0, 0.001f);
	}

	void GoToSettings()
	{
		text[0].text = "Settings";
		typerScript.msg = "If you find it is too difficult, or you wish to adjust the volume or toggle the vibrational feedback, go to the settings panel in the menu. ";
		StartCoroutine(typerScript.TypeIn());
		audSource.clip = tutorialAudio[3];
		audSource.Play();
		Invoke("GoToPressOn", tutorialAudio[3].length);
		highlightImage.rectTransform.position = buttonPositons[2].rectTransform.position;
	}

	void GoToPressOn()
	{
		text[0].text = "Good luck!";
		audSource.clip = tutorialAudio[4];
		typerScript.msg = "Well, that's about it. I've shared with you all the basics. The rest, however, you will learn as you go along. I'm teleporting you to the first stage now. Good luck, Gordo! ";
		Invoke("ActivateTeleportText", tutorialAudio[4].length);
		// The scene loads 1.2 seconds after the teleport text is shown.
		Invoke("LoadLevel1", tutorialAudio[4].length+1.2f); 
		StartCoroutine(typerScript.TypeIn());
		audSource.Play();
		highlightImage.rectTransform.position = buttonPositons[3].rectTransform.position;
	}

	void SpawnInObjects()
	{
		ball.SetActive(true);
		paddle.SetActive(true);
		Invoke("GoToSettings", tutorialAudio[2].length);
	}

	void ActivateTeleportText()
	{
		teleportText.SetActive (true);
	}
	void LoadLevel1()
	{
		Application.LoadLevel("KuiperBelt");
	}

	//ramp up the first value in steps of 0.1 until it reaches 1
	void InvokeColourRamp1()
	{
		// Alpha starts at 0 and rises 0.1 per call, so the fade stops after about ten calls;
		// InvokeRepeating fires at most once a frame, so this takes about ten frames.
		ballAlpha += 0.1f;
		ballRenderer.color = new Color(ballRenderer.color.r, ballRenderer.color.g, ballRenderer.color.b, ballAlpha);

		if (ballAlpha >= 1)
		{
			CancelInvoke("InvokeColourRamp1");	
		}
	}

	//ramp up the second value in steps of 0.1 until it reaches 1
	void InvokeColourRamp2()
	{
		paddleAlpha += 0.1f;
		paddleRenderer.color = new Color(paddleRenderer.color.r, paddleRenderer.color.g, paddleRenderer.color.b, paddleAlpha);

		if (paddleAlpha >= 1)
		{
			CancelInvoke("InvokeColourRamp2");	
		}
	}
}
