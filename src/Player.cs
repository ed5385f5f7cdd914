/*
 * Drives the paddle: each physics step it moves the rigidbody to the pointer's world x, mirrored
 * on the "InvertedPlayer" level while randVal is 1, and each frame it applies the scale fields and
 * runs the fade or flame effects of particular levels. Ball collisions add points scaled by the
 * stored Difficulty and, in survival, save best scores to PlayerPrefs and may push the paddle up.
 * Trigger contacts with tagged pickups play audio, start timed effects through coroutines or
 * Invoke loops, and count pickups. randVal is the shared switch for inversion and fading, and
 * scaleX/scaleY are shared by the growth invokes, the cap check and the delayed reset.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
class Player : MonoBehaviour
{
	/// <summary>
	/// Float score, shown without decimals through the "F0" format.
	/// </summary>
	public float playerScore = 0;
	/// <summary>
	/// Paddle scale, written to the transform every Update; 1.6 is the resting size that
	/// ResetPlayerSize restores.
	/// </summary>
	float scaleX = 1.6f;
	float scaleY = 1.6f;
	/// <summary>
	/// Material alpha on DisappearingPlayer; values strictly between 0 and 1 turn the pulse child
	/// on.
	/// </summary>
	float alpha = 1;
	float pulseTimer = 1;
	public Text scoreText;
	public Transform plasmaBeam;
	public Transform playerFire;
	/// <summary>
	/// Seconds the fire child stays visible on VSCanisMajoris; CheckFlames counts it down and puts
	/// it back to 1.3.
	/// </summary>
	float flamingTime = 1.3f;
	/// <summary>
	/// Lives shown in the ball's life text; AllocateExtraLife adds 3 and PlusOneLife adds 1.
	/// </summary>
	public float playerLife = 5;
	[SerializeField]private Ball theBall;
	[SerializeField]private AudioSource powerUpAudio;
	/// <summary>
	/// Indexed by pickup: 0 PlusFive, 1 ClearField, 2 GrowPlayer, 3 PlasmaGun, 4 GrowBall, 5
	/// PlusOneLife, 6 ExtraTime, 7 SlowBall, so it needs at least eight entries.
	/// </summary>
	[SerializeField]private AudioSource[] powerUpNameAudio;

	[SerializeField]private Transform clearFieldFlash;
	[SerializeField]private LevelSetup levelSetup;
	/// <summary>
	/// Seconds between beam pairs while the plasma gun runs, kept between 0.1 and 1 by the range.
	/// </summary>
	[SerializeField][Range(0.1f,1)] private float gunFireRate = 0.1f;
	[SerializeField]private AudioSource gunAudio;
	/// <summary>
	/// 0 or 1; 1 inverts movement on InvertedPlayer and fades the paddle on DisappearingPlayer.
	/// </summary>
	[HideInInspector]public int randVal;
	[Tooltip("Speed at which player is pushed upward")]public float moveUpPlayerSpeed = 200000000;
	/// <summary>
	/// Session count in survival, compared with the stored best in CountPowerUpsCollected.
	/// </summary>
	private int powerupsCollected = 0;

	[SerializeField]private SurvivalModeTrolls survivalTrolls;
	/// <summary>
	/// Counted only while the trolls' messWithPlayerPosition flag is set; odd counts push the
	/// paddle up.
	/// </summary>
	private int hitCount;

	protected virtual void Start()
	{
		// Applies the one-time bonus-life check, then rerolls randVal every 3 seconds after a 7
		// second delay.
		AllocateExtraLife();
		InvokeRepeating ("RandomlyInvertPlayer", 7, 3);

		// In survival the paddle passes through the trolls' barrier collider instead of being
		// stopped by it.
		if (Application.loadedLevelName == "SurvivalMode")
			Physics2D.IgnoreCollision (survivalTrolls.barrier.GetComponent<BoxCollider2D> (), GetComponent<Collider2D> ());
		
	}

	/// <summary>
	/// The key's presence, not its value, grants 3 lives, and deleting it stops the bonus from
	/// applying again; for example 5 lives become 8.
	/// </summary>
	public virtual void AllocateExtraLife() 
	{
		if (PlayerPrefs.HasKey ("BonusLivesRewardAmount")) 
		{
			playerLife = playerLife + 3;
			theBall.lifeText.text = " :" + playerLife;
			PlayerPrefs.DeleteKey ("BonusLivesRewardAmount");			
		}
	}



	protected virtual void RandomlyInvertPlayer()
	{
		// The int overload of Random.Range excludes the upper bound, so this yields 0 or 1.
		randVal = UnityEngine.Random.Range (0, 2);
	}
	protected virtual void FixedUpdate ()
	{
		// On InvertedPlayer the mirrored move runs after the normal one in the same step, so its x
		// is the one kept while randVal is 1.
		if (Application.loadedLevelName != "VSCanisMajoris") 
		{
		PlayerMovement ();

			if (Application.loadedLevelName == "InvertedPlayer" && randVal > 0) 
				InvertMovement ();
		}

		// On VSCanisMajoris the paddle is held still while its fire child is active.
		if (Application.loadedLevelName == "VSCanisMajoris") 
		{
			if (!playerFire.gameObject.activeInHierarchy) 
				PlayerMovement ();
		}
		
	}
	
	protected virtual void Update ()
	{		
		// Scale is reapplied every frame so growth and reset take effect; StopGrowth then cancels
		// the growth invokes once the caps are reached.
		Vector2 theScale = new Vector2 (scaleX, scaleY);
		GetComponent<Transform> ().localScale = theScale;
		StopGrowth ();
		StartCoroutine (ResetPlayerSize ());
		
		if (Application.loadedLevelName == "DisappearingPlayer") 
		{
			// PulsePlayer changes alpha before it is written to the material; once alpha reaches 0
			// or below, the pulse child turns off.
			PulsePlayer ();

			Color playerColor = GetComponent<Renderer>().material.color;
			playerColor.a = alpha;
			GetComponent<Renderer>().material.color = playerColor;

			if (alpha < 1 && alpha > 0)
				PulseOn ();
			else PulseOff ();
		}

		if (Application.loadedLevelName == "VSCanisMajoris")
			CheckFlames ();


	}

	void Vibration()
	{
		Handheld.Vibrate();
	}

	/// <summary>
	/// One AddForce call with the default force mode, used on odd survival hits.
	/// </summary>
	public virtual void MovePaddleUpwards()
	{
		Debug.Log ("Called paddle");
		GetComponent<Rigidbody2D> ().AddForce (Vector2.up * moveUpPlayerSpeed);
	}

	
	protected virtual void OnCollisionEnter2D (Collision2D struckObject)
	{
		if (struckObject.collider.tag == "Ball") 
		{
			
			// NearingUrAnus gives no points for ball hits.
			if (Application.loadedLevelName != "NearingUrAnus")
				IncrementPoints ();

			if (Application.loadedLevelName == "SurvivalMode")
			{

			// The survival best is saved before the paddle is reset; ties write the same value
			// again.
			if (playerScore >= PlayerPrefs.GetInt ("HighestScoreInSurvival"))
				PlayerPrefs.SetInt ("HighestScoreInSurvival", (int)playerScore);


				// Each survival hit snaps the paddle to y = -4 and stops it, so upward pushes
				// don't build up.
				GetComponent<Transform>().position = new Vector3 (transform.position.x, -4, transform.position.z);
				GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
			// With the troll flag on, hits 1, 3, 5 push the paddle up and return early, skipping
			// the fire and vibration steps; even hits fall through.
			if (survivalTrolls.messWithPlayerPosition) 
			{
				++hitCount;
				if (hitCount % 2 != 0) {
					MovePaddleUpwards ();
					return;
				}
			}
			
			}

			// A heated ball lights the fire child, which on VSCanisMajoris freezes movement until
			// CheckFlames hides it.
			if (theBall.isHeated) 
			{
				Debug.Log ("Heated");
				playerFire.gameObject.SetActive (true);
			}

			// A stored Toggle of 1 vibrates the device on each ball hit.
			if (PlayerPrefs.GetInt ("Toggle") == 1) 
				Vibration ();
				
		}
	}

	/// <summary>
	/// Counts down only while the fire shows; at 0 or below it hides the fire and restores 1.3
	/// seconds, about 78 frames at 60 fps.
	/// </summary>
	void CheckFlames()
	{
		if (playerFire.gameObject.activeInHierarchy)
			flamingTime = flamingTime - Time.deltaTime;

		if (flamingTime <= 0) 
		{
			playerFire.gameObject.SetActive (false);
			flamingTime = 1.3f;
		}
	}

	/// <summary>
	/// Counts only in SurvivalMode; GetInt returns 0 for a missing key, so on a first run the first
	/// pickup stores 1.
	/// </summary>
	public virtual void CountPowerUpsCollected()
	{
		if (Application.loadedLevelName == "SurvivalMode") 
		{
			++powerupsCollected;

			if (powerupsCollected >= PlayerPrefs.GetInt ("PowerupsCollectedInSurvival")) 
			{
				PlayerPrefs.SetInt ("PowerupsCollectedInSurvival", powerupsCollected);
				Debug.Log ("incremented by 1 powerup");
			}
		}
	}

	/// <summary>
	/// Runs as a coroutine so enemy pickups can wait and then undo their effect; a waiting branch
	/// delays the tag checks after it for the same contact. enemyHit is looked up only on
	/// NearingUrAnus.
	/// </summary>
	protected virtual IEnumerator OnTriggerEnter2D(Collider2D touchedObject)
	{
		
		EnemyAI enemyHit = null;

		if (Application.loadedLevelName == "NearingUrAnus")
			enemyHit = GameObject.FindWithTag ("Enemy").GetComponent<EnemyAI> ();

		if (touchedObject.GetComponent<Collider2D> ().tag == "PlasmaGun") 
		{
			// Fires beam pairs for 20 seconds.
			StartCoroutine(ShootPlasmaBeams ());
			powerUpNameAudio[3].Play ();
			powerUpAudio.Play ();
			CountPowerUpsCollected ();
		}
		
		if (touchedObject.GetComponent <Collider2D> ().tag == "GrowPlayer") 
		{
			powerUpAudio.Play ();
			powerUpNameAudio[2].Play ();

			// The frame time at pickup becomes the repeat interval, so growth ticks about once per
			// frame until StopGrowth cancels each axis.
			InvokeRepeating ("GrowPlayerX", 0, Time.deltaTime);
			InvokeRepeating ("GrowPlayerY", 0, Time.deltaTime);
			CountPowerUpsCollected ();
		}
		
		if (touchedObject.GetComponent <Collider2D> ().tag == "GrowBall") 
		{
			powerUpAudio.Play ();
			powerUpNameAudio[4].Play ();
			StartCoroutine (GrowBall ());
			CountPowerUpsCollected ();
		}
		
		if (touchedObject.GetComponent <Collider2D> ().tag == "SlowBall") 
		{
			powerUpAudio.Play ();
			powerUpNameAudio[7].Play();
			StartCoroutine(SlowBall ());
			CountPowerUpsCollected ();
		}
		

		// Slows the enemy to 0.3 for 10 seconds, then sets it to 0.9.
		if (touchedObject.GetComponent<Collider2D> ().tag == "SlowEnemy") 
		{
			powerUpAudio.Play ();
			enemyHit.movementSpeed = 0.3f;
			yield return new WaitForSeconds (10);
			enemyHit.movementSpeed = 0.9f;
		}
		
		if (touchedObject.GetComponent<Collider2D> ().tag == "InvertEnemy") 
		{
			powerUpAudio.Play ();
			// Negating twice restores the sign after 5 seconds: 0.9 becomes -0.9, then 0.9 again.
			enemyHit.movementSpeed = enemyHit.movementSpeed * (-1);
			yield return new WaitForSeconds (5);
			enemyHit.movementSpeed = enemyHit.movementSpeed * (-1);
		}
		
		
		if (touchedObject.GetComponent<Collider2D> ().tag == "FreezeEnemy") 
		{
			powerUpAudio.Play ();
			// Stops the enemy for 10 seconds, then sets its speed to 0.9.
			enemyHit.movementSpeed = 0;
			yield return new WaitForSeconds (10);
			enemyHit.movementSpeed = 0.9f;
		}
		
		if (touchedObject.GetComponent<Collider2D> ().tag == "SpeedUpBall")
		{
			powerUpAudio.Play ();
			StartCoroutine (SpeedUpBall ());
			CountPowerUpsCollected ();
		}
		
		if (touchedObject.GetComponent<Collider2D> ().tag == "ClearField") 
		{
			powerUpAudio.Play ();
			powerUpNameAudio[1].Play ();
			// Each destroyed asteroid scores like a ball hit, so 6 asteroids at Difficulty 2 add
			// 12 points.
			Instantiate (clearFieldFlash, clearFieldFlash.position, Quaternion.identity);
			GameObject[] asteroidsCleared = GameObject.FindGameObjectsWithTag ("Asteroid");
			
			for (int i = 0; i < asteroidsCleared.Length; i++) 
			{
				Destroy (asteroidsCleared [i]);
				IncrementPoints ();
			}

			if (Application.loadedLevelName == "VSCanisMajoris")
				ClearStars ();
			
			if (Application.loadedLevelName == "ProximaCentauri")
				StartCoroutine (ClearBlackHoles ());

			if (Application.loadedLevelName == "RandomPaddles")
				ClearSentinels ();

			CountPowerUpsCollected ();
		}
		
		if (touchedObject.GetComponent<Collider2D> ().tag == "ExtraTime") 
		{
			powerUpAudio.Play ();
			powerUpNameAudio[6].Play ();
			levelSetup.ExtraTime ();
			CountPowerUpsCollected ();
		}
		
		if (touchedObject.GetComponent<Collider2D> ().tag == "PlusFive") 
		{
			powerUpAudio.Play ();
			powerUpNameAudio[0].Play ();
			// Adds a flat 5, whatever the difficulty.
			playerScore = playerScore + 5;
			scoreText.text = "   Score: " + playerScore.ToString ("F0");
			CountPowerUpsCollected ();
		}
		
		if (touchedObject.GetComponent<Collider2D> ().tag == "PlusOneLife") 
		{
			powerUpAudio.Play ();
			powerUpNameAudio[5].Play ();
			playerLife = playerLife + 1;
			theBall.lifeText.text = " :" + playerLife;
			CountPowerUpsCollected ();
		}
	}

	protected virtual void ClearStars()
	{
		var starField = GameObject.FindGameObjectsWithTag ("Stars");

		for (int i= 0; i < starField.Length; i++) 
		{
			starField [i].SetActive (false);
		}
	}

	/// <summary>
	/// References are taken before disabling because FindWithTag doesn't return inactive objects;
	/// keeping them is what allows reactivation after 10 seconds. A tag with no match gives null
	/// and is skipped.
	/// </summary>
	protected virtual IEnumerator ClearBlackHoles()
	{
		GameObject blackHole1 = GameObject.FindWithTag ("BlackHole1");
		GameObject blackHole2 = GameObject.FindWithTag ("BlackHole2");
		GameObject blackHole3 = GameObject.FindWithTag ("BlackHole3");
		GameObject blackHole4 = GameObject.FindWithTag ("BlackHole4");

		if (blackHole1 != null) blackHole1.SetActive (false);
		if (blackHole2 != null) blackHole2.SetActive (false);
		if (blackHole3 != null) blackHole3.SetActive (false);
		if (blackHole4 != null) blackHole4.SetActive (false);

		yield return new WaitForSeconds (10);

		if (blackHole1 != null) blackHole1.SetActive (true);
		if (blackHole2 != null) blackHole2.SetActive (true);
		if (blackHole3 != null) blackHole3.SetActive (true);
		if (blackHole4 != null) blackHole4.SetActive (true);

	}

	protected virtual void ClearSentinels()
	{
		GameObject[] randomPaddles = GameObject.FindGameObjectsWithTag ("RandomPaddle4");
		for (int i = 0; i < randomPaddles.Length; i++) 
		{
			randomPaddles[i].SetActive(false);
		}
	}

	/// <summary>
	/// On Android, Windows Phone 8 and iPhone the first touch is followed, elsewhere the mouse;
	/// only x changes.
	/// </summary>
	void PlayerMovement()
	{
		
		if (Application.platform == RuntimePlatform.Android || 
		    Application.platform == RuntimePlatform.WindowsPhone8 || 
		    Application.platform == RuntimePlatform.IPhonePlayer) 
		{ 
			if (Input.touchCount == 0) return; // no finger on the screen: the paddle stays
			Vector2 pointerPosition = Input.GetTouch (0).position; 
			// Assigning the Vector3 result to a Vector2 drops z.
			pointerPosition = Camera.main.ScreenToWorldPoint (pointerPosition); 
			GetComponent<Rigidbody2D>().position = new Vector2 (pointerPosition.x, GetComponent<Rigidbody2D>().position.y); 

		} else 
		{ 
			Vector2 pointerPosition = Input.mousePosition; 
			pointerPosition = Camera.main.ScreenToWorldPoint (pointerPosition); 
			GetComponent<Rigidbody2D>().position = new Vector2 (pointerPosition.x, GetComponent<Rigidbody2D>().position.y);
		} 
	}
	
	IEnumerator ShootPlasmaBeams()
	{
			// With a rate of 0.1, about 200 pairs spawn over the 20 seconds.
			InvokeRepeating ("InstantiateBeams", 0, gunFireRate);
			yield return new WaitForSeconds (20f);
			CancelInvoke ("InstantiateBeams");
	}

	/// <summary>
	/// Difficulty 1 adds 1, 2 adds 2, 3 adds 4, 4 adds 10; any other value adds nothing but still
	/// refreshes the text.
	/// </summary>
	public virtual void IncrementPoints()
	{

		if (PlayerPrefs.GetInt ("Difficulty") == 1)
		playerScore = playerScore + 1f;

		if (PlayerPrefs.GetInt ("Difficulty") == 2)
		playerScore = playerScore + 2f;

		if (PlayerPrefs.GetInt ("Difficulty") == 3)
		playerScore = playerScore + 4f;

		if (PlayerPrefs.GetInt ("Difficulty") == 4)
		playerScore = playerScore + 10f;

		scoreText.text = "   Score: " + playerScore.ToString ("F0");
	}
	
	void InstantiateBeams()
	{
		gunAudio.Play ();
		// Subtracting these offsets puts one beam 1 unit right and one 1 unit left, both 0.5 above
		// the paddle.
		Instantiate (plasmaBeam, GetComponent<Transform>().position - new Vector3(-1,-0.5f,0), plasmaBeam.rotation);
		Instantiate (plasmaBeam, GetComponent<Transform>().position - new Vector3(1,-0.5f,0), plasmaBeam.rotation);
	}
	
	void GrowPlayerX()
	{
		scaleX += Time.deltaTime;
	}
	
	void GrowPlayerY()
	{
		scaleY += Time.deltaTime;
	}
	
	/// <summary>
	/// Y stops at 2 and X at 3; the check follows the scale write, so one tick can pass the cap
	/// slightly.
	/// </summary>
	void StopGrowth()
	{
		if(scaleY >= 2)
			CancelInvoke("GrowPlayerY");
		if(scaleX >= 3)
			CancelInvoke("GrowPlayerX");  	
	}
	
	/// <summary>
	/// Waits only when the scale is above 1.6, then sets both axes back to 1.6 after 15 seconds.
	/// </summary>
	IEnumerator ResetPlayerSize()
	{
		if (GetComponent<Transform>().localScale.x > 1.6f) 
		{
			yield return new WaitForSeconds (15);
			scaleX = 1.6f;
			scaleY = 1.6f;
		}
	}
	
	IEnumerator GrowBall()
	{
		// Ball is set to 4x scale for 10 seconds, then to 1x, found by tag again after the wait.
		GameObject.FindWithTag("Ball").GetComponent<Transform>().localScale = new Vector2(4,4);
		yield return new WaitForSeconds(10);
		GameObject.FindWithTag("Ball").GetComponent<Transform>().localScale = new Vector2(1,1);
	}
	
	IEnumerator SlowBall()
	{
		var ball = GameObject.FindWithTag ("Ball");
		var ballScript = ball.GetComponent<Ball> ();
		ballScript.speed = 10;
		yield return new WaitForSeconds (15);

		// After 15 seconds the speed follows Difficulty: 1 and 3 give 20, 2 gives 15, 4 gives 30;
		// other values keep 10.
		if (PlayerPrefs.GetInt ("Difficulty") == 1)
			ballScript.speed = 20;

		if (PlayerPrefs.GetInt ("Difficulty") == 2)
			ballScript.speed = 15;

		if (PlayerPrefs.GetInt ("Difficulty") == 3)
			ballScript.speed = 20;

		if (PlayerPrefs.GetInt ("Difficulty") == 4)
			ballScript.speed = 30;
	}
	
	IEnumerator SpeedUpBall()
	{
		var ball = GameObject.FindWithTag ("Ball");
		var ballScript = ball.GetComponent<Ball> ();
		// Ball speed is 35 for 15 seconds, then set by Difficulty as in SlowBall.
		ballScript.speed = 35;
		yield return new WaitForSeconds (15);

		if (PlayerPrefs.GetInt ("Difficulty") == 1)
			ballScript.speed = 20;

		if (PlayerPrefs.GetInt ("Difficulty") == 2)
			ballScript.speed = 15;

		if (PlayerPrefs.GetInt ("Difficulty") == 3)
			ballScript.speed = 20;

		if (PlayerPrefs.GetInt ("Difficulty") == 4)
			ballScript.speed = 30;
	}
	
	void FadeInPlayer()
	{
		alpha = 1;
	}

	void SetPulseTimer()
	{
		pulseTimer = pulseTimer - Time.deltaTime;
	}

	void FadePlayerOut()
	{
		alpha = alpha - Time.deltaTime;
	}

	void PulseOn()
	{
		// Needs a child named PulseObject.
		Transform pulseObject = transform.FindChild ("PulseObject");
		pulseObject.gameObject.SetActive (true);
	}

	void PulseOff()
	{
		Transform pulseObject = transform.FindChild ("PulseObject");
		pulseObject.gameObject.SetActive (false);
	}

	/// <summary>
	/// With randVal 1, alpha drops by frame time, fading from 1 to 0 in about one second; with 0 it
	/// returns to full.
	/// </summary>
	void PulsePlayer()
	{


		if (randVal > 0) 
		{
			FadePlayerOut ();
			SetPulseTimer ();
		}

		else FadeInPlayer ();
	}

	void InvertMovement()
	{
		if (Application.platform == RuntimePlatform.Android ||
		    Application.platform == RuntimePlatform.WindowsPhone8 || 
		    Application.platform == RuntimePlatform.IPhonePlayer) 
		{ 
			if (Input.touchCount == 0) return; // no finger on the screen: the paddle stays
			Vector2 pointerPosition = Input.GetTouch (0).position; 
			pointerPosition = Camera.main.ScreenToWorldPoint (pointerPosition); 
			// Negating x mirrors the paddle across x = 0.
			GetComponent<Rigidbody2D>().position = new Vector2 (-pointerPosition.x, GetComponent<Rigidbody2D>().position.y); 
			
		} else 
		{ 
			Vector2 pointerPosition = Input.mousePosition; 
			pointerPosition = Camera.main.ScreenToWorldPoint (pointerPosition); 
			GetComponent<Rigidbody2D>().position = new Vector2 (-pointerPosition.x, GetComponent<Rigidbody2D>().position.y);
		}
	}
}
