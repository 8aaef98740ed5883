/*
 * An enemy that starts sliding along x once the player enters its trigger or its forward ray. It
 * then hits the player on contact. Contact with the player while can_attack is true sets detected
 * and startattack_. Update then calls Attack, which takes 10 from the assigned Take_damage and
 * starts a 4 second cooldown. TakeDmg, called by PlayerAttack, lowers life_ and deactivates the
 * enemy at 0 or below.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour
{
    [SerializeField]
    float life_ = 100;  //  life barr

    Rigidbody RB_;
    Transform TR_;

    public float yraycast_ = 1.3f;
    Vector3 raycastDetectorDir_;
    public float raycastDistance;

    public float rotationspeed_ = 2;
    GameObject ObjectToFollow_;
    public bool move_;

    Vector3 raycastDetectorDirAttack_;
    public float raycastDistancestartattack_;
    public float yraycaststartattack_ = 1.3f;
    public bool startattack_;
    public bool can_attack;
    public float delay_attack;
    public Take_damage damage;

    public bool detected;
    public float speed;
    public Vector3 movement;
    void Start()
    {
        RB_ = GetComponent<Rigidbody>();
        TR_ = GetComponent<Transform>();
        raycastDetectorDir_ = new Vector3();
        raycastDetectorDirAttack_ = new Vector3();
        ObjectToFollow_ = GameObject.FindGameObjectWithTag("Player");  //Obj to follow

        movement = new Vector3();
    }



    /// <summary>
    /// Contact with anything else, or with the player during cooldown, clears detected.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.CompareTag("Player") && can_attack)
        {
            detected = true;
            startattack_ = true;
        }
        else
        {
            detected = false;
        }
    }

    private void OnCollisionStay(Collision collision)
    {
        if(collision.gameObject.CompareTag("Player") && can_attack)
        {
            detected = true;
            startattack_ = true;
        }else
        {
            detected = false;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            move_ = true;
        }
    }

    public void TakeDmg(float dmg)
    {
        life_ -= dmg;
        if(life_ <= 0)
        {
            Death();
        }
    }
    public void Death()
    {
        gameObject.SetActive(false);
    }


    void FollowPlayer()
    {

        raycastDetectorDir_ = TR_.forward;  //direcion raycast

        RaycastHit hitward;

        // The ray starts yraycast_ above the pivot along the forward axis. It reports only the
        // first collider hit, so anything between enemy and player blocks detection.
        bool hit = Physics.Raycast(TR_.position + new Vector3(0,yraycast_,0), raycastDetectorDir_, out hitward, raycastDistance);
        Debug.DrawRay(TR_.position + new Vector3(0, yraycast_, 0), raycastDetectorDir_ * raycastDistance, Color.red);

        if (hit == true && hitward.collider.gameObject.tag == "Player")
        {
            // Nothing sets move_ back to false, so once triggered the enemy keeps moving.
            move_ = true;
        }
    }

    void Attack()
    {
        if(startattack_ == true)
        {
            damage.life -= 10;
            delay_attack = 0;
            startattack_ = false;
            can_attack = false;
            Debug.Log("Has sido dañado");
        }

        // can_attack starts false unless set in the inspector, so through this branch the first
        // hit can land only after 4 seconds.
        if(can_attack == false)
        {
            delay_attack += Time.deltaTime;

            // delay_attack resets only when an attack lands, so reaching 4 here just re-arms
            // can_attack.
            if(delay_attack >= 4)
            {
                can_attack = true;
            }
        }
    }
    
    

    void Update()
    {
        FollowPlayer();
        // The 4 second wait also runs after the player's contact has cleared detected while can_attack is off.
        if (detected || !can_attack)
        {
            Attack();
        }
        if (move_)
        {
            // speed is added once per frame without Time.deltaTime. A speed of 0.05 moves 3 units
            // a second at 60 frames a second, but only 1.5 at 30. A negative speed moves toward
            // -x.
            movement = new Vector3(gameObject.transform.position.x + speed, gameObject.transform.position.y, gameObject.transform.position.z);
            gameObject.transform.position = movement;
        }
    }
}
