// Stand-in for the Unity engine: Resources, TextAsset and SceneManager.
using System;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>
        /// An asset registered with Host.Resource, else a TextAsset read from Resources/name.txt or
        /// .csv beside the program; null when neither exists.
        /// </summary>
        public static Object Load(string path)
        {
            if (Host.resources.TryGetValue(path, out Object asset))
            {
                return asset;
            }
            foreach (string extension in new[] { ".txt", ".csv" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
                if (File.Exists(file))
                {
                    return new TextAsset { name = path, text = File.ReadAllText(file) };
                }
            }
            return null;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>
        /// The scene is made at the end of the frame by the builder that Host.Scene registered.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Host.sceneToLoad = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Host.activeScene };
        }
    }
}
