using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds no logic; adding it to an object changes nothing.
/// </summary>
public class ChangeMap : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
