/*
 * Sets end on the linked FinalScript when the player touches this object, whether its collider is
 * a trigger or solid.
 */
using UnityEngine;

public class Final : MonoBehaviour
{
    public FinalScript final;

    void Start()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            final.end = true;
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.CompareTag("Player"))
        {
            final.end = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
