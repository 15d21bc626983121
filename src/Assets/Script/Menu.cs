using UnityEngine;

public class Menu : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnGUI()
    {
        // A 200x50 button, centred horizontally with its top edge at mid-screen, loads "Test2".
        if (GUI.Button(new Rect(Screen.width / 2 - 100,Screen.height/2, 200, 50), "Start the game"))
        {
            Application.LoadLevel("Test2");
        }
    }
}
