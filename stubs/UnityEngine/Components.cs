// Stand-in for the game engine's components (namespace UnityEngine): GUI textures, cameras, text,
// sound, bodies and wheels. Nothing is drawn, heard or simulated: a wheel's rpm and a body's
// velocity are what the host sets.
namespace UnityEngine
{
    public class GUITexture : Behaviour
    {
        public Rect pixelInset;

        // The inset is in pixels about the transform's position, which is a fraction of the screen.
        public bool HitTest(Vector3 screenPosition)
        {
            float left = transform.position.x * Screen.width + pixelInset.x;
            float bottom = transform.position.y * Screen.height + pixelInset.y;
            return screenPosition.x >= left && screenPosition.x < left + pixelInset.width
                && screenPosition.y >= bottom && screenPosition.y < bottom + pixelInset.height;
        }
    }

    public class Camera : Behaviour
    {
        public Rect pixelRect;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public static AudioClip lastClipAtPoint;
        public AudioClip clip;
        public float pitch = 1;
        float endTime = -1;

        public bool isPlaying { get { return Time.time < endTime; } }
        public void Play() { endTime = Time.time + clip.length; }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { lastClipAtPoint = clip; }
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 centerOfMass;
        public Vector3 velocity;
    }

    public class Collider : Component
    {
    }

    public class WheelCollider : Collider
    {
        public float radius = 0.5f;
        public float rpm;
        public float steerAngle;
        public float motorTorque;
        public float brakeTorque;
        public WheelFrictionCurve forwardFriction;
        public WheelFrictionCurve sidewaysFriction;
    }

    public struct WheelFrictionCurve
    {
        public float extremumSlip, extremumValue, asymptoteSlip, asymptoteValue, stiffness;
    }

    public class Collision
    {
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }
}
