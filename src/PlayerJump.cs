/*
 * Jumps the player's Rigidbody on Space while it is grounded and alive. The arc is shortened once
 * Space is released or held past buttonTime. Grounding comes from a downward box cast each Update,
 * taken after the input, so a jump uses the previous frame's result.
 */
using UnityEngine;

public class PlayerJump : MonoBehaviour
{
    public float buttonTime = 0.5f;
    public float jumpHeight = 5f;
    public float cancelRate = 100f;
    public bool player_control = true;
    public bool Available_jump = true;

    public Rigidbody rb;

    float jumpTime;
    bool jumping;
    bool jump_cancel;

    /// <summary>
    /// This is how far below the cast origin ground may be and still count.
    /// </summary>
    float maxDistance = 0.5f;
    public LayerMask mask_;
    RaycastHit hit;

    public PlayerMovement movement;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    bool isHit;

    /// <summary>
    /// In the editor, drawing these gizmos also writes Available_jump from the last cast result.
    /// </summary>
    private void OnDrawGizmos()
    {
        if (isHit)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawRay(transform.position + new Vector3(0, 0.5f, 0), -transform.up * hit.distance);
            Gizmos.DrawWireCube(transform.position + new Vector3(0, 0.5f, 0) + -transform.up * hit.distance, transform.lossyScale);
            Available_jump = true;
        }
        else
        {
            Gizmos.color = Color.green;
            Gizmos.DrawRay(transform.position + new Vector3(0, 0.5f, 0), -transform.up * maxDistance);
            Available_jump = false;
        }
    }


    void JumpInput()
    {
        if (Input.GetKeyDown(KeyCode.Space) && Available_jump && movement.take_damage.life > 0)
        {
            // The velocity sqrt(2gh) reaches jumpHeight without other forces. With gravity -9.81
            // and height 5 this gives sqrt(98.1), about 9.9.
            float force = Mathf.Sqrt(jumpHeight * Physics.gravity.y * -2);
            rb.AddForce(new Vector3(0, force, 0), ForceMode.VelocityChange);

            jump_cancel = false;

            // jumping times the hold. After buttonTime, 0.5 seconds by default, jump_cancel turns
            // on as if Space were released.
            jumping = true;
            jumpTime = 0;
        }

        if (Input.GetKeyUp(KeyCode.Space))
        {
            // Releasing space, or holding past buttonTime, pushes the body down by 20 a second until
            // the next jump, however many frames a physics step holds.
            jump_cancel = true;
        }

        if (jump_cancel && Time.timeScale >= 1)
        {
            rb.AddForce(Vector3.down * 20f * Time.deltaTime, ForceMode.Impulse);
        }

        if (jumping)
        {
            jumpTime += Time.deltaTime;

            if (jumpTime > buttonTime)
            {
                jumping = false;
                jump_cancel = true;
            }

        }
    }

    // Update is called once per frame
    void Update()
    {

        //disable jump
        if(player_control)
        {
            // With player_control off, input is ignored but the ground check below still runs.
            JumpInput();
        }
        


        // The box is half the object's world scale and starts 0.5 above the pivot. It travels at
        // most maxDistance down, and any hit counts as ground.
        isHit = Physics.BoxCast(transform.position + new Vector3(0, 0.5f, 0), transform.lossyScale/2, -transform.up, out hit, transform.rotation, maxDistance);
        if (isHit)
        {
            Available_jump = true;
        }
        else
        {
            Available_jump = false;
        }
    }
}
