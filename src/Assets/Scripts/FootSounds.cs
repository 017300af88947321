using UnityEngine;

public class FootSounds : MonoBehaviour {
	public AudioClip step;
	AudioSource myAudSor;
	// Use this for initialization
	void Start () {
		myAudSor = GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void PlayFootStep()
	{
		myAudSor.clip = step;
		// Pitch varies between 0.8 and 1 so repeated steps sound different.
		myAudSor.pitch = Random.Range (.8f, 1f);
		myAudSor.Play ();
	}
}
