/*
 * Stand-in for the Unity engine: the built-in components that scripts use. A clip or sound that
 * plays is only a record of what plays; colliders give bounds, and the host says what touches.
 */
namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Canvas : Behaviour { }

    public class AudioListener : Behaviour { }

    public class Animation : Behaviour
    {
        private string playing;

        public bool Play(string animation)
        {
            playing = animation;
            // Always reports success; Unity's Animation.Play returns false when the animation
            // can't be played.
            return true;
        }

        public bool IsPlaying(string name) { return playing != null && playing == name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
    }

    /// <summary>A box the size of the object's scale, around its position.</summary>
    public class Collider : Component
    {
        public Vector3 center = Vector3.zero;

        /// <summary>
        /// Ignores rotation and any parent scale, unlike Unity, whose bounds enclose the rotated
        /// collider in world space.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position + center, transform.localScale); } }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        public override Bounds bounds { get { return new Bounds(transform.position + center, Vector3.Scale(Vector3.one * 2 * radius, transform.localScale)); } }
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2;

        public override Bounds bounds { get { return new Bounds(transform.position + center, Vector3.Scale(new Vector3(2 * radius, height, 2 * radius), transform.localScale)); } }
    }

    public class Collision
    {
        public GameObject gameObject { get; private set; }
        public Collider collider { get { return gameObject.GetComponent<Collider>(); } }
        public Transform transform { get { return gameObject.transform; } }

        internal Collision(GameObject other) { gameObject = other; }
    }
}
