/*
 * Each frame puts the camera on the Cible object's position and turns it to face Cow_boy; with t
 * of 1, Lerp and Slerp return their targets outright.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour {

	private Transform targetCamera;
	private Vector3 to;
	private Transform targetCharacter;
	
	// Use this for initialization
	void Start () {
		targetCamera = GameObject.Find ("Cible").transform;
		targetCharacter = GameObject.Find ("Cow_boy").transform;
  	}
	
	// Update is called once per frame
	void Update () {
		transform.position = Vector3.Lerp (transform.position, targetCamera.position, 1);
		to = targetCharacter.transform.position - transform.position;
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(to), 1);
	}
}
