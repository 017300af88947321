using UnityEngine;

public class Checkpoint : MonoBehaviour {
	public Transform myObj;
	public bool saved;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		// Claims this checkpoint only while saved is false; myObj becomes the respawn point.
		if (coll.tag == "Player" && !saved) {
			Camera.main.GetComponent<Housekeeping> ().currentCheckpoint = myObj;
		}
	}
}
