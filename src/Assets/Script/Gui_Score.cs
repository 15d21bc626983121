/*
 * Shows Global.healthMain in this object's Text, refreshed every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gui_Score : MonoBehaviour
{

    public static Text newtext;
    void Update()
    {
        newtext = GetComponent<Text>();
        newtext.text = "PdV : " + Global.healthMain;
    }
}
