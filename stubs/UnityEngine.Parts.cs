// Stand-ins for parts of the Unity engine: UI text (UnityEngine.UI), scene loading
// (UnityEngine.SceneManagement) and the social platform's user (UnityEngine.SocialPlatforms).
using System;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Player.Load(sceneBuildIndex);
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }
}
