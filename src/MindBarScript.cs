/*
 * Shows sanity as an image fill each frame, clamped to 0 through 20. Sanity 5 gives 0.25, and 25
 * gives 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class MindBarScript : MonoBehaviour
{
    
    public PlayerDuality duality;
    
    public Image mindBar;
    

    public float total_mind;

    // Update is called once per frame
    void Update()
    {
        total_mind = duality.sanity_;
        total_mind = Mathf.Clamp(total_mind, 0, 20);

        mindBar.fillAmount = total_mind / 20;
    }
}
