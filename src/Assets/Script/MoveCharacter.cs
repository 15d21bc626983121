/*
 * Moves the player through its CharacterController from keyboard input: Vertical moves forward or
 * back, Shift uses speedRun, Horizontal turns, and Space plays a punch. Each Update builds a local
 * move vector, chooses an animation, converts the vector to world space and applies it scaled by
 * frame time. A touch from a collider named R_Hand costs one point of Global.healthMain.
 */
using UnityEngine;

public class MoveCharacter : MonoBehaviour {

	public float speed;
	public float speedRotate;
	public float gravity;
	public float speedRun;

    public Animation anim;
    public bool isHitting;
    private CharacterController controller;	
	private Vector3 moveDirection;
	private float deltaTime;
	private Transform characterContent;
    private bool walk;
    private bool run;

    // Use this for initialization
    void Start () {
		controller = GetComponent<CharacterController>();
		characterContent = transform.Find("Perso1");
	}

	// Update is called once per frame
	void Update () {
		deltaTime = Time.deltaTime;

		if (Input.GetKey (KeyCode.LeftShift) || Input.GetKey (KeyCode.RightShift))
		{
			moveDirection = new Vector3 (0, 0, Input.GetAxis ("Vertical") * speedRun);
            run = true;
            anim.CrossFade("Run", 1);
            moveDirection.y -= gravity;
        }
		else if (Input.GetAxis ("Vertical") > 0)
		{
			moveDirection = new Vector3 (0, 0, Input.GetAxis ("Vertical") * speed);
            walk = true;
            anim.CrossFade("Walk", 1);
            moveDirection.y -= gravity;
        }
        else if (Input.GetAxis("Vertical") < 0)
        {
            moveDirection = new Vector3(0, 0, Input.GetAxis("Vertical") * speed);
            walk = true;
            anim.CrossFade("Walk", 1);
            moveDirection.y -= gravity;
        }
        else
        {
            moveDirection = Vector3.zero;
        }

        if (Input.GetKey(KeyCode.Space))
        {
            isHitting = true;
            anim.CrossFade("Armature|Punch_01", 1);
        }
        // isHitting stays true until the punch clip stops playing, which keeps the Idle crossfade
        // below from cutting the punch short.
        if (!anim["Armature|Punch_01"].enabled)
        {
            isHitting = false;
        }
        // walk and run reset only when no key is held, so holding any key keeps Idle from playing.
        if (!Input.anyKey)
        {
            walk = false;
            run = false;
        }
        if (!walk && !run && !isHitting)
        {
            anim.CrossFade("Idle");
            moveDirection.y -= gravity;
        }

        moveDirection = transform.TransformDirection(moveDirection);
        transform.Rotate(new Vector3(0 , Input.GetAxis("Horizontal") * deltaTime * speedRotate, 0));
        // Gravity is subtracted once per frame in the same vector, so it is scaled by deltaTime
        // and does not build up over frames.
        controller.Move(moveDirection * deltaTime);
    }
    //Pour perdre de la vie lors d'une attaque
    private void OnTriggerEnter(Collider hit)
    {

        if (hit.transform.name == "R_Hand")
        {
            
            Global.healthMain -=1;
            
        }
    }
}
