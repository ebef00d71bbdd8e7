// Unity's stand-in: scenes, each built by the builder that the host registers under its name.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public string name;

        public GameObject[] GetRootGameObjects() {
            return GameObject.roots.ToArray();
        }
    }

    public static class SceneManager {
        public static Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();

        static string activeScene;
        static string pendingScene;

        public static void LoadScene(string sceneName) {
            pendingScene = sceneName;
        }

        public static Scene GetActiveScene() {
            return new Scene { name = activeScene };
        }

        internal static void loadPending() {
            if (pendingScene == null)
                return;
            activeScene = pendingScene;
            pendingScene = null;
            // Old objects are simply dropped, with no OnDestroy, which Unity calls on scene
            // unload.
            GameObject.roots.Clear();
            sceneBuilders[activeScene]();
        }
    }
}
