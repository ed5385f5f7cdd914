/*
 * Makes the object follow the pointer across the screen each physics step, moving its Rigidbody2D
 * to the first touch's or the mouse's world x while keeping its y; with no touch on a mobile
 * platform it stays put.
 */
using UnityEngine;

[System.Serializable]
public class PlayerMovement : MonoBehaviour
{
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
						Vector2 pointerPosition = Input.GetTouch (0).position; 
						pointerPosition = Camera.main.ScreenToWorldPoint (pointerPosition); 
						GetComponent<Rigidbody2D> ().position = new Vector2 (pointerPosition.x, GetComponent<Rigidbody2D> ().position.y); 
				} else { 
						Vector2 pointerPosition = Input.mousePosition; 
						pointerPosition = Camera.main.ScreenToWorldPoint (pointerPosition); 
						GetComponent<Rigidbody2D> ().position = new Vector2 (pointerPosition.x, GetComponent<Rigidbody2D> ().position.y);
				} 
	}
}
