/*
 * A trigger zone that kills the player on entry and puts pills back. Entry zeroes the player's
 * velocity and sets life to 0, so PlayerMovement runs its death and respawn. It also turns crazy
 * mode off, shows every listed pill and sets sanity to 5.
 */
using UnityEngine;

public class ResetScript : MonoBehaviour
{
    public GameObject[] spawn_pill_;
    public Take_damage take_Damage;
    public PlayerMovement movement;
    public PlayerDuality duality;

    void Start()
    {
        // FindGameObjectsWithTag returns only active objects, so pills already inactive at Start
        // are never listed.
        spawn_pill_ = GameObject.FindGameObjectsWithTag("Pill");
        duality = FindObjectOfType<PlayerDuality>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            other.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            take_Damage.life = 0;
            duality.crazy_mode_ = false;
            for (int i = 0; i < spawn_pill_.Length; i++)
            {
                if (!spawn_pill_[i].gameObject.activeInHierarchy)
                {
                    spawn_pill_[i].SetActive(true);
                }
            }
            other.gameObject.GetComponent<PlayerDuality>().sanity_ = 5;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Any death, from any cause, also brings back the pills taken since, as long as life stays
        // at or below 0 for a frame.
        if(take_Damage.life <= 0)
        {
            for (int i = 0; i < spawn_pill_.Length; i++)
            {
                if (!spawn_pill_[i].gameObject.activeInHierarchy)
                {
                    spawn_pill_[i].SetActive(true);
                }
            }
        }
    }
}
