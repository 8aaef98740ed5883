/*
 * Sizes this object's 2D box collider from the main camera's aspect ratio, then moves this object
 * after the player. The move is clamped so the collider box stays inside the object named
 * Boundary. Both steps run every frame, resize first, so the clamp uses the current width.
 */
using UnityEngine;


// Es el script del objeto Camera Individual donde se pone la info del tamaño del Collider
public class CameraScript : MonoBehaviour
{
    BoxCollider2D cameraBox;
    Transform player;


    void Start()
    {
        cameraBox = gameObject.GetComponent<BoxCollider2D>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
    }

    void AspectRatioBoxChange()
    {
        // Each range sets a fixed width with height 14.3. A 16:9 screen has aspect about 1.778,
        // falls in the 1.7 to 1.8 range and gets width 25.47. Aspects in no listed range, such as
        // 1.45 or 2.0, leave the size as it was.
        if(Camera.main.aspect >= 1.6f && Camera.main.aspect < 1.7f)
        {
            cameraBox.size = new Vector2(23, 14.3f);
        }
        if(Camera.main.aspect >= 1.7f && Camera.main.aspect < 1.8f)
        {
            cameraBox.size = new Vector2(25.47f, 14.3f);
        }
        if(Camera.main.aspect >= 1.25f && Camera.main.aspect < 1.3f)
        {
            cameraBox.size = new Vector2(18f, 14.3f);
        }
        if(Camera.main.aspect >= 1.3f && Camera.main.aspect < 1.4f)
        {
            cameraBox.size = new Vector2(19.13f, 14.3f);
        }
        if(Camera.main.aspect >= 1.5f && Camera.main.aspect < 1.6f)
        {
            cameraBox.size = new Vector2(21.6f, 14.3f);
        }
        
    }

    void FollowPlayer()
    {
        // GameObject.Find returns only active objects, so while no active object named Boundary
        // exists the camera keeps its last position.
        if(GameObject.Find("Boundary"))
        {
            // The center is kept half the box size in from each edge. With Boundary spanning x 0
            // to 50 and width 25.47, x stays between 12.735 and 37.265. z is kept unchanged.
            transform.position = new Vector3(
            Mathf.Clamp(player.position.x, GameObject.Find("Boundary").GetComponent<BoxCollider2D>().bounds.min.x + cameraBox.size.x / 2, GameObject.Find("Boundary").GetComponent<BoxCollider2D>().bounds.max.x - cameraBox.size.x / 2),
            Mathf.Clamp(player.position.y, GameObject.Find("Boundary").GetComponent<BoxCollider2D>().bounds.min.y + cameraBox.size.y / 2, GameObject.Find("Boundary").GetComponent<BoxCollider2D>().bounds.max.y - cameraBox.size.y / 2),
            transform.position.z);  
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        AspectRatioBoxChange();
        FollowPlayer();  
    }
}
