using UnityEngine;

public class Global : MonoBehaviour {
    public static float healthMain = 50;
    public static int currentObjectives = 0;
    public static int objective = 3;
    public Renderer rend;
    // Use this for initialization
    void Start() {
        // Static fields keep their values across scene loads, so they are reset whenever this
        // component starts.
        healthMain = 50;
        currentObjectives = 0;
    }

    // Update is called once per frame
    void Update() {
        if (healthMain <= 0)
        {
            Application.LoadLevel("GameOver");
        }
    }
}
