/*
 * Keeps the ball moving at a fixed speed set by difficulty and bends its path toward each active
 * black hole every physics step. Whenever the ball leaves the view, it takes a life from the
 * Player found by tag and re-serves from its starting point, or loads the Menu scene at zero
 * lives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

[System.Serializable]
class Ball : MonoBehaviour
{
	public Text lifeText;
	[Tooltip("The VSCanisMajoris ball is heated")]public bool isHeated;
	public float speed = 15;
	[SerializeField]private float serveWait = 1;
	[SerializeField]private float blackHolePull = 20;
	private Vector3 servePosition;
	private List<GameObject> blackHoles = new List<GameObject> ();
	private Player playerScript;

	void Start()
	{
		// Difficulty 1 and 3 give speed 20, 2 gives 15 and 4 gives 30; any other value keeps the
		// set speed.
		if (PlayerPrefs.GetInt ("Difficulty") == 1)
			speed = 20;

		if (PlayerPrefs.GetInt ("Difficulty") == 2)
			speed = 15;

		if (PlayerPrefs.GetInt ("Difficulty") == 3)
			speed = 20;

		if (PlayerPrefs.GetInt ("Difficulty") == 4)
			speed = 30;

		playerScript = GameObject.FindWithTag ("Player").GetComponent<Player> ();
		lifeText.text = " :" + playerScript.playerLife;
		servePosition = transform.position;
		FindBlackHoles ();
		StartCoroutine (ShootBall ());
	}

	public IEnumerator ShootBall()
	{
		transform.position = servePosition;
		GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
		yield return new WaitForSeconds (serveWait);
		// Random.Range(0, 2) yields 0 or 1, so x is -1 or 1; at speed 15 the ball leaves at about
		// (±10.6, -10.6), always downward.
		GetComponent<Rigidbody2D> ().velocity = new Vector2 (Random.Range (0, 2) * 2 - 1, -1).normalized * speed;
	}

	void FixedUpdate()
	{
		Rigidbody2D ballRig = GetComponent<Rigidbody2D> ();

		// A still ball, as during the serve wait, gets no pull and stays put.
		if (ballRig.velocity.magnitude > 0) 
		{
			for (int i = 0; i < blackHoles.Count; i++) 
			{
				if (blackHoles [i].activeInHierarchy)
					ballRig.velocity = ballRig.velocity + (Vector2)(blackHoles [i].transform.position - transform.position).normalized * (blackHolePull * Time.deltaTime);
			}

			// Renormalizing keeps the speed fixed, so the pull only turns the ball.
			ballRig.velocity = ballRig.velocity.normalized * speed;
		}
	}

	void OnBecameInvisible()
	{
		playerScript.playerLife = playerScript.playerLife - 1;
		lifeText.text = " :" + playerScript.playerLife;

		if (playerScript.playerLife <= 0)
			Application.LoadLevel ("Menu");
		else
			StartCoroutine (ShootBall ());
	}

	public void DestroyBall()
	{
		Destroy (gameObject);
	}

	public void FindBlackHoles()
	{
		blackHoles = new List<GameObject> ();

		for (int i = 1; i <= 4; i++) 
		{
			GameObject blackHole = GameObject.FindWithTag ("BlackHole" + i);
			if (blackHole != null)
				blackHoles.Add (blackHole);
		}
	}
}
