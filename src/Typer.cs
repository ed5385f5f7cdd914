using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[System.Serializable]
public class Typer : MonoBehaviour
{
	public string msg;
	[SerializeField] float letterPause = 0.05f;

	//types msg into this object's text one letter at a time
	public IEnumerator TypeIn()
	{
		Text typedText = GetComponent<Text>();
		typedText.text = "";

		foreach (char letter in msg)
		{
			typedText.text += letter;
			yield return new WaitForSeconds(letterPause);
		}
	}
}
