using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent(typeof(SpawnAsteroids))]
public class SurvivalModeTrolls : MonoBehaviour
{
	[SerializeField,Range(0,30),Tooltip("Amount of time before the trolling begins.")] float trollWaitStart;
	[SerializeField,Tooltip("How long a troll lasts")] float trollingTime;

	//player references
	GameObject player;
	Player playerScript;
	Rigidbody2D playerRig;

	//level barrier component
	GameObject barrierObject;
	[HideInInspector] public BoxCollider2D barrier;

	//used to mess up directional inputs on the player when needed
	[HideInInspector] public bool messWithPlayerPosition;

	//game object and component references to the ball
	GameObject ballObject;
	Ball ballScript;
	Rigidbody2D ballRig;

	//effector
	public GameObject[] effector;
	public GameObject effectorSpawnEffect;

	//blackholes
	public GameObject[] blackHoles;

	//assign it in start so the script knows all references it needs
	void Start()
	{
		// Counts whole seconds since Start and keeps the best in PlayerPrefs; a missing key reads
		// as 0, so the first tick always writes.
		InvokeRepeating("SetLongestTime", 0, 1); // call this function every second

		// Each lookup needs an active object with that tag in the scene, or the GetComponent call
		// after it throws.
		player = GameObject.FindWithTag("Player");
		playerScript = player.GetComponent<Player>();
		playerRig = player.GetComponent<Rigidbody2D>();

		barrierObject = GameObject.FindWithTag("Barrier");
		barrier = barrierObject.GetComponent<BoxCollider2D>();

		ballObject = GameObject.FindWithTag("Ball");
		ballRig = ballObject.GetComponent<Rigidbody2D>();
		ballScript = ballObject.GetComponent<Ball>();

		// Started last because the trolls use the ball, player and barrier references assigned
		// above.
		StartCoroutine (StartTrolling());
	}
	int timeInSeconds;

	void SetLongestTime()
	{
		timeInSeconds++;
		if (timeInSeconds >= PlayerPrefs.GetInt("LongestTimeInSurvival"))
			PlayerPrefs.SetInt ("LongestTimeInSurvival", timeInSeconds);
		Debug.Log (PlayerPrefs.GetInt("LongestTimeInSurvival"));
	}

	/// <summary>
	/// Never reset, so the count keeps growing across cycles, six per cycle; the black hole step
	/// re-checks the best without adding one.
	/// </summary>
	int trollsSurpassed;
	//this function will handle, what will happen, when and at what amount of time
	IEnumerator StartTrolling()
	{
		// One cycle waits 6.5 × trollWaitStart in total, e.g. 10 gives 10+15+10+10+10+10 = 65 s.
		// The trolls are started, not awaited, so longer ones overlap the next.
		yield return new WaitForSeconds(trollWaitStart);

		StartCoroutine (AddAsteroids());

		trollsSurpassed++;
		if (trollsSurpassed >= PlayerPrefs.GetInt("TrollsSurpassedInSurvival"))
			PlayerPrefs.SetInt("TrollsSurpassedInSurvival", trollsSurpassed);

		yield return new WaitForSeconds(trollWaitStart*1.5f);

		//mess with the player's directional inputs for a while
		StartCoroutine (MovePaddleUpwards());

		trollsSurpassed++;
		if (trollsSurpassed >= PlayerPrefs.GetInt("TrollsSurpassedInSurvival"))
			PlayerPrefs.SetInt("TrollsSurpassedInSurvival", trollsSurpassed);

		yield return new WaitForSeconds(trollWaitStart);

		StartCoroutine (SendBallCrazy());

		trollsSurpassed++;
		if (trollsSurpassed >= PlayerPrefs.GetInt("TrollsSurpassedInSurvival"))
			PlayerPrefs.SetInt("TrollsSurpassedInSurvival", trollsSurpassed);

		yield return new WaitForSeconds(trollWaitStart);

		StartCoroutine (DuplicateBall());

		trollsSurpassed++;
		if (trollsSurpassed >= PlayerPrefs.GetInt("TrollsSurpassedInSurvival"))
			PlayerPrefs.SetInt("TrollsSurpassedInSurvival", trollsSurpassed);

		yield return new WaitForSeconds(trollWaitStart);

		StartCoroutine (EnableEffector());

		trollsSurpassed++;
		if (trollsSurpassed >= PlayerPrefs.GetInt("TrollsSurpassedInSurvival"))
			PlayerPrefs.SetInt("TrollsSurpassedInSurvival", trollsSurpassed);

		yield return new WaitForSeconds(trollWaitStart);

		StartCoroutine (DisappearingBallTroll());

		trollsSurpassed++;
		if (trollsSurpassed >= PlayerPrefs.GetInt("TrollsSurpassedInSurvival"))
			PlayerPrefs.SetInt("TrollsSurpassedInSurvival", trollsSurpassed);

		// No wait before this or before the restart; the next cycle's first wait is the only gap
		// after the black holes.
		StartCoroutine (EnableBlackHoles());
		if (trollsSurpassed >= PlayerPrefs.GetInt("TrollsSurpassedInSurvival"))
			PlayerPrefs.SetInt("TrollsSurpassedInSurvival", trollsSurpassed);

		// Starts a fresh coroutine for the next cycle, and this one then ends, so the cycle
		// repeats forever.
		StartStartTrolling();
	}

