/*
 * Parents the player to this object while it is inside the trigger, so it moves along with it. On
 * exit the player is detached to the scene root.
 */
using UnityEngine;

public class PlayerAttachment : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            other.gameObject.transform.parent = gameObject.transform;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            other.gameObject.transform.SetParent(null);
        }
    }
}
