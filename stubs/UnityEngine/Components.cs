// A stand-in for the Unity engine, not Unity itself: the built-in components that the scripts use.
// Nothing is rendered, and physics is only a Rigidbody moving at its velocity: the host reports
// contacts itself.
using System.Collections.Generic;

namespace UnityEngine
{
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
            this.collider = collider;
        }

        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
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
        public Color color = new Color(1f, 1f, 1f, 1f);
    }
}
