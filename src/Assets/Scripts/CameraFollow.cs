using UnityEngine;

/// <summary>
/// Smoothly follows the object tagged "Player" on x and y, with z fixed at -10.
/// </summary>
public class CameraFollow : MonoBehaviour {
	public float fSpeed;

	private Transform player;
	Vector3 velocity = Vector3.zero;
	// Use this for initialization
	void Start ()
	{
		player = GameObject.FindGameObjectWithTag ("Player").transform;
	}
	
	// Update is called once per frame
	void Update ()
	{	
		Vector3 goalPos = new Vector3 (player.position.x, player.position.y, -10);
		// fSpeed is SmoothDamp's smooth time in seconds; larger values lag more.
		transform.position = Vector3.SmoothDamp (transform.position, goalPos, ref velocity, fSpeed);
	}
}
