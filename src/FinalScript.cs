using UnityEngine;

public class FinalScript : MonoBehaviour
{
    public bool end;

    // Shown once the level ends; the scene leaves it inactive until then.
    public GameObject end_screen;

    // Update is called once per frame
    void Update()
    {
        if(end)
        {
            // The level ends: the end screen shows and game time stops.
            end_screen.SetActive(true);
            Time.timeScale = 0;
        }
    }
}
