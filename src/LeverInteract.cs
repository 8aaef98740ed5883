/*
 * While is_active is true, Active shows every object in platforms_ each frame. For a door it then
 * hides them all again in the same frame. is_active starts true.
 */
using UnityEngine;

public class LeverInteract : MonoBehaviour
{
    public bool is_active = true;
    public bool is_door;

    public GameObject[] platforms_;
    void Start()
    {
        
    }

    void Active()
    {
        for (int i = 0; i < platforms_.Length; i++)
        {
            if (!platforms_[i].activeInHierarchy)
            {
                platforms_[i].SetActive(true);
            }
        }

        // This runs after the show loop, so door objects end each active frame inactive.
        if (is_door)
        {
            for (int i = 0; i < platforms_.Length; i++)
            {
                if(platforms_[i].activeInHierarchy)
                {
                    platforms_[i].SetActive(false);
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(is_active)
        {
            Active();
        }
            
    }
}
