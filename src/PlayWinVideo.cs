/*
 * Plays a full-screen movie on a black background, then loads the Menu scene after 44 seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayWinVideo : MonoBehaviour
{
	public IEnumerator Start ()
	{
		Handheld.PlayFullScreenMovie ("projectgordo1.mp4", Color.black);
		yield return new WaitForSeconds (44f);
		Application.LoadLevel ("Menu");
	}
}
