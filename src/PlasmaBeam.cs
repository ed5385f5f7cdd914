/*
 * Acts as a projectile that is pushed upward once when it spawns and then scores or counts hits on
 * whatever trigger collider it enters. Asteroids are destroyed, award the player a point, spawn an
 * explosion and play a sound. Black holes and random paddles are matched by tag, and stars by
 * object name, and each of these gets one added to its hitCount. Once the beam leaves camera view,
 * it waits the length of the explosion clip and then destroys itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlasmaBeam : MonoBehaviour
{
	GameObject asteroid;
	GameObject asteroidObject;
	public Transform asteroidExplosion;
	public AudioSource asteroidExplosionSound;

	private GameObject player;
	private Player playerScript;
		
	protected virtual void Start ()
	{
		// The scene must contain an object tagged "Player" that has a Player component, or the
		// next line fails.
		player = GameObject.FindWithTag ("Player");
		playerScript = player.GetComponent<Player> ();
		asteroid = GameObject.FindWithTag ("Asteroid");
		
		// Force is added only once, so from then on the beam moves by physics alone.
		GetComponent<Rigidbody2D> ().AddForce (Vector2.up * 150);
	}
	
	protected virtual void OnTriggerEnter2D(Collider2D impact)
	{
		if (impact.tag == "Asteroid")
						{
							playerScript.IncrementPoints ();
							Destroy (impact.gameObject);
							// The explosion appears at the beam's position, not the asteroid's.
							Instantiate (asteroidExplosion, gameObject.GetComponent<Transform> ().position, asteroidExplosion.rotation);
							asteroidExplosionSound.Play ();
						}
						
		// Each match adds one to the component's hitCount, and a matched object without that
		// component would throw.
		if (impact.tag == "BlackHole1")
			impact.GetComponent<BlackHole> ().hitCount = impact.GetComponent<BlackHole>().hitCount + 1;

		if (impact.tag == "BlackHole2")
			impact.GetComponent<BlackHole> ().hitCount = impact.GetComponent<BlackHole>().hitCount + 1;

		if (impact.tag == "BlackHole3")
			impact.GetComponent<BlackHole> ().hitCount = impact.GetComponent<BlackHole>().hitCount + 1;

		if (impact.tag == "BlackHole4")
			impact.GetComponent<BlackHole> ().hitCount = impact.GetComponent<BlackHole>().hitCount + 1;

		if (impact.tag == "RandomPaddle1")
			impact.GetComponent<RandomPaddle> ().hitCount = impact.GetComponent<RandomPaddle>().hitCount + 1;
		
		if (impact.tag == "RandomPaddle2")
			impact.GetComponent<RandomPaddle> ().hitCount = impact.GetComponent<RandomPaddle>().hitCount + 1;

		if (impact.tag == "RandomPaddle3")
			impact.GetComponent<RandomPaddle> ().hitCount = impact.GetComponent<RandomPaddle>().hitCount + 1;

		if (impact.tag == "RandomPaddle4")
			impact.GetComponent<RandomPaddle> ().hitCount = impact.GetComponent<RandomPaddle>().hitCount + 1;

		if (impact.name == "Star1")
			impact.GetComponent<Star> ().hitCount = impact.GetComponent<Star>().hitCount + 1;
		
		if (impact.name == "Star2")
			impact.GetComponent<Star> ().hitCount = impact.GetComponent<Star>().hitCount + 1;
		
		if (impact.name == "Star3")
			impact.GetComponent<Star> ().hitCount = impact.GetComponent<Star>().hitCount + 1;

		if (impact.name == "Star4")
			impact.GetComponent<Star> ().hitCount = impact.GetComponent<Star>().hitCount + 1;


	}
	
	/// <summary>
	/// Unity runs an OnBecameInvisible that returns IEnumerator as a coroutine, and
	/// asteroidExplosionSound and its clip must be assigned.
	/// </summary>
	protected virtual IEnumerator OnBecameInvisible()
	{
		yield return new WaitForSeconds (asteroidExplosionSound.clip.length);
		Destroy (gameObject);
	}
}
