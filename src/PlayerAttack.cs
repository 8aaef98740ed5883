/*
 * On a Fire1 press in crazy mode, starts the attack animation and at once damages each
 * Enemy-tagged collider within radius_ of hit_controller_. Another attack is blocked until 1.5
 * seconds pass, when the animation flag is cleared.
 */
using UnityEngine;

public class PlayerAttack : MonoBehaviour
{
    [SerializeField]
    Transform hit_controller_;
    [SerializeField]
    float radius_;
    [SerializeField]
    float damage_;
    public PlayerDuality duality;
    public Animator anim_psycho;
    public float delay_attack;
    public bool attack_started;

    void Hit()
    {
        var hits = Physics.OverlapSphere(hit_controller_.position, radius_);

        foreach (var item in hits)
        {
            // TakeDmg runs once per matching collider, so an enemy with two tagged colliders in
            // range takes damage twice. Each Enemy-tagged collider needs an EnemyScript on its
            // object.
            if (item.CompareTag("Enemy"))
            {
                item.transform.GetComponent<EnemyScript>().TakeDmg(damage_);
            }
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(hit_controller_.position, radius_);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Fire1") && duality.crazy_mode_ == true && attack_started == false)
        {
            anim_psycho.SetBool("First_Attack", true);
            attack_started = true;

            Hit();

        }

        // Damage lands only on the press frame; this timer gates only the next attack and the
        // animation.
        if (attack_started == true)
        {
            delay_attack += Time.deltaTime;

            if (delay_attack >= 1.5)
            {
                anim_psycho.SetBool("First_Attack", false);
                delay_attack = 0;
                attack_started = false;


            }
        }
    }
}
