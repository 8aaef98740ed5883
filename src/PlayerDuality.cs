/*
 * Runs the player's sanity meter and the switch between sane and crazy objects. Sanity drops 1 a
 * second while sane. At 0 or below, crazy mode turns on. A Pill trigger restores max_sanity and
 * sane mode. Each frame SwitchMode settles the mode and speed, then CheckMode shows the current
 * mode's objects and hides the others.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerDuality : MonoBehaviour
{
    public bool crazy_mode_;
    [SerializeField]
    bool is_crazy_;

    [SerializeField]
    public float max_sanity = 20;
    public float sanity_ = 5;

    [SerializeField]
    PlayerMovement player_mov_;

    [SerializeField]
    PlayerJump player_jump_;

    public GameObject[] crazy_things_;
    public GameObject[] sane_things_;

    public GameObject sane_go_;
    public GameObject crazy_go_;
    void Start()
    {
        crazy_mode_ = false;
        is_crazy_ = false;
        sanity_ = 5;


        // The player object survives scene loads, but the tagged arrays are gathered only here.
        DontDestroyOnLoad(gameObject);

        // FindGameObjectsWithTag returns only active objects, so anything tagged Crazy or Sane
        // that is inactive at Start is never switched.
        crazy_things_ = GameObject.FindGameObjectsWithTag("Crazy");
        sane_things_ = GameObject.FindGameObjectsWithTag("Sane");

        for (int i = 0; i < crazy_things_.Length; i++)
        {
            crazy_things_[i].SetActive(false);
        }

        for (int i = 0; i < sane_things_.Length; i++)
        {
            sane_things_[i].SetActive(true);
        }

        crazy_go_.SetActive(false);

        
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Pill"))
        {
            crazy_mode_ = false;
            is_crazy_ = false;
            // With max_sanity 20 the player stays sane for 20 seconds after a pill. The pill is
            // hidden, and ResetScript can show it again.
            sanity_ = max_sanity;
            other.gameObject.SetActive(false);
        }
    }



    void SwitchMode()
    {
        if(crazy_mode_ == false)
        {
            sanity_ -= Time.deltaTime;
        }
        

        // crazy_mode_ is recomputed from sanity every frame, so outside writes last only until
        // sanity disagrees. Starting from 5, crazy mode begins after about 5 seconds, and sanity
        // then stops falling.
        if(sanity_ <= 0)
        {
            crazy_mode_ = true;
        }
        else
        {
            crazy_mode_ = false;
        }

        // is_crazy_ acts as a latch. The jump to max_speed happens once on entering crazy mode,
        // and only a pill clears it.
        if(crazy_mode_ == true && is_crazy_ == false)
        {
            player_mov_.speed = player_mov_.max_speed;
            is_crazy_ = true;
        }

        // While the latch is off, speed is forced to min_speed each frame. Once it is on, this
        // method stops writing speed and CrazyMode sets it.
        if(is_crazy_ == false)
        {
            player_mov_.speed = player_mov_.min_speed;
        }
    }

    void CheckMode()
    {
        if(crazy_mode_)
        {
            crazy_go_.SetActive(true);
            sane_go_.SetActive(false);

            for (int i = 0; i < crazy_things_.Length; i++)
            {
                crazy_things_[i].SetActive(true);
            }

            for (int i = 0; i < sane_things_.Length; i++)
            {
                sane_things_[i].SetActive(false);
            }
        }
        else
        {
            crazy_go_.SetActive(false);
            sane_go_.SetActive(true);

            for (int i = 0; i < crazy_things_.Length; i++)
            {
                crazy_things_[i].SetActive(false);
            }

            for (int i = 0; i < sane_things_.Length; i++)
            {
                sane_things_[i].SetActive(true);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
       
        SwitchMode();
        CheckMode();
    }
}
