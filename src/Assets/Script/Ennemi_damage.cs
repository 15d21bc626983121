/*
 * Sends getHit with damage 1 to any collider tagged Ennemy entering this trigger.
 */
using UnityEngine;

public class Ennemi_damage : MonoBehaviour
{

    // Use this for initialization
    void start()
    {

    }
    private void OnTriggerEnter(Collider hit)
    {
        if (hit.transform.tag == "Ennemy")
        {
            hit.SendMessage("getHit", 1);
        }
    }
}
