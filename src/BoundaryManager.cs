/*
 * Turns the assigned boundary object on while the player's position lies strictly inside this
 * object's 2D box collider, and off otherwise, checking every frame. The player is looked up once
 * by the Player tag in Start.
 */
using UnityEngine;

public class BoundaryManager : MonoBehaviour
{
    BoxCollider2D managerBox;
    Transform player;
    public GameObject boundary;
    void Start()
    {
        managerBox = GetComponent<BoxCollider2D>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
    }

    void ManageBoundary()
    {
        // All four tests are strict, so a player exactly on an edge counts as outside. For
        // example, x equal to bounds.max.x deactivates the boundary.
        if(managerBox.bounds.min.x < player.position.x)
        {
            if(player.position.x < managerBox.bounds.max.x)
            {
                if(managerBox.bounds.min.y < player.position.y)
                {
                    if(player.position.y < managerBox.bounds.max.y)
                    {
                        boundary.SetActive(true);
                    }
                    else
                    {
                        boundary.SetActive(false);
                    }
                }
                else
                {
                    boundary.SetActive(false);
                }
            }
            else
            {
                boundary.SetActive(false);
            }
        }
        else
        {
            boundary.SetActive(false);
        }  
    }

    // Update is called once per frame
    void Update()
    {
        ManageBoundary();   
    }
}
