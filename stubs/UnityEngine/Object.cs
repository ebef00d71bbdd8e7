// Unity's stand-in: objects, their hierarchy and components, as the scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public virtual string name { get; set; }

        public static T Instantiate<T>(T original) where T : Object {
            // Only GameObjects can be copied here: a Component original becomes null after the
            // cast, while Unity clones its object and returns the matching component.
            return (T)(Object)(original as GameObject).copy();
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
            GameObject copy = (original as GameObject).copy();
            copy.transform.position = position;
            copy.transform.localRotation = rotation;
            return (T)(Object)copy;
        }

        /// <summary>
        /// Acts at once and only detaches a GameObject, with no OnDestroy. Unity defers destruction
        /// to the end of the frame and can also destroy components.
        /// </summary>
        public static void Destroy(Object obj) {
            if (obj is GameObject gameObject) {
                gameObject.transform.SetParent(null);
                GameObject.roots.Remove(gameObject);
            }
        }
    }

    public class GameObject : Object {
        internal static List<GameObject> roots = new List<GameObject>();

        List<Component> components = new List<Component>();
        bool active = true;

        public Transform transform { get; private set; }

        public GameObject gameObject { get { return this; } }

        public GameObject(string name) {
            this.name = name;
            transform = (Transform)AddComponent(typeof(RectTransform));
            roots.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value) {
            // Only sets the flag; Unity also runs OnEnable or OnDisable here.
            active = value;
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>() {
            return walk().Where(obj => obj.activeInHierarchy).SelectMany(obj => obj.components.OfType<T>()).ToArray();
        }

        public Component AddComponent(Type componentType) {
            return attach((Component)Activator.CreateInstance(componentType, true));
        }

        public void SendMessage(string methodName) {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                behaviour.call(methodName);
        }

        public static GameObject Find(string name) {
            return roots.SelectMany(root => root.walk()).FirstOrDefault(obj => obj.name == name && obj.activeInHierarchy);
        }

        internal bool isInScene() {
            return transform.parent == null ? roots.Contains(this) : transform.parent.gameObject.isInScene();
        }

        internal IEnumerable<GameObject> walk() {
            return new[] { this }.Concat(transform.children.SelectMany(child => child.gameObject.walk()));
        }

        internal static List<MonoBehaviour> activeBehaviours() {
            return roots.SelectMany(root => root.walk()).Where(obj => obj.activeInHierarchy).SelectMany(obj => obj.components.OfType<MonoBehaviour>()).ToList();
        }

        Component attach(Component component) {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        internal GameObject copy() {
            // The copy keeps the original name, where Unity appends "(Clone)".
            GameObject copy = new GameObject(name);
            copy.active = active;
            copy.components.Clear();
            foreach (Component component in components)
                copy.attach(component.clone());
            copy.transform = (Transform)copy.components[0];
            foreach (Transform child in transform.children.ToList())
                child.gameObject.copy().transform.SetParent(copy.transform, false);
            return copy;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>() {
            return gameObject.GetComponentsInChildren<T>();
        }

        internal virtual Component clone() {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour {
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float time) {
            Application.invokes.Add((Time.time + time, this, methodName));
        }

        internal void call(string methodName) {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                return;
            try {
                method.Invoke(this, null);
            }
            catch (TargetInvocationException e) {
                Debug.Log(e.InnerException);
            }
        }

        internal override Component clone() {
            MonoBehaviour copy = (MonoBehaviour)base.clone();
            copy.awoken = false;
            copy.started = false;
            return copy;
        }
    }

    public class Transform : Component, IEnumerable {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 eulerAngles;

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }

        public Vector3 position {
            // Adds parent offsets only; Unity also applies the parent's rotation and scale.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public void SetParent(Transform parent, bool worldPositionStays = true) {
            Vector3 worldPosition = position;
            parentTransform?.children.Remove(this);
            GameObject.roots.Remove(gameObject);
            parentTransform = parent;
            if (parent == null)
                GameObject.roots.Add(gameObject);
            else
                parent.children.Add(this);
            if (worldPositionStays)
                position = worldPosition;
        }

        public Transform Find(string name) {
            // Matches direct children by exact name only; Unity also accepts a path such as "a/b".
            return children.FirstOrDefault(child => child.name == name);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) {
            // Only accumulates eulerAngles and leaves localRotation as it was; Unity turns the
            // rotation itself.
            eulerAngles = eulerAngles + new Vector3(xAngle, yAngle, zAngle);
        }

        public IEnumerator GetEnumerator() {
            return children.ToList().GetEnumerator();
        }

        internal override Component clone() {
            Transform copy = (Transform)base.clone();
            copy.parentTransform = null;
            copy.children = new List<Transform>();
            return copy;
        }
    }

    public class RectTransform : Transform {
        public Vector2 sizeDelta;

        public Rect rect { get { return new Rect { width = sizeDelta.x, height = sizeDelta.y }; } }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}
