/*
 * Shows the start prompt two seconds after start. Pressing Space then enables CameraFollow and
 * hides both texts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class StartScreen : MonoBehaviour {
	public Text titleText;
	public Text startText;

	void Start()
	{
		StartCoroutine ("WaitToStart");
	}

	void Update()
	{
		
	}

	IEnumerator WaitToStart()
	{
		yield return new WaitForSeconds (2);
		
		startText.enabled = true;
		StartCoroutine ("StartGame");
	}
	
	IEnumerator StartGame()
	{
		yield return null;
		if(Input.GetKeyDown(KeyCode.Space))
		{
			GetComponent<CameraFollow>().enabled = true;

			titleText.enabled = false;
			startText.enabled = false;
		}
		else
		{
			// Checks again next frame through a fresh coroutine.
			StartCoroutine ("StartGame");
		}
	}
}
