// Stand-in for Unity's built-in components: plain state that a caller can read, no renderer,
// animation player or audio device behind it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public RigidbodyConstraints2D constraints;
        internal Vector2 force;
        public bool freezeRotation
        {
            get { return (constraints & RigidbodyConstraints2D.FreezeRotation) != 0; }
            set { constraints = value ? constraints | RigidbodyConstraints2D.FreezeRotation : constraints & ~RigidbodyConstraints2D.FreezeRotation; }
        }
        public void AddForce(Vector2 f) { force = force + f; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class HingeJoint2D : Behaviour { }

    public class Animator : Behaviour
    {
        internal Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed = 1;
        public bool applyRootMotion;
        public string state;
        public void SetBool(string n, bool value) { parameters[n] = value; }
        public void SetInteger(string n, int value) { parameters[n] = value; }
        public void SetTrigger(string n) { parameters[n] = true; }
        public void ResetTrigger(string n) { parameters[n] = false; }
        public bool GetBool(string n) { return parameters.TryGetValue(n, out object v) && v is bool b && b; }
        public int GetInteger(string n) { return parameters.TryGetValue(n, out object v) && v is int i ? i : 0; }
        public void Play(string stateName, int layer) { state = stateName; }
    }

    public class Animation : Behaviour { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying;
        public void Play() { isPlaying = gameObject.activeInHierarchy; }
        public void Stop() { isPlaying = false; }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject go in World.Live())
                    if (go.tag == "MainCamera" && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds { center = transform.position, extents = new Vector3(System.Math.Abs(s.x) / 2, System.Math.Abs(s.y) / 2, System.Math.Abs(s.z) / 2) };
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public void RecalculateNormals() { }
    }

    public class Material : Object { }
}
