using UnityEngine;
using System.Collections;

public class WinterText : MonoBehaviour {
	public string[] words;

	TextMesh myText;

	// Use this for initialization
	void Start () {
		myText = GetComponent<TextMesh> ();
		StartCoroutine ("ChangeText");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator ChangeText()
	{
		yield return new WaitForSeconds (4);

		// Every 4 s a random entry is chosen; the int Range excludes words.Length.
		myText.text = words [Random.Range (0, words.Length)];

		StartCoroutine ("ChangeText");
	}
}
