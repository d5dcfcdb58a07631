// Stand-in for the Unity engine (UnityEngine): assets and the built-in components that the scripts
// use. They hold their state; nothing is drawn, played or simulated.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class RuntimeAnimatorController : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Animator : Behaviour
    {
        internal readonly List<string> triggers = new List<string>();
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public void SetTrigger(string name)
        {
            if (!triggers.Contains(name)) triggers.Add(name);
        }

        /// <summary>The triggers set and not yet taken by a transition (nothing takes them here).</summary>
        public IEnumerable<string> Triggers() { return triggers.ToArray(); }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool mute { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Engine.Out.WriteLine("play " + (clip == null ? "nothing" : clip.name) + (mute ? " (muted)" : ""));
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            Engine.Out.WriteLine("play " + (clip == null ? "nothing" : clip.name));
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public void WakeUp() { }
    }

    public class Collider2D : Behaviour { }

    public class Collision2D
    {
        public Collision2D(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; private set; }
    }

    public class ParticleSystem : Component { }
    public class Light : Behaviour { }

    public class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEngine.Events.UnityEvent { }

        public bool interactable { get; set; } = true;
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class InputField : Behaviour
    {
        public string text { get; set; } = "";
    }

    /// <summary>The value stays between 0 and maxValue, as a slider's does.</summary>
    public class Slider : Behaviour
    {
        float maxValueField = 1f, valueField;

        public float maxValue
        {
            get { return maxValueField; }
            set { maxValueField = value; this.value = valueField; }
        }

        public float value
        {
            get { return valueField; }
            set { valueField = System.Math.Max(0f, System.Math.Min(maxValueField, value)); }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>The listeners that the inspector or a script adds, called in that order.</summary>
    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.SceneManagement
{
    // The scripts name this namespace; what they call of scene loading is Application.LoadLevel.
    public static class SceneManager { }
}
