using UnityEngine;

public class IncreaseSpeed : MonoBehaviour {
	public float mySpeed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.tag == "Player")
		{
			// Sets the upward speed used while riding a wall, and it persists afterward.
			coll.GetComponent<Runner_Movement>().rForce = mySpeed;
		}
	}
}