	void StartStartTrolling()
	{
		StartCoroutine (StartTrolling());
	}

	//make the asteroids show up
	IEnumerator AddAsteroids()
	{
		gameObject.GetComponent<SpawnAsteroids>().enabled = true;
		// Asteroids spawn for trollingTime, then are switched off and stopped.
		yield return new WaitForSeconds(trollingTime);
		gameObject.GetComponent<SpawnAsteroids>().enabled = false;
		gameObject.GetComponent<SpawnAsteroids>().StopAsteroidSpawns();
	}

	//mess with the player's inputs for this time then return contorls to the player
	IEnumerator MovePaddleUpwards()
	{
		messWithPlayerPosition = true;

		// Inputs stay scrambled twice as long as the other timed trolls.
		yield return new WaitForSeconds(trollingTime*2);

		messWithPlayerPosition = false;
	}

	//funtion to add force left
	void AddForceLeft()
	{
		ballRig.AddForce(Vector2.left*.1f); //repeadedly add force left to the ball
	}

	//funtion to add force rights
	void AddForceRight()
	{
		ballRig.AddForce(Vector2.right*.1f); //repeadedly add force right to the ball
	}

	//funtion to add force up
	void AddForceUp()
	{
		ballRig.AddForce(Vector2.up*.1f); //repeadedly add force up to the ball
	}

	//funtion to add force down
	void AddForceDown()
	{
		ballRig.AddForce(Vector2.down*.1f); //repeadedly add force down to the ball
	}

	//use the funcitons above
	IEnumerator SendBallCrazy()
	{
		// Each direction is pushed for 5 s, so the sequence lasts about 35 s whatever
		// trollWaitStart is.
		InvokeRepeating("AddForceLeft", 0, 0.001f); //invoke the force to make the ball go left
		yield return new WaitForSeconds(5);
		CancelInvoke("AddForceLeft");
		InvokeRepeating("AddForceRight", 0, 0.001f); //invoke the force to make the ball go right
		yield return new WaitForSeconds(5);
		CancelInvoke("AddForceRight");
		InvokeRepeating("AddForceUp", 0, 0.001f); //invoke the force to make the ball go up
		yield return new WaitForSeconds(5);
		CancelInvoke("AddForceUp");
		InvokeRepeating("AddForceDown", 0, 0.001f); //invoke the force to make the ball go down
		yield return new WaitForSeconds(5);
		CancelInvoke("AddForceDown");
		InvokeRepeating("AddForceLeft", 0, 0.001f); //invoke the force to make the ball go left
		yield return new WaitForSeconds(5);
		CancelInvoke("AddForceLeft");
		InvokeRepeating("AddForceRight", 0, 0.001f); //invoke the force to make the ball go right
		yield return new WaitForSeconds(5);
		CancelInvoke("AddForceRight");
		InvokeRepeating("AddForceUp", 0, 0.001f); //invoke the force to make the ball go up
		yield return new WaitForSeconds(5);
		CancelInvoke("AddForceUp");
		InvokeRepeating("AddForceDown", 0, 0.001f); //invoke the force to make the ball go down
		CancelInvoke("AddForceDown");
	}

