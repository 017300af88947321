/*
 * Plays the punch clip on start, shows the title after five seconds and the start prompt two
 * seconds later, then reloads the current level when Space is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class EndScreen : MonoBehaviour {
	public Text titleText;
	public Text startText;

	public AudioClip punch;

	AudioSource myAudSor;

	void Start()
	{
		myAudSor = GetComponent<AudioSource> ();
		myAudSor.clip = punch;
		myAudSor.pitch = 1;
		myAudSor.Play ();

		StartCoroutine ("WaitToStart");
	}

	void Update()
	{

	}

	IEnumerator WaitToStart()
	{
		yield return new WaitForSeconds (5);

		titleText.enabled = true;

		yield return new WaitForSeconds (2);

		startText.enabled = true;
		StartCoroutine ("StartGame");
	}

	IEnumerator StartGame()
	{
		yield return null;
		if(Input.GetKeyDown(KeyCode.Space))
		{
			Application.LoadLevel (Application.loadedLevel);
		}
		else
		{
			// Space was not pressed this frame, so a new coroutine waits one more frame and checks
			// again.
			StartCoroutine ("StartGame");
		}
	}
}
