// Unity's stand-in: the frame loop, its one-thread continuations, quitting and the resources.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine {
    public static class Application {
        internal static List<(float time, MonoBehaviour behaviour, string methodName)> invokes = new List<(float, MonoBehaviour, string)>();

        static FrameContext context = new FrameContext();
        static Stopwatch clock = Stopwatch.StartNew();

        public static event Action quitting;

        /// <summary>
        /// Unity's Quit ends the player. This one only calls OnApplicationQuit on active behaviours
        /// and raises quitting, then returns, so frames go on while frame is called.
        /// </summary>
        public static void Quit() {
            foreach (MonoBehaviour behaviour in GameObject.activeBehaviours())
                behaviour.call("OnApplicationQuit");
            quitting?.Invoke();
        }

        public static void frame() {
            SynchronizationContext.SetSynchronizationContext(context);
            float now = (float)clock.Elapsed.TotalSeconds;
            Time.deltaTime = now - Time.time;
            Time.time = now;

            context.runPosted();

            List<MonoBehaviour> behaviours = GameObject.activeBehaviours();
            // Here Awake waits for the next frame call and runs in the same pass as Start, while
            // Unity runs Awake as soon as an active object is created.
            foreach (MonoBehaviour behaviour in behaviours.Where(behaviour => !behaviour.awoken)) {
                behaviour.awoken = true;
                behaviour.call("Awake");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(behaviour => !behaviour.started && behaviour.gameObject.activeInHierarchy)) {
                behaviour.started = true;
                behaviour.call("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(behaviour => behaviour.gameObject.activeInHierarchy))
                behaviour.call("Update");
            Input.keysDown.Clear();

            foreach (var invoke in invokes.Where(invoke => invoke.time <= now).ToList()) {
                invokes.Remove(invoke);
                if (invoke.behaviour.gameObject.isInScene())
                    invoke.behaviour.call(invoke.methodName);
            }

            SceneManager.loadPending();
        }

        class FrameContext : SynchronizationContext {
            ConcurrentQueue<(SendOrPostCallback callback, object state)> posted = new ConcurrentQueue<(SendOrPostCallback, object)>();

            public override void Post(SendOrPostCallback callback, object state) {
                posted.Enqueue((callback, state));
            }

            internal void runPosted() {
                for (int count = posted.Count; count > 0 && posted.TryDequeue(out var item); count--) {
                    try {
                        item.callback(item.state);
                    }
                    catch (Exception e) {
                        Debug.Log(e);
                    }
                }
            }
        }
    }

    public static class Resources {
        public static T Load<T>(string path) where T : Object {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (typeof(T) == typeof(GameObject))
                return File.Exists(file + ".json") ? (T)(Object)loadPrefab(JsonNode.Parse(File.ReadAllText(file + ".json")), null) : null;

            if (!Directory.Exists(Path.GetDirectoryName(file)) || Directory.GetFiles(Path.GetDirectoryName(file), Path.GetFileName(file) + ".*").Length == 0)
                return null;
            // Any other asset is a new empty instance named after the file, with none of its
            // content; Unity loads the asset's data.
            T asset = (T)Activator.CreateInstance(typeof(T));
            asset.name = Path.GetFileName(file);
            return asset;
        }

        static GameObject loadPrefab(JsonNode node, Transform parent) {
            GameObject obj = new GameObject((string)node["name"]);
            GameObject.roots.Remove(obj);
            obj.SetActive((bool?)node["active"] ?? true);
            foreach (JsonNode component in node["components"]?.AsArray() ?? new JsonArray())
                obj.AddComponent(typeof(Object).Assembly.GetTypes().First(type => type.Name == (string)component));
            if (node["fontSize"] != null)
                obj.GetComponent<Text>().fontSize = (int)node["fontSize"];
            if (node["sizeDelta"] != null)
                ((RectTransform)obj.transform).sizeDelta = new Vector2((float)node["sizeDelta"][0], (float)node["sizeDelta"][1]);
            foreach (JsonNode child in node["children"]?.AsArray() ?? new JsonArray())
                loadPrefab(child, obj.transform);
            if (parent != null)
                obj.transform.SetParent(parent, false);
            return obj;
        }
    }

    public class Sprite : Object { }

    public class Material : Object { }

    public class Renderer : Component {
        public Material material;
    }

    public class TextMesh : Component {
        public string text;
    }
}
