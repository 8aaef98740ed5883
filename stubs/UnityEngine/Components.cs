// Stand-in for the Unity engine: the animator, camera and UI image that src/ sets, and the scene
// management namespace that ChangeMap names.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }

    public class Camera : Component
    {
        public float aspect = 16f / 9;

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public float fillAmount = 1;
    }
}

namespace UnityEngine.SceneManagement
{
    // The stand-in loads no scenes.
    public static class SceneManager { }
}
