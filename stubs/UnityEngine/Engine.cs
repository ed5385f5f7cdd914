// The Unity engine's stand-in: the frame that Unity runs for the game's scripts, and the host calls
// (Frame, Run, Reset, Set, Prefab) with which the example and the tests do the host's part.
// No renderer, no sound, no collision detection: the host's part reports contacts with SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        const BindingFlags AnyMember = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static int frameCount;
        internal static string levelToLoad;

        public static void Reset(string levelName)
        {
            Clear();
            frameCount = 0;
            levelToLoad = null;
            Application.loadedLevelName = levelName;
        }

        public static void Set(Object target, string field, object value)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo found = type.GetField(field, AnyMember);
                if (found != null)
                {
                    found.SetValue(target, value);
                    return;
                }
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        public static GameObject Prefab(string name)
        {
            GameObject asset = new GameObject(name);
            asset.isAsset = true;
            return asset;
        }

        public static void Run(float seconds)
        {
            for (int frames = (int)Math.Round(seconds / Time.deltaTime); frames > 0; frames--)
                Frame();
        }

        public static void Frame()
        {
            List<GameObject> scene = objects.Where(o => o.activeInHierarchy).ToList();
            List<MonoBehaviour> behaviours = scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            // Awake comes only here, in the first frame in which the object is active; Unity calls
            // it inside AddComponent or when the object is activated.
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.awoken && b.gameObject.activeInHierarchy))
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake", null);
            }
            // OnEnable each time a behaviour comes to run: first, and again after it was disabled or its object inactive.
            foreach (MonoBehaviour behaviour in objects.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.awoken).ToList())
            {
                if (Running(behaviour) && !behaviour.onEnabled)
                    Send(behaviour, "OnEnable", null);
                behaviour.onEnabled = Running(behaviour);
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started && Running(b)))
            {
                behaviour.started = true;
                Send(behaviour, "Start", null);
            }
            // FixedUpdate runs exactly once per frame here, because each frame is one fixed step;
            // Unity can run it zero or several times in a frame.
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started && Running(b)))
                Send(behaviour, "FixedUpdate", null);
            foreach (Rigidbody2D body in scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Rigidbody2D>())
                body.Step();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started && Running(b)))
                Send(behaviour, "Update", null);
            foreach (Invocation call in invokes.Where(c => Due(c.due)).ToList())
            {
                if (!invokes.Contains(call))
                    continue;
                if (call.repeatRate < 0)
                    invokes.Remove(call);
                else
                    call.due += call.repeatRate;
                Call(call.owner, call.method, null);
            }
            foreach (Routine routine in routines.ToList())
            {
                if (!routine.owner.gameObject.activeInHierarchy)
                    routines.Remove(routine);
                else if (Due(routine.resumeAt) && !routine.Advance())
                    routines.Remove(routine);
            }
            Camera camera = Camera.main;
            // Only Camera.main and a point test on the object's position decide visibility in this
            // stub; Unity sends OnBecameInvisible when no camera renders the object, judged by its
            // bounds.
            foreach (GameObject seen in scene.Where(o => o.activeInHierarchy && camera != null && o.GetComponent<Renderer>() != null))
            {
                if (seen.wasVisible && !camera.Sees(seen.transform.position))
                    seen.SendMessage("OnBecameInvisible", null);
                seen.wasVisible = camera.Sees(seen.transform.position);
            }
            frameCount++;
            foreach (GameObject gone in destroyed.ToList())
                Remove(gone);
            destroyed.Clear();
            if (levelToLoad != null)
            {
                Clear();
                Application.loadedLevelName = levelToLoad;
                levelToLoad = null;
            }
        }

        static bool Running(MonoBehaviour behaviour)
        {
            return behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        static bool Due(float time)
        {
            return time <= Time.time + 0.0001f;
        }

        static void Clear()
        {
            foreach (GameObject gone in objects)
                gone.destroyed = true;
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            destroyed.Clear();
        }

        static void Remove(GameObject gone)
        {
            gone.destroyed = true;
            objects.Remove(gone);
            invokes.RemoveAll(c => c.owner.gameObject == gone);
            routines.RemoveAll(r => r.owner.gameObject == gone);
            foreach (Transform child in gone.transform.children)
                Remove(child.gameObject);
        }

        // Sends a message to a behaviour; a message that returns IEnumerator runs as its coroutine.
        internal static void Send(MonoBehaviour behaviour, string message, object value)
        {
            if (Call(behaviour, message, value) is IEnumerator routine)
                StartCoroutine(behaviour, routine);
        }

        static object Call(MonoBehaviour behaviour, string methodName, object value)
        {
            for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(methodName, AnyMember);
                if (method == null)
                    continue;
                try
                {
                    return method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
                }
                catch (TargetInvocationException error)
                {
                    ExceptionDispatchInfo.Capture(error.InnerException).Throw();
                }
            }
            return null;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            if (routine.Advance())
                routines.Add(routine);
        }

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float repeatRate;
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeAt;

            // Runs the coroutine up to its next yield; false when it has ended.
            public bool Advance()
            {
                if (!body.MoveNext())
                    return false;
                WaitForSeconds wait = body.Current as WaitForSeconds;
                resumeAt = Time.time + (wait != null ? wait.seconds : Time.deltaTime / 2);
                return true;
            }
        }
    }
}
