using UnityEngine;

[System.Serializable]
public class PlayerMovement : MonoBehaviour
{
	public PlayerMovement ()
	{

	}

	public virtual void FixedUpdate ()
	{
		MovePlayer ();
	}

	public virtual void MovePlayer ()
	{
		if (Application.platform == RuntimePlatform.Android ||
				    Application.platform == RuntimePlatform.WindowsPhone8 || 
				    Application.platform == RuntimePlatform.IPhonePlayer) { 
						if (Input.touchCount == 0) return; // no finger on the screen: the paddle stays
						Vector2 playerPosX = Input.GetTouch (0).position; 
						playerPosX = Camera.main.ScreenToWorldPoint (playerPosX); 
						GetComponent<Rigidbody2D> ().position = new Vector2 (playerPosX.x, GetComponent<Rigidbody2D> ().position.y); 
				} else { 
						Vector2 playerPosX = Input.mousePosition; 
						playerPosX = Camera.main.ScreenToWorldPoint (playerPosX); 
						GetComponent<Rigidbody2D> ().position = new Vector2 (playerPosX.x, GetComponent<Rigidbody2D> ().position.y);
				} 
	}
}
