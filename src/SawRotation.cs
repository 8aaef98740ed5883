/*
 * Spins this object around z, faster every frame, since the degrees per frame grow by each frame's
 * time. The speed drops back to 0 after 360 seconds.
 */
using UnityEngine;

public class SawRotation : MonoBehaviour
{
    float z_rotator;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        z_rotator += Time.deltaTime;
        gameObject.transform.Rotate(0, 0, z_rotator);

        if(z_rotator > 360)
        {
            z_rotator = 0;
        }
    }
}
