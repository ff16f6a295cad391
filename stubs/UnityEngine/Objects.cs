// Stand-in for the game engine's object model (namespace UnityEngine): objects, game objects with
// their components, behaviours and transforms. Written from what the scripts, the example and the
// tests call; it renders nothing and simulates no physics.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // A prefab is kept inactive so that it gets no calls; its clones are active and carry
        // copies of its components.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only the root's components are copied and its children are not cloned, unlike Unity,
            // which copies the whole hierarchy and keeps the original's active state.
            var source = (GameObject)original;
            var clone = new GameObject(source.name + "(Clone)");
            foreach (var c in source.components)
                if (!(c is Transform))
                    clone.components.Add(c.CloneFor(clone));
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        public static void Destroy(Object obj)
        {
            // Removal is immediate and takes children along, unlike Unity, which destroys at the
            // end of the frame; a component passed here fails the cast instead of being removed.
            Engine.objects.RemoveAll(o => o.IsUnder((GameObject)obj));
        }

        public static T FindObjectOfType<T>() { return FindObjectsOfType<T>().FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>()
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public void SetActive(bool value) { active = value; }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake is called here, unlike Unity, which calls it when a component is added to
            // an active object.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        internal bool IsUnder(GameObject ancestor)
        {
            return this == ancestor || (transform.parent != null && transform.parent.gameObject.IsUnder(ancestor));
        }

        // Calls the named method on each behaviour, with value when the method takes it. Inactive
        // objects get no messages.
        public void SendMessage(string methodName, object value = null)
        {
            // A method that no behaviour has is skipped silently, unlike Unity's default, which
            // logs an error.
            if (!activeInHierarchy)
                return;
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
                behaviour.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        internal virtual Component CloneFor(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal override Component CloneFor(GameObject owner)
        {
            var copy = (MonoBehaviour)base.CloneFor(owner);
            copy.started = false;
            return copy;
        }

        internal void Call(string methodName, object value = null)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                return;
            try
            {
                method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }
        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

        public Vector3 InverseTransformPoint(Vector3 point) { return InverseTransformDirection(point - position); }
        public Vector3 InverseTransformPoint(float x, float y, float z) { return InverseTransformPoint(new Vector3(x, y, z)); }
        public Vector3 InverseTransformDirection(Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            float flat = (float)System.Math.Sqrt(d.x * d.x + d.z * d.z);
            const double deg = 180 / System.Math.PI;
            rotation = Quaternion.Euler((float)(System.Math.Atan2(-d.y, flat) * deg), (float)(System.Math.Atan2(d.x, d.z) * deg), 0);
        }

        // Turns in the object's own frame.
        public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
    }
}
