/*
 * Reads the Space key and horizontal axis each frame. Circle casts down, up, left and right set
 * the ground, ceiling and wall flags, which choose between a timed jump, a wall climb at rForce or
 * a slide down at fallSpeed. Horizontal input then sets x velocity, facing and the running
 * animation. A collision with a DEATH-tagged object moves the player to Housekeeping's current
 * checkpoint.
 */
using UnityEngine;
using System.Collections;

public class Runner_Movement : MonoBehaviour {
	public float mSpeed;
	public float jForce;
	public float rForce;
	public float velY;
	public float posY;
	public float grav;
	public float distToGround;
	public float topSpeed;
	public float gravLimit;
	public float jumpTime;
	public float curJumpDuration;
	public float fallSpeed;

	public bool canJump, grounded, onWall, jumping, ridingOnWall, hitCeiling;

	public Transform bodyParts;

	public Animator myAnim;

	public AudioClip jump;
	public AudioClip land;
	public AudioClip stab;

	Rigidbody2D rigBod;

	AudioSource myAudSor;

	// Use this for initialization
	void Start () {
		// Half the collider height, used as both the radius and the distance of every circle cast
		// below.
		distToGround = GetComponent<BoxCollider2D> ().bounds.extents.y;
		rigBod = GetComponent<Rigidbody2D> ();
		rigBod.interpolation = RigidbodyInterpolation2D.Interpolate;

		myAudSor = GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {
		Move ();
	}

	//player movement
	void Move()
	{
		CheckGround ();
		CheckCeiling ();

		// canJump is only ever set true (in CheckGround), so jumping is possible only after the
		// first landing.
		if (canJump) {
			if(Input.GetKeyDown (KeyCode.Space))
			{
				myAudSor.clip = jump;
				myAudSor.pitch = Random.Range (.8f, 1f);
				myAudSor.Play ();
				myAnim.SetFloat ("jumping", .4f);
			}

			if (Input.GetKey (KeyCode.Space)) {
				jumping = true;
			}
		}

		// CheckRight runs only when CheckLeft finds no wall, because of short-circuit evaluation.
		if (CheckLeft () || CheckRight ()) {
			onWall = true;
		} else {
			onWall = false;
			bodyParts.eulerAngles = Vector3.zero;
		}

		if (!onWall) {
			// While grounded this resets the timer every frame. Once airborne, holding Space keeps
			// the rise at jForce until jumpTime passes; for example, jumpTime 0.3 gives 0.3 s of
			// constant rise.
			if (jumping && grounded) {
				curJumpDuration = 0;
				rigBod.velocity = new Vector2(rigBod.velocity.x, jForce);
			}

			if(jumping)
			{
				curJumpDuration += Time.deltaTime;
				print (curJumpDuration.ToString());

				if(curJumpDuration < jumpTime)
				{
					if(!ridingOnWall)
					{
						rigBod.velocity = new Vector2(rigBod.velocity.x, jForce);
					}
					else
					{
						rigBod.velocity = new Vector2(rigBod.velocity.x, rForce);
					}
				}
			}

			if(Input.GetKeyUp (KeyCode.Space))
			{
				jumping = false;
			}
		}
		else {
			// Holding Space on a wall climbs at rForce and holds the timer at zero. Without it the
			// player slides down at -fallSpeed.
			if (jumping) {
				ridingOnWall = true;
				curJumpDuration = 0;
				rigBod.velocity = new Vector2(rigBod.velocity.x, rForce);
			} else {
				rigBod.velocity = new Vector2(rigBod.velocity.x, -fallSpeed);
			}

			if(Input.GetKeyUp (KeyCode.Space))
			{
				jumping = false;
			}
		}

		// Keeps the vertical speed chosen above but takes x only from input, so any earlier x
		// speed is dropped.
		Vector2 velocity = new Vector2 (Input.GetAxis ("Horizontal") * mSpeed, rigBod.velocity.y);

		// Zero input keeps the last facing. Nonzero input overrides the scale set by the wall
		// checks.
		if (velocity.x > 0) {
			bodyParts.localScale = new Vector3 (1, bodyParts.localScale.y, 1);
		} else if (velocity.x < 0) {
			bodyParts.localScale = new Vector3 (-1, bodyParts.localScale.y, 1);
		}

		print (Mathf.Abs (velocity.x).ToString ());

		if (Mathf.Abs (velocity.x) > .2f) {
			myAnim.SetFloat ("running", 1);
			// Animation speed follows input; for example, axis 0.5 times mSpeed 10 gives 5.
			myAnim.speed = Mathf.Abs (velocity.x);
		} else if (ridingOnWall) {
			myAnim.SetFloat ("running", 1);
		}
		else {
			myAnim.SetFloat ("running", 0);
		}
		rigBod.velocity = velocity;
	}

	//check ground
	void CheckGround()
	{
		//raycast hit ground
		RaycastHit2D groundHit;
		groundHit = Physics2D.CircleCast (transform.position, distToGround, -Vector2.up, distToGround);

		if(groundHit)
		{
			// Landing sound and animation fire only on the first grounded frame.
			if(!grounded)
			{
				myAnim.SetFloat ("jumping", .8f);
				myAudSor.clip = land;
				myAudSor.pitch = Random.Range (.8f, 1f);
				myAudSor.Play ();

				StartCoroutine("Land");
			}
			grounded = true;
			canJump = true;
			jumping = false;
			ridingOnWall = false;

			velY = 0;
			posY = 0;
		}
		else
		{
			grounded = false;
		}
	}

	void CheckCeiling()
	{
		//raycast hit ceiling
		RaycastHit2D ceilingHit;
		ceilingHit = Physics2D.CircleCast (transform.position, distToGround, Vector2.up, distToGround);
		
		if(ceilingHit)
		{
			hitCeiling = true;
			onWall = false;
		}
		else
		{
			hitCeiling = false;
		}
	}

	RaycastHit2D CheckLeft()
	{
		RaycastHit2D wallHit;
		wallHit = Physics2D.CircleCast (transform.position, distToGround, -Vector2.right, distToGround);

		if(wallHit)
		{
			// A wall on the left rotates the body -90 degrees and faces it left; CheckRight
			// mirrors this with 90 degrees.
			bodyParts.eulerAngles = new Vector3 (0, 0, -90);
			bodyParts.localScale = new Vector3(-1, bodyParts.localScale.y, 1);

			myAnim.SetFloat ("jumping", .8f);
			StartCoroutine("Land");
		}

		return wallHit;
	}

	/// <summary>
	/// Resets the jumping parameter 0.2 s later. A new one starts every frame a wall is touched.
	/// </summary>
	IEnumerator Land()
	{
		yield return new WaitForSeconds (.2f);

		myAnim.SetFloat ("jumping", 0f);
	}

	RaycastHit2D CheckRight()
	{
		RaycastHit2D wallHit;
		wallHit = Physics2D.CircleCast (transform.position, distToGround, Vector2.right, distToGround);
		
		if(wallHit)
		{
			bodyParts.eulerAngles = new Vector3 (0, 0, 90);
			bodyParts.localScale = new Vector3(1, bodyParts.localScale.y, 1);

			myAnim.SetFloat ("jumping", .8f);		
			StartCoroutine("Land");
		}

		return wallHit;
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		myAudSor.clip = land;
		myAudSor.pitch = Random.Range (.8f, 1f);
		myAudSor.Play ();

		// Every collision first plays the land sound. A DEATH tag replaces it with the stab sound
		// and teleports the player without resetting velocity.
		if(coll.transform.tag == "DEATH")
		{
			myAudSor.clip = stab;
			myAudSor.pitch = Random.Range (.8f, 1f);
			myAudSor.Play ();

			this.transform.position = Camera.main.GetComponent<Housekeeping>().currentCheckpoint.position;
		}
	}
}
