// Stand-in for the Unity engine (Camera, Canvas, CanvasGroup, renderers, AudioSource, 2D physics
// bodies): components that hold the state the scripts set and read. Physics is not simulated: a
// Rigidbody2D keeps its velocity until a script or the host changes it, and the host reports
// contacts with SendMessage("OnTriggerEnter2D" / "OnCollisionEnter2D"), as Unity's physics would.
// An AudioSource plays no sound: Play logs the clip and the volume, and a clip that does not loop
// stops playing after its length (one second) of real time, which a pause does not stop.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>
        /// The first active camera tagged "MainCamera".
        /// </summary>
        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); }
        }

        public int pixelWidth
        {
            get { return Screen.width; }
        }

        public int pixelHeight
        {
            get { return Screen.height; }
        }

        /// <summary>
        /// Orthographic: the screen's centre is the camera's position, its height 2 * orthographicSize.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var unitsPerPixel = 2f * orthographicSize / pixelHeight;
            var center = transform.position;
            return new Vector3(center.x + (position.x - pixelWidth / 2f) * unitsPerPixel,
                center.y + (position.y - pixelHeight / 2f) * unitsPerPixel, center.z + position.z);
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
        public string sortingLayerName = "Default";
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class ParticleSystem : Component
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        private bool _playing;
        private float _startedAt;

        /// <summary>
        /// A clip that does not loop ends once it has played its length of real time.
        /// </summary>
        public bool isPlaying
        {
            get { return _playing && clip != null && (loop || Time.unscaledTime - _startedAt < clip.length); }
        }

        public void Play()
        {
            _playing = true;
            _startedAt = Time.unscaledTime;
            Debug.Log("Audio: play " + (clip == null ? "nothing" : clip.name) + " at volume " + volume);
        }

        public void Stop()
        {
            _playing = false;
        }
    }

    public enum RigidbodyInterpolation2D
    {
        None,
        Interpolate
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyInterpolation2D interpolation;

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        /// <summary>
        /// A force applied as an impulse over one physics step.
        /// </summary>
        public void AddForce(Vector2 force)
        {
            velocity += force * Player.FrameTime;
        }
    }

    public class HingeJoint2D : Behaviour
    {
    }

    public class Collider2D : Behaviour
    {
    }

    public class Collision2D
    {
        public Collision2D(Collider2D collider)
        {
            this.collider = collider;
        }

        public Collider2D collider { get; private set; }

        public GameObject gameObject
        {
            get { return collider.gameObject; }
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// The active colliders on the mask's layers whose object lies within radius of point.
        /// </summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            return Object.FindObjectsOfType<Collider2D>()
                .Where(c => (layerMask & (1 << c.gameObject.layer)) != 0)
                .Where(c => Vector2.Distance(c.transform.position, point) <= radius)
                .ToArray();
        }
    }
}
