using UnityEngine;

public class Housekeeping : MonoBehaviour {
	/// <summary>
	/// Respawn point written by Checkpoint and read by Runner_Movement on DEATH contact.
	/// </summary>
	public Transform currentCheckpoint;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
