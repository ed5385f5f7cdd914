// The Unity engine's stand-in: the built-in components that the game's scripts use. No renderer, no sound,
// no collision detection: colours and clips are only kept, and contacts come from the host's part.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public bool isKinematic;

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        public void AddForce(Vector2 force)
        {
            velocity = velocity + force * Time.deltaTime;
        }

        // The plain physics step: gravity, then the move.
        internal void Step()
        {
            // A kinematic body does not move at all here, unlike Unity, where it still moves by
            // its velocity and only ignores gravity and forces.
            if (isKinematic)
                return;
            velocity = velocity + new Vector2(0, -9.81f) * (gravityScale * Time.deltaTime);
            position = position + velocity * Time.deltaTime;
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public Collider2D collider;

        public Collision2D(Collider2D collider)
        {
            this.collider = collider;
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// Does nothing here, unlike Unity, which stops contacts between the two colliders.
        /// </summary>
        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2)
        {
        }
    }

    // An orthographic camera of size 5 around its position.
    public class Camera : Behaviour
    {
        public float nearClipPlane = 0.3f;

        public static Camera main
        {
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x / Screen.width - 0.5f) * 10 * Screen.width / Screen.height,
                               centre.y + (position.y / Screen.height - 0.5f) * 10, centre.z + position.z);
        }

        internal bool Sees(Vector3 position)
        {
            Vector3 centre = transform.position;
            return Math.Abs(position.x - centre.x) <= 5f * Screen.width / Screen.height && Math.Abs(position.y - centre.y) <= 5;
        }
    }

    public class Material
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Renderer : Component
    {
        public Material material = new Material();

        internal override Component CloneTo(GameObject owner)
        {
            Renderer copy = (Renderer)base.CloneTo(owner);
            copy.material = new Material { color = material.color };
            return copy;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
    }

    public class Texture : Object
    {
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Only sets isPlaying, which then stays true, unlike Unity, where it turns false when the
        /// clip ends; no sound plays.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }
    }
}
