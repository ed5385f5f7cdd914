/*
 * Slides the enemy along x toward the ball each physics step, leaving y and z unchanged.
 */
using UnityEngine;

[System.Serializable]
class EnemyAI : MonoBehaviour
{
	[Tooltip("How fast the enemy closes on the ball's x; negative runs away, 0 stands still")]
	public float movementSpeed = 0.9f;
	private Transform ball;

	void Start()
	{
		ball = GameObject.FindWithTag ("Ball").transform;
	}

	void FixedUpdate()
	{
		Vector3 enemyPosition = transform.position;
		// The move is a share of the gap: with a gap of 2, speed 0.9 and a step of 0.02, it moves
		// 0.036.
		enemyPosition.x = enemyPosition.x + (ball.position.x - enemyPosition.x) * movementSpeed * Time.deltaTime;
		transform.position = enemyPosition;
	}
}
