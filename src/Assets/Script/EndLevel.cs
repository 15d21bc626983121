using UnityEngine;

public class EndLevel : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// Any collider entering ends the level, but only after enough enemies have died.
    /// </summary>
    private void OnTriggerEnter(Collider hit)
    {
        if (Global.currentObjectives >= Global.objective)
        {
            Application.LoadLevel("Fin");
            Debug.Log("Niveau terminé");
        }
    }
}
