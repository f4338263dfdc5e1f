// Stand-in for the Unity game engine: only the members that the game's scripts call, doing their
// work in memory. It draws, plays and measures nothing; EngineHost.cs is the host's side.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>
        /// Comparison is by reference only; Unity's == also reports a destroyed object as equal to
        /// null.
        /// </summary>
        public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !ReferenceEquals(a, b); }
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Clones the object with its children and components, at the scene's root, and wakes it.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            GameObject clone = original.Clone(null);
            clone.name = original.name + "(Clone)";
            EngineHost.Wake(clone);
            return clone;
        }

        internal Object Copy() { return (Object)MemberwiseClone(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset;
        bool active = true;

        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws when a tag is set that the
        /// project does not define.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name) : this(name, new Type[0]) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.gameObject = this;
            EngineHost.roots.Add(transform);
        }

        public Transform transform { get; private set; }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null ? !asset : transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            EngineHost.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            EngineHost.Wake(this);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            if (transform is T)
            {
                return (T)(Component)transform;
            }
            foreach (Component component in components)
            {
                if (component is T)
                {
                    return (T)component;
                }
            }
            return null;
        }

        /// <summary>
        /// The first object of that name that is active in the scene, children included.
        /// </summary>
        public static GameObject Find(string name)
        {
            // Only an exact name matches; Unity's Find also takes a path with '/' and walks the
            // hierarchy.
            return EngineHost.ActiveObjects().Find(o => o.name == name);
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name, transform.GetType());
            copy.tag = tag;
            copy.active = active;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            if (transform is RectTransform)
            {
                ((RectTransform)copy.transform).sizeDelta = ((RectTransform)transform).sizeDelta;
            }
            copy.transform.parent = parent;
            foreach (Component component in components)
            {
                Component componentCopy = (Component)component.Copy();
                componentCopy.gameObject = copy;
                if (componentCopy is MonoBehaviour)
                {
                    ((MonoBehaviour)componentCopy).awoken = false;
                    ((MonoBehaviour)componentCopy).started = false;
                }
                copy.components.Add(componentCopy);
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Clone(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 localEulerAngles;

        /// <summary>
        /// Null puts the object at the scene's root; a new child goes last among its siblings.
        /// </summary>
        public Transform parent { get { return parentTransform; } set { SetParent(value); } }

        public void SetParent(Transform newParent)
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            EngineHost.roots.Remove(this);
            // The local position is kept as it is; Unity's SetParent by default keeps the world
            // position and changes the local one.
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            else if (!gameObject.asset)
            {
                EngineHost.roots.Add(this);
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public void Rotate(Vector3 eulers)
        {
            // The Euler angles are added axis by axis; Unity composes rotations, and the two agree
            // only for turns about a single axis.
            localEulerAngles = new Vector3(localEulerAngles.x + eulers.x, localEulerAngles.y + eulers.y, localEulerAngles.z + eulers.z);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (value && !isEnabled)
                {
                    OnEnabled();
                }
                isEnabled = value;
            }
        }

        internal virtual void OnEnabled() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Calls the parameterless method of that name once the seconds have passed.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            EngineHost.invokes.Add(new EngineHost.Invoked { time = EngineHost.time + time, behaviour = this, method = methodName });
        }

        public void StartCoroutine(IEnumerator routine)
        {
            EngineHost.Resume(routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// Plays the one clip that the host gives it: once enabled for the clip's length it calls the
    /// clip's end event on its object's behaviours.
    /// </summary>
    public class Animator : Behaviour
    {
        internal float clipLength;
        internal string clipEvent;
        internal float played;

        internal override void OnEnabled() { played = 0; }
    }

    public class Camera : Behaviour
    {
        public float aspect;

        /// <summary>
        /// The active camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                GameObject camera = EngineHost.ActiveObjects().Find(o => o.tag == "MainCamera" && o.GetComponent<Camera>() != null);
                return camera == null ? null : camera.GetComponent<Camera>();
            }
        }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    /// <summary>
    /// Silent: Play does nothing.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() { }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

        public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1); } }
        public static Color black { get { return new Color(0, 0, 0, 1); } }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }
    }

    public static class Time
    {
        public static float deltaTime { get { return EngineHost.deltaTime; } }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        /// <summary>
        /// The seed feeds System.Random, so a seed gives a different sequence than it does in
        /// Unity.
        /// </summary>
        public static void InitState(int seed) { generator = new System.Random(seed); }

        /// <summary>
        /// The maximum is excluded.
        /// </summary>
        public static int Range(int min, int max) { return min < max ? generator.Next(min, max) : min; }

        /// <summary>
        /// NextDouble stays below 1, so max is never returned, whereas Unity's float Range includes
        /// max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public enum KeyCode { Escape }

    /// <summary>
    /// Keys and the mouse button are down for the one frame that the host gives them.
    /// </summary>
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return EngineHost.keyThisFrame == key; }
        /// <summary>
        /// Up is true in the same frame as Down; in Unity the press and the release come in
        /// separate frames.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) { return EngineHost.keyThisFrame == key; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && EngineHost.clickThisFrame; }
    }

    /// <summary>
    /// Kept in memory for the life of the process, across scene loads.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            int value;
            return values.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value) { values[key] = value; }

        public static void DeleteAll() { values.Clear(); }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            // The quitting event is raised, but nothing stops here; Unity's player ends the
            // application.
            if (quitting != null)
            {
                quitting();
            }
        }

        public static int loadedLevel { get { return EngineHost.loadedLevel; } }

        public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Social
    {
        public static SocialPlatforms.ISocialPlatform Active;

        public static SocialPlatforms.ILocalUser localUser { get { return Active.localUser; } }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
    }

    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene is swapped at the end of the current frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) { EngineHost.pendingScene = sceneBuildIndex; }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Text : Behaviour
    {
        public string text = string.Empty;
        public Color color = Color.black;
    }
}
