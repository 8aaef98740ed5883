/*
 * Lowers life on collisions. A Damage-tagged hit takes 20, and a Floor Damage hit takes all
 * remaining life. Both set damaged, which CrazyMode reads to pause healing. Life 10 hit by Damage
 * becomes -10.
 */
using UnityEngine;

public class Take_damage : MonoBehaviour
{
    public float life = 100;

    public bool damaged;

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Damage"))
        {
            life -= 20;
            damaged = true;
        }

        if (collision.gameObject.CompareTag("Floor Damage"))
        {
            life -= life;
            damaged = true;
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
