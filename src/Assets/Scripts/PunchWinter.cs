/*
 * Start disables Runner_Movement and gravity, shows the arm and rotates the body 90 degrees.
 * Update then eases this object toward the target transform each frame.
 */
using UnityEngine;

public class PunchWinter : MonoBehaviour {
	public float pSpeed;
	public Transform wintersStupidFace;
	public Transform bodyParts;
	public SpriteRenderer arm;
	
	Vector2 velocity = Vector2.zero;
	
	// Use this for initialization
	void Start ()
	{
		GetComponent<Runner_Movement> ().enabled = false;
		arm.enabled = true;
		GetComponent<Rigidbody2D> ().gravityScale = 0f;
		bodyParts.eulerAngles = new Vector3 (0f, 0f, 90f);
		bodyParts.localScale = new Vector3 (1f, bodyParts.localScale.y, 1f);
	}
	
	// Update is called once per frame
	void Update ()
	{	
		// Stops moving once closer than about 0.32 units (0.1 squared).
		if ((wintersStupidFace.position - transform.position).sqrMagnitude > .1f) {
			transform.position = Vector2.SmoothDamp (transform.position, wintersStupidFace.position, ref velocity, pSpeed * Time.deltaTime);
		}
	}
}
