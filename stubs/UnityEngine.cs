// Stand-in for the Unity engine: the members of UnityEngine that the game's scripts call, doing the work of
// objects, components, coroutines, input and time, and drawing nothing. Engine.cs runs its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            return Dead(a) ? Dead(b) : (object)a == b;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        static bool Dead(Object o)
        {
            return (object)o == null || (o is Component c ? c.gameObject.destroyed : o.destroyed);
        }

        /// <summary>
        /// Unity clones the whole hierarchy and every serialized field. This stub copies only the
        /// root's components and their public fields, copying generic lists into new lists.
        /// Children of the original are not cloned.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject prefab = original as GameObject;
            GameObject clone = new GameObject(prefab.name + "(Clone)");
            clone.activeSelf = prefab.activeSelf;
            clone.transform.parent = parent;
            clone.transform.position = prefab.transform.position;
            clone.transform.rotation = prefab.transform.rotation;
            clone.transform.localScale = prefab.transform.localScale;
            foreach (Component component in prefab.components.Where(c => !(c is Transform)))
            {
                Component copy = clone.AddComponent(component.GetType());
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object value = field.GetValue(component);
                    if (value is IList list && field.FieldType.IsGenericType)
                    {
                        value = Activator.CreateInstance(field.FieldType, list);
                    }
                    if (field.DeclaringType != typeof(Component))
                    {
                        field.SetValue(copy, value);
                    }
                }
            }
            return clone as T;
        }

        /// <summary>
        /// Destruction is immediate here, while Unity defers it to the end of the frame. Only a
        /// GameObject is handled, whereas Unity also removes a single component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject gameObject = obj as GameObject;
            gameObject.destroyed = true;
            gameObject.transform.parent = null;
            foreach (Transform child in gameObject.transform.children.ToList())
            {
                Destroy(child.gameObject);
            }
            Engine.objects.Remove(gameObject);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject).kept = true;
        }
    }

    public class GameObject : Object
    {
        public bool activeSelf = true;
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = AddComponent(typeof(Transform)) as Transform;
            foreach (Type type in components)
            {
                AddComponent(type);
            }
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public Component AddComponent(Type type)
        {
            Component component = Activator.CreateInstance(type) as Component;
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Only the flag changes here. Unity also calls OnEnable or OnDisable on the object's
        /// behaviours.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return Hierarchy(transform).Where(t => t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
        }

        static IEnumerable<Transform> Hierarchy(Transform root)
        {
            return new[] { root }.Concat(root.children.SelectMany(Hierarchy));
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
            }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            if (coroutine.Step())
            {
                Engine.coroutines.Add(coroutine);
            }
            return coroutine;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeTime;

        internal bool Step()
        {
            if (!routine.MoveNext())
            {
                return false;
            }
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            resumeTime = Time.time + (wait == null ? 0 : wait.seconds);
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Camera : Component
    {
        public float orthographicSize;

        public static Camera main
        {
            // Returns the first Camera in creation order. Unity instead looks for an enabled
            // camera tagged MainCamera.
            get { return Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public bool enabled = true;
        public int sortingLayerID;
        public int sortingOrder;
    }

    public class Animator : Component
    {
        public Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        /// <summary>
        /// The trigger stays true here until it is set otherwise. Unity resets a trigger once a
        /// transition consumes it.
        /// </summary>
        public void SetTrigger(string name)
        {
            parameters[name] = true;
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
    }

    public static class Input
    {
        internal static HashSet<string> pressed = new HashSet<string>();

        public static bool GetButton(string buttonName)
        {
            return pressed.Contains(buttonName);
        }

        /// <summary>
        /// Returns the same as GetButton here. Unity gives true only in the frame the button goes
        /// down. Engine clears presses each frame, so a press lasts one frame.
        /// </summary>
        public static bool GetButtonDown(string buttonName)
        {
            return pressed.Contains(buttonName);
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Mathf
    {
        public static float Cos(float f)
        {
            return (float)Math.Cos(f);
        }

        public static float Sin(float f)
        {
            return (float)Math.Sin(f);
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0, 1);
        }

        public static float InverseLerp(float a, float b, float value)
        {
            return a == b ? 0 : Math.Clamp((value - a) / (b - a), 0, 1);
        }
    }
}
