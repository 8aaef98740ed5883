/*
 * Ties the player's life and speed to the sanity mode on each frame the game is not paused. Crazy
 * mode drains 2.75 life a second at max speed. Sane mode heals 2.25 a second at min speed once
 * damaged has been cleared.
 */
using UnityEngine;

public class CrazyMode : MonoBehaviour
{
    public PlayerDuality duality;
    public Take_damage take_Damage;
    public float delay_healing;
    public PlayerMovement player_mov;
    void Start()
    {
        player_mov = GetComponent<PlayerMovement>();
    }

    void States()
    {
        if(duality.crazy_mode_)
        {
            if(take_Damage.life > 0)
            {
                take_Damage.life -= Time.deltaTime * 2.75f;

                player_mov.speed = player_mov.max_speed;

            }
        }
        else
        {
            // Healing stops once life reaches 100 but can pass it by one frame's amount, and it
            // never revives a player at 0.
            if(take_Damage.life > 0 && take_Damage.life < 100 && take_Damage.damaged == false)
            {
                take_Damage.life += Time.deltaTime * 2.25f;
                player_mov.speed = player_mov.min_speed;
            }
        }

        if(take_Damage.damaged == true)
        {
            delay_healing+= Time.deltaTime;

            // delay_healing keeps counting while damaged stays true, so another hit during the 3
            // seconds does not restart the count.
            if(delay_healing >= 3)
            {
                delay_healing = 0;
                take_Damage.damaged = false;
            }
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        // A timeScale below 1, such as 0, skips drain, healing and the damage timer.
        if(Time.timeScale >= 1)
        {
            States();
        }
    }
}
