/*
 * Drives the player's horizontal motion, facing, animations and respawn from FixedUpdate. While
 * life is above 0, held A/Left and D/Right set x_input and the Rigidbody's x velocity. The sane
 * and crazy models flip by the sign of their local z scale, and animator flags follow movement and
 * grounding. At 0 life or below, death animations play. After 2.5 seconds, Death restores life,
 * sanity, mode and speed and moves the player to the last checkpoint.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{

    public Animator anim, anim_psycho;

    public float max_speed = 12f;
    public float min_speed = 8f;
    public float speed = 8f;

    public bool player_control = true;

    Rigidbody rb;

    Vector3 move;
    Vector3 new_move;

    
    public float timer;
    public float deccel_timer;

    public float x_input;

    /// <summary>
    /// This starts at the spawn position, and each Checkpoint-tagged trigger entered replaces it.
    /// </summary>
    public Vector3 checkpoint_position;

    public PlayerDuality duality;
    public Take_damage take_damage;
    public PlayerJump player_jump;

    public float death_delay;

    public Transform sane_tr_;
    public Transform crazy_tr_;


    public AnimationCurve accel_curve;
    public AnimationCurve deccel_curve;

    public GameObject[] pills;
    void Start()
    {
        checkpoint_position = gameObject.transform.position;

        rb = GetComponent<Rigidbody>();


        pills = GameObject.FindGameObjectsWithTag("Pill");
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Checkpoint"))
        {
            checkpoint_position = other.gameObject.transform.position;
        }
    }

    /// <summary>
    /// Setting life back to 100 lets FixedUpdate resume movement on the next step.
    /// </summary>
    void Death()
    {
        take_damage.life = 100;
        duality.sanity_ = 5;
        // Zeroing velocity keeps falling speed from carrying over to the checkpoint.
        gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
        duality.crazy_mode_ = false;
        speed = min_speed;
        anim.SetBool("Death", false);
        anim_psycho.SetBool("Death_Psycho", false);
        gameObject.transform.position = checkpoint_position;
    }

    void movement()
    {
        x_input = Input.GetAxis("Horizontal");
        x_input = 0;

        // Holding A and D together sums to 0, so the player stands still.
        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
        {
            x_input += -1;
            
            // The flip runs only when the sign is wrong, so holding a key keeps one facing instead
            // of flipping every step.
            if(sane_tr_.localScale.z > 0)
            {
                sane_tr_.localScale = new Vector3(sane_tr_.localScale.x, sane_tr_.localScale.y, sane_tr_.localScale.z * -1);
            }

            if (crazy_tr_.localScale.z > 0)
            {
                crazy_tr_.localScale = new Vector3(crazy_tr_.localScale.x, crazy_tr_.localScale.y, crazy_tr_.localScale.z * -1);
            }
        }
        if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
        {
            x_input++;

            if (sane_tr_.localScale.z < 0)
            {
                sane_tr_.localScale = new Vector3(sane_tr_.localScale.x, sane_tr_.localScale.y, sane_tr_.localScale.z * -1);
            }

            if (crazy_tr_.localScale.z < 0)
            {
                crazy_tr_.localScale = new Vector3(crazy_tr_.localScale.x, crazy_tr_.localScale.y, crazy_tr_.localScale.z * -1);
            }
        }

        // Only the x part of transform.right times speed is used, and y and z velocity are kept so
        // gravity and jumps are untouched. Example: speed 8 with D held sets x velocity 8 on an
        // unrotated player.
        move = transform.right * (x_input * speed);

        new_move = new Vector3(move.x, rb.velocity.y, rb.velocity.z);

        rb.velocity = new_move;



        if(x_input > 0)
        {
            anim.SetBool("Move", true);
            anim_psycho.SetBool("Movment_Psycho", true);
        }
        if(x_input < 0)
        {
            anim.SetBool("Move", true);
            anim_psycho.SetBool("Movment_Psycho", true);
        }
        if(x_input == 0)
        {
            anim.SetBool("Move", false);
            anim_psycho.SetBool("Movment_Psycho", false);
        }

        // Available_jump false means no ground was found below, so the jump animations play.
        if (player_jump.Available_jump == false)
        {
            anim_psycho.SetBool("Jump_Psycho", true);
            anim.SetBool("Jump", true);
        }

        if (player_jump.Available_jump == true)
        {
            anim_psycho.SetBool("Jump_Psycho", false);
            anim.SetBool("Jump", false);
        }
    }

    private void FixedUpdate()
    {
        if(take_damage.life > 0)
        {
            movement();
        }

        if (take_damage.life <= 0)
        {
            anim.SetBool("Death", true);
            anim_psycho.SetBool("Death_Psycho", true);
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so the 2.5 second delay
            // follows physics time.
            death_delay += Time.deltaTime;
            if (death_delay >= 2.5f)
            {
                death_delay = 0;
                Death();
               
            }
        }
    }
}
