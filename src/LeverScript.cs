using UnityEngine;

public class LeverScript : MonoBehaviour
{
    public GameObject target;

    public Animator animator;
    

    /// <summary>
    /// E counts while it is held and the player is inside the trigger: these callbacks run with the
    /// physics steps, which can miss the one frame that a key is down on. This script only ever sets
    /// is_active to true.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            if(Input.GetKey(KeyCode.E))
            {
                // target must carry LeverInteract.
                target.GetComponent<LeverInteract>().is_active = true;
                animator.SetBool("turn_on", true);
            }
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            if(Input.GetKey(KeyCode.E))
            {
                target.GetComponent<LeverInteract>().is_active = true;
                animator.SetBool("turn_on", true);
            }
        }
    }
}
