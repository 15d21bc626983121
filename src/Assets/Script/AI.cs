/*
 * Drives an enemy that wanders, chases the Cow_boy object when near and attacks it when very
 * close. Each Update takes the flat direction to Cow_boy and picks a move: random headings with
 * obstacle turns, turning toward the target within 3 units, or standing to fight within 0.7.
 * getHit, reached by message, lowers health, and at zero the enemy dies and adds to
 * Global.currentObjectives.
 */
using UnityEngine;

public class AI : MonoBehaviour {

    public int speed;
    private Vector3 moveDirection;
    private CharacterController controller;
    private float deltaTime;
    private int health = 5;
    float delayRotation;
    float changeRotation;
    float newRotation;
    RaycastHit hit;
    private Vector3 dirToMain;
    bool fight;

    // Use this for initialization
    void Start() {
        delayRotation = Random.Range(1, 6);
        newRotation = Random.Range(-360, 361);
        controller = GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update() {
        deltaTime = Time.deltaTime;
        if (health <= 0)
        {
            transform.Find("skeleton").GetComponent<Animation>().CrossFade("die", 1f);
            // Disabling the component stops further Update calls, so the objective count rises
            // once per death.
            enabled = false;
            Destroy(gameObject, 5f);
            Global.currentObjectives++;
            return;
        }
        dirToMain = GameObject.Find("Cow_boy").transform.position - transform.position;
        dirToMain.y = 0;
        if (!fight)
        {
            if (dirToMain.magnitude < 3)
            {
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(dirToMain), 10.0f * deltaTime);
                // Made local because moveDirection is turned back into world space later; chase
                // speed is the raw distance, so the enemy slows as it nears.
                moveDirection = transform.InverseTransformDirection(dirToMain);
            }
            else
            {
                moveDirection = Vector3.forward * speed;
                // A new random heading is drawn after 1 to 5 seconds, since integer Random.Range
                // excludes its maximum.
                if (changeRotation + delayRotation < Time.fixedTime)
                {
                    newRotation = Random.Range(-360, 361);
                    changeRotation = Time.fixedTime;
                    delayRotation = Random.Range(1, 6);
                }
                if (Physics.Raycast(transform.Find("origins").position, transform.forward, 2))
                {
                    // With t of 1 the Slerp returns its target, so the enemy turns 120 degrees at
                    // once when something lies within 2 units ahead.
                    transform.rotation = Quaternion.Slerp(transform.rotation, transform.rotation * Quaternion.Euler(0f, 120, 0f), 1f);
                }
                else
                {
                    transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0f, newRotation, 0f), 1 * deltaTime);
                }
            }
        }
        if (dirToMain.magnitude < 0.7)
        {
            fight = true;
            moveDirection = Vector3.zero;
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(dirToMain), 10.0f * deltaTime);
        }
        else
        {
            fight = false;
        }
        moveDirection = transform.TransformDirection(moveDirection);
        if (fight)
        {
            transform.Find("skeleton").GetComponent<Animation>().CrossFade("attack", 1f * deltaTime);
        }
        else
        {
            transform.Find("skeleton").GetComponent<Animation>().CrossFade("run", 1f * deltaTime);
        }
        controller.SimpleMove(moveDirection);
    }

    private void getHit(int nb)
    {
        health -= nb;
    }
}
