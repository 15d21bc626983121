using UnityEngine;

public class test : MonoBehaviour {
    public Renderer rend;
    // Use this for initialization
    void Start () {
        rend = GetComponent<Renderer>();
        // Stays hidden until the required number of enemies have died.
        rend.enabled = false;
    }
	
	// Update is called once per frame
	void Update () {
	    if(Global.currentObjectives>=Global.objective)
        {
            rend.enabled = true;
        }
	}
}
