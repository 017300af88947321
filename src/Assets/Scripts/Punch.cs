using UnityEngine;

public class Punch : MonoBehaviour {
	public PunchWinter myPawnch;

	public Transform myObj;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		transform.position = myObj.position;
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		// Hitting Winter stops the homing move and enables the end screen.
		if (coll.tag == "Winter") {
			myPawnch.enabled = false;

			Camera.main.GetComponent<EndScreen> ().enabled = true;


		}
	}

}
