/*
 * Moves this object back and forth from its start along x, y or both while the linked
 * LeverInteract is active. On each enabled axis, exactly one of the two side distances must be
 * positive and the other zero, or that axis stays still. go_ marks the outbound leg: it is set at
 * the start point and cleared at the far end.
 */
using UnityEngine;

public class MovmentPlatform : MonoBehaviour 
{
    [Header("Direction Settings")]
    public float up_;
    public float down_;
    public float right_;
    public float left_;

    public bool vertical;
    public bool horizontal;
    /// <summary>
    /// go_ is shared by both axes, so with both enabled each axis's end checks also turn the other
    /// around.
    /// </summary>
    bool go_; 

    public float speed_;

    [Header("Position Settings")]
    public float original_x;
    public float original_y;

    public LeverInteract interact_;


    // Start is called before the first frame update
    void Start()
    {
        // The inspector values of original_x and original_y are replaced by the start position.
        original_x = gameObject.transform.position.x;
        original_y = gameObject.transform.position.y;
    }


    void HorizontalMovement() 
    {
        // Example: start x 0, right_ 4, speed_ 2. go_ turns on at x 0 and the platform gains 2 a
        // second. It passes 4 after about 2 seconds, go_ turns off, and it returns.
        if(horizontal == true && right_ > 0 && left_ == 0)
        {
            if(gameObject.transform.position.x <= original_x)
            {
                go_ = true;
            }

            // Both end tests are inclusive. Between the ends go_ keeps its last value, which gives
            // the back-and-forth.
            if(gameObject.transform.position.x >= original_x + right_)
            {
                go_ = false;
            }

            if(go_ == true)
            {
                gameObject.transform.position += new Vector3(Time.deltaTime * speed_, 0);
            }
            else 
            {
                gameObject.transform.position -= new Vector3(Time.deltaTime * speed_, 0);
            }
        }

        if (horizontal == true && left_ > 0 && right_ == 0)
        {
            // This mirrors the right case: here go_ means moving toward original_x - left_.
            if (gameObject.transform.position.x >= original_x)
            {
                go_ = true;
            }

            if (gameObject.transform.position.x <= original_x - left_)
            {
                go_ = false;
            }

            if (go_ == true)
            {
                gameObject.transform.position -= new Vector3(Time.deltaTime * speed_, 0);
            }
            else
            {
                gameObject.transform.position += new Vector3(Time.deltaTime * speed_, 0);
            }
        }
    }

    void VerticalMovement()
    {
        if (vertical == true && up_ > 0 && down_ == 0)
        {

            if (gameObject.transform.position.y <= original_y)
            {
                go_ = true;
            }

            if (gameObject.transform.position.y >= original_y + up_)
            {
                go_ = false;
            }

            if (go_ == true)
            {
                gameObject.transform.position += new Vector3(0, Time.deltaTime * speed_);
            }
            else
            {
                gameObject.transform.position -= new Vector3(0, Time.deltaTime * speed_);
            }
        }

        // For down_, go_ means moving down toward original_y - down_, and false means climbing
        // back.
        if (vertical == true && down_ > 0 && up_ == 0)
        {
            if (gameObject.transform.position.y >= original_y)
            {
                go_ = true;
            }

            if (gameObject.transform.position.y <= original_y - down_)
            {
                go_ = false;
            }

            if (go_ == true)
            {
                gameObject.transform.position -= new Vector3(0, Time.deltaTime * speed_);
            }
            else
            {
                gameObject.transform.position += new Vector3(0, Time.deltaTime * speed_);
            }
        }
    }


    // Update is called once per frame
    void Update()
    {

        // Movement halts wherever the platform is when is_active goes false, and resumes from
        // there.
        if (interact_.is_active == true)
        {
            HorizontalMovement();
            VerticalMovement();
        }
    }
}
