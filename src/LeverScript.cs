using UnityEngine;

public class LeverScript : MonoBehaviour
{
    public GameObject target;

    public Animator animator;
    

    /// <summary>
    /// E counts only on the frame it is pressed while the player is inside the trigger. This script
    /// only ever sets is_active to true.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            if(Input.GetKeyDown(KeyCode.E))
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
            if(Input.GetKeyDown(KeyCode.E))
            {
                target.GetComponent<LeverInteract>().is_active = true;
                animator.SetBool("turn_on", true);
            }
        }
    }
}
