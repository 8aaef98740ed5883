/*
 * Shows player life as an image fill each frame, clamped to 0 through 100. Life 45 gives 0.45, and
 * -5 gives 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class LifeBarScript : MonoBehaviour
{
    public Take_damage take_Damage;

    public Image lifeBar;
    public float total_life;

    // Update is called once per frame
    void Update()
    {
        total_life = take_Damage.life;
        total_life = Mathf.Clamp(total_life, 0, 100);

        lifeBar.fillAmount = total_life / 100;
    }
}
