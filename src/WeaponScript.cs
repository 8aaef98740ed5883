/*
 * Moves this weapon to the right or left anchor by the sign of the Horizontal axis each frame.
 * With the axis at 0, its position is not written that frame.
 */
using UnityEngine;

public class WeaponScript : MonoBehaviour
{
    public Transform right_pos_;
    public Transform left_pos_;
    
    void ChangeSides()
    {
        if(Input.GetAxis("Horizontal") > 0)
        {
            transform.position = right_pos_.position;
        }

        if(Input.GetAxis("Horizontal") < 0)
        {
            transform.position = left_pos_.position;
        }
    }

    // Update is called once per frame
    void Update()
    {
        ChangeSides();
    }
}
