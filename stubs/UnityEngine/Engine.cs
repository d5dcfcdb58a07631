// Stand-in for the Unity engine (UnityEngine): the player loop that the host steps, 60 frames a
// second: Awake and Start of new components, the tapped object's OnMouseDown, Update, due Invokes,
// coroutines, OnGUI, then due Destroys and a requested scene load.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Pending { public MonoBehaviour owner; public string method; public double due; }

        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        internal static double now;

        /// <summary>Where Debug.Log and the engine's own notes go.</summary>
        public static TextWriter Out = System.Console.Out;
        /// <summary>The host builds the scene that Application.LoadLevel asks for.</summary>
        public static System.Action<string> SceneLoader;
        public static bool quit;
        internal static string pendingScene;
        internal static GameObject tapped;

        public static void Step()
        {
            Time.frameCount++;
            Time.deltaTime = Time.timeScale / 60f;
            now += Time.deltaTime;
            Time.time = (float)now;

            AwakeAndStart();
            if (tapped != null && tapped.activeInHierarchy)
                foreach (Component component in tapped.components.ToArray())
                    Call(component, "OnMouseDown", null);
            tapped = null;

            ForEachBehaviour(b => b.started, "Update");

            foreach (Pending pending in invokes.Where(p => p.due <= now).OrderBy(p => p.due).ToArray())
            {
                invokes.Remove(pending);
                if (!pending.owner.gameObject.destroyed) Call(pending.owner, pending.method, null);
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.owner.gameObject.destroyed) { coroutines.Remove(coroutine); continue; }
                WWW www = coroutine.routine.Current as WWW;
                if (www != null) www.Finish();
                if (!coroutine.routine.MoveNext()) coroutines.Remove(coroutine);
            }

            // A click is one more GUI event: what it changes shows when the frame is drawn after it.
            bool clicking = GUI.clicked != null;
            GUI.drawn.Clear();
            ForEachBehaviour(b => b.started, "OnGUI");
            GUI.clicked = null;
            if (clicking)
            {
                GUI.drawn.Clear();
                ForEachBehaviour(b => b.started, "OnGUI");
            }

            foreach (KeyValuePair<Object, double> entry in destroys.Where(d => d.Value <= now).ToArray())
            {
                destroys.Remove(entry);
                DestroyNow(entry.Key);
            }
            Input.EndFrame();

            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                SceneLoader?.Invoke(scene);
            }
        }

        static void AwakeAndStart()
        {
            Component[] waking;
            while ((waking = ActiveComponents().Where(c => !c.awoken).ToArray()).Length > 0)
                foreach (Component component in waking)
                {
                    component.awoken = true;
                    Call(component, "Awake", null);
                }
            ForEachBehaviour(b => !b.started, "Start", b => b.started = true);
        }

        static IEnumerable<Component> ActiveComponents()
        {
            return objects.ToArray().Where(o => !o.destroyed && o.activeInHierarchy).SelectMany(o => o.components.ToArray());
        }

        static void ForEachBehaviour(System.Func<MonoBehaviour, bool> which, string method, System.Action<MonoBehaviour> before = null)
        {
            foreach (MonoBehaviour behaviour in ActiveComponents().OfType<MonoBehaviour>().ToArray())
            {
                if (!behaviour.awoken || !behaviour.enabled || !which(behaviour)) continue;
                if (behaviour.gameObject.destroyed || !behaviour.gameObject.activeInHierarchy) continue;
                before?.Invoke(behaviour);
                Call(behaviour, method, null);
            }
        }

        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>Calls a method of any access by name, as the engine's messages do.</summary>
        internal static bool Call(Component target, string name, object value)
        {
            int args = value == null ? 0 : 1;
            string key = target.GetType().FullName + "." + name + "/" + args;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (System.Type type = target.GetType(); type != null && method == null; type = type.BaseType)
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
                methods[key] = method;
            }
            if (method == null) return false;
            try
            {
                method.Invoke(target, value == null ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Out.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + target.GetType().Name + "." + name + ")");
                if (ThrowErrors) throw e.InnerException;
            }
            return true;
        }

        /// <summary>Tests set this so that an exception in a script fails them.</summary>
        public static bool ThrowErrors;

        static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go == null) return;
            foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            go.destroyed = true;
            go.transform.SetParent(null);
            objects.Remove(go);
        }

        internal static void MakePrefab(GameObject go)
        {
            go.isPrefab = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
        }

        /// <summary>An object kept out of the scene, for Object.Instantiate to copy.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            MakePrefab(go);
            return go;
        }

        /// <summary>Removes every object of the running scene, as loading another scene does.</summary>
        public static void ClearScene()
        {
            foreach (GameObject go in objects.ToArray()) go.destroyed = true;
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroys.Clear();
        }

        /// <summary>Mouse button 0 goes down for the next frame, on this object.</summary>
        public static void Tap(GameObject target)
        {
            tapped = target;
            Input.mouseDown = true;
        }

        /// <summary>A fresh start of the game: no scene, no stored prefs, the clock at 0.</summary>
        public static void Reset()
        {
            ClearScene();
            now = 0;
            Time.time = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            quit = false;
            pendingScene = null;
            tapped = null;
            Input.Reset();
            PlayerPrefs.DeleteAll();
            Social.localUser = new LocalUser();
            Social.scores.Clear();
        }
    }
}
