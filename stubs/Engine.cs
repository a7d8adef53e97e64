// Stand-in for the Unity engine: the player loop that the host drives. It builds the scenes in build order,
// presses named buttons, runs frames (Awake, Start, Update, coroutines, then a pending scene load) and learns of
// Application.Quit.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static List<(string name, Action build)> scenes;
        public static int activeScene;
        public static bool quit;
        internal static int? pendingScene;
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static double clock;

        public static void Start(List<(string name, Action build)> buildOrder)
        {
            objects.ToList().ForEach(Object.Destroy);
            coroutines.Clear();
            Input.pressed.Clear();
            clock = 0;
            quit = false;
            scenes = buildOrder;
            pendingScene = 0;
            LoadPendingScene();
        }

        public static GameObject Prefab(GameObject gameObject)
        {
            objects.Remove(gameObject);
            return gameObject;
        }

        public static void Press(string buttonName)
        {
            Input.pressed.Add(buttonName);
        }

        public static bool Busy
        {
            get { return coroutines.Any() || pendingScene != null || Behaviours().Any(b => !b.started); }
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            clock += deltaTime;
            Time.time = (float)clock;
            List<Coroutine> running = coroutines.ToList();
            // Awake waits for the next Frame here, while Unity calls it as soon as an active
            // object is created or instantiated. Objects that are inactive in the hierarchy are
            // skipped in both.
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                Send(behaviour, "Update");
            }
            foreach (Coroutine coroutine in running.Where(c => Time.time + 0.001f >= c.resumeTime))
            {
                // A coroutine stops here only when its routine ends or its owner's GameObject is
                // destroyed. Unity also stops it when that GameObject is deactivated.
                if (coroutine.owner.gameObject.destroyed || !coroutine.Step())
                {
                    coroutines.Remove(coroutine);
                }
            }
            Input.pressed.Clear();
            LoadPendingScene();
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static void Send(MonoBehaviour behaviour, string message)
        {
            for (Type type = behaviour.GetType(); type != null && !behaviour.gameObject.destroyed; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (method != null)
                {
                    method.Invoke(behaviour, null);
                    return;
                }
            }
        }

        static void LoadPendingScene()
        {
            if (pendingScene == null)
            {
                return;
            }
            activeScene = pendingScene.Value;
            pendingScene = null;
            foreach (GameObject gameObject in objects.Where(o => !o.kept && o.transform.parent == null).ToList())
            {
                Object.Destroy(gameObject);
            }
            scenes[activeScene].build();
        }
    }
}