	//spawn in an additional ball, then destroy the ball after 60 seconds
	IEnumerator DuplicateBall()
	{
		// Copies the tagged ball at (0,4,0); the copy is removed after 60 s while the original
		// stays.
		GameObject newBall = (GameObject) Instantiate(ballObject,new Vector3(0,4,0),Quaternion.identity);
		StartCoroutine (newBall.GetComponent<Ball>().ShootBall());
		yield return new WaitForSeconds(60);
		newBall.GetComponent<Ball>().DestroyBall();
	}

	void MessUpPlayerRotation()
	{
		//nothing
	}

	//enable the effectors for 25 seconds
	IEnumerator EnableEffector()
	{
		// With an empty array nothing shows, but the 25 s wait still runs.
		for (int i = 0; i < effector.Length; i++)
		{
			effector [i].SetActive (true);
			Instantiate (effectorSpawnEffect, effector [i].transform.position, Quaternion.identity);
		}

		yield return new WaitForSeconds(25);

		for (int i = 0; i < effector.Length; i++)
		{
			effector [i].SetActive (false);
		}
	}

	IEnumerator DisappearingBallTroll()
	{
		// Eleven hide/show pairs at 0.5 s steps, about 10.5 s; it always ends with the ball shown.
		HideBall();
		yield return new WaitForSeconds(0.5f);
		ShowBall();
		yield return new WaitForSeconds(0.5f);
		HideBall();
		yield return new WaitForSeconds(0.5f);
		ShowBall();
		yield return new WaitForSeconds(0.5f);
		HideBall();
		yield return new WaitForSeconds(0.5f);
		ShowBall();
		yield return new WaitForSeconds(0.5f);
		HideBall();
		yield return new WaitForSeconds(0.5f);
		ShowBall();
		yield return new WaitForSeconds(0.5f);
		HideBall();
		yield return new WaitForSeconds(0.5f);
		ShowBall();
		yield return new WaitForSeconds(0.5f);
		HideBall();
		yield return new WaitForSeconds(0.5f);
		ShowBall();
		yield return new WaitForSeconds(0.5f);
		HideBall();
		yield return new WaitForSeconds(0.5f);
		ShowBall();
		yield return new WaitForSeconds(0.5f);
		HideBall();
		yield return new WaitForSeconds(0.5f);
		ShowBall();
		yield return new WaitForSeconds(0.5f);
		HideBall();
		yield return new WaitForSeconds(0.5f);
		ShowBall();
		yield return new WaitForSeconds(0.5f);
		HideBall();
		yield return new WaitForSeconds(0.5f);
		ShowBall();
		yield return new WaitForSeconds(0.5f);		
		HideBall();
		yield return new WaitForSeconds(0.5f);
		ShowBall();
	}

	//hide the ball
	public void HideBall()
	{
		// Only the original ball is hidden, not copies made by DuplicateBall.
		Color ballColor = ballObject.GetComponent<SpriteRenderer>().color;
		ballColor.a = 0;
		ballObject.GetComponent<SpriteRenderer>().color = ballColor;
		// Expects the trail as child 0 of the ball.
		ballObject.transform.GetChild(0).gameObject.SetActive(false); //disable the trail
	}

	//show the ball
	public void ShowBall()
	{		
		Color ballColor = ballObject.GetComponent<SpriteRenderer>().color;
		ballColor.a = 1;
		ballObject.GetComponent<SpriteRenderer>().color = ballColor;
		ballObject.transform.GetChild(0).gameObject.SetActive(true); //enable the trail
	}

	IEnumerator EnableBlackHoles()
	{		
		for (int i = 0; i < blackHoles.Length; i++)
		{
			blackHoles [i].SetActive (true);
			// Black holes reuse the effector's spawn effect.
			Instantiate (effectorSpawnEffect, blackHoles [i].transform.position, Quaternion.identity);
		}

		ballScript.FindBlackHoles();
		
		yield return new WaitForSeconds(25);
		
		for (int i = 0; i < blackHoles.Length; i++)
		{
			blackHoles [i].SetActive (false);
		}
	}
}
