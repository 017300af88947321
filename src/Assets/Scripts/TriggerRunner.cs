using UnityEngine;

public class TriggerRunner : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.transform.tag == "Player") {
			// Enabling PunchWinter runs its Start, which disables Runner_Movement.
			coll.GetComponent<PunchWinter>().enabled = true;
		}
	}
}
