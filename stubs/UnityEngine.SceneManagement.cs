// Stand-in for the Unity engine's scene loading (UnityEngine.SceneManagement): the program
// registers a builder for each scene name in place of the engine's scene files.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Builds each scene by name, as the engine would load it from its file.
        /// </summary>
        public static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string pending;

        /// <summary>
        /// The load happens at the start of the next frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }
    }
}
