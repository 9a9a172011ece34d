// A stand-in for the Unity engine, not Unity itself: objects, components and coroutines, with only
// the members that the game's scripts, its start and its tests use. Nothing is rendered, and physics
// is only a Rigidbody moving at its velocity: the host reports contacts itself.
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

        // As in Unity, a destroyed object equals null and is false.
        public static implicit operator bool(Object obj) => !ReferenceEquals(obj, null) && !obj.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!a && !b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        // Takes effect at the end of the frame.
        public static void Destroy(GameObject obj) => Engine.destroyQueue.Add(obj);

        /// <summary>
        /// The components are shallow member-by-member copies, so a field that pointed at the
        /// original or its parts still points there; Unity remaps such references to the copy. The
        /// copy also starts active, where Unity keeps the original's active state.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (var component in original.components.Where(c => !(c is Transform)))
            {
                copy.Attach(component.Copy());
            }
            return copy;
        }

        // GameObjects or components, on active GameObjects.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.Where(g => g.activeSelf)
                .SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value)
            {
                // Awake waits until the GameObject is first active.
                components.ToList().ForEach(c => c.AwakeOnce());
            }
            else
            {
                Engine.StopCoroutines(this);
            }
        }

        /// <summary>
        /// This stub sends the message even to an inactive GameObject and stays silent when no
        /// component has the method. Unity skips inactive objects and by default logs an error when
        /// nothing receives the message.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            components.ToList().ForEach(c => c.Send(methodName, value));
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (activeSelf)
            {
                component.AwakeOnce();
            }
            return component;
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        internal Component Copy()
        {
            var copy = (Component)MemberwiseClone();
            copy.awoken = copy.started = false;
            return copy;
        }

        internal void AwakeOnce()
        {
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
        }

        // Unity finds its messages by name, whatever their access.
        internal void Send(string methodName, params object[] args)
        {
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field here, so changing it calls no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            // It runs to its first yield at once.
            coroutine.Step();
            if (!coroutine.done)
            {
                Engine.coroutines.Add(coroutine);
            }
            return coroutine;
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal bool done;
        private readonly IEnumerator routine;
        private Coroutine waitingFor;
        private int stepFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void Step()
        {
            // yield return null waits for the next frame, and a yielded coroutine until it ends.
            if (done || (waitingFor != null ? !waitingFor.done : stepFrame == Time.frameCount))
            {
                return;
            }
            stepFrame = Time.frameCount;
            done = !routine.MoveNext();
            waitingFor = done ? null : routine.Current as Coroutine;
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class Texture2D : Object
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public sealed class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Vector3 forward => rotation.Rotate(new Vector3(0f, 0f, 1f));

        // Degrees around the object's own axes.
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            rotation = rotation.Then(Quaternion.Euler(xAngle, yAngle, zAngle));
        }
    }

    public sealed class Rigidbody : Component
    {
        public Vector3 linearVelocity;
    }

    public sealed class Animator : Behaviour
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var value) ? value : 0f;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1f, 1f, 1f);
    }

    public sealed class Collision
    {
        public Collision(Collider collider)
        {
            gameObject = collider.gameObject;
        }

        public GameObject gameObject { get; }
    }

    public sealed class AudioSource : Behaviour
    {
        public float volume = 1f;
    }
}

namespace UnityEngine.UI
{
    public sealed class Image : Behaviour
    {
        /// <summary>
        /// The colour defaults to all zeros, which is transparent black, whereas Unity's Image
        /// starts white.
        /// </summary>
        public Color color;
    }
}
