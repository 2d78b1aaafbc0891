// Stand-in for the Unity engine: game objects, their components and messages, as far as the game's
// scripts use them. No rendering, sound or physics: a component only keeps what the scripts read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public static GameObject Instantiate(GameObject original) => Instantiate(original, original.transform.position, original.transform.rotation);

        /// <summary>
        /// The copy, with its children and components (their fields copied), joins the running scene
        /// at once; its components start on the next frame.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Copy(null);
            copy.transform.localPosition = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>The object and its children leave the scene at the end of the frame.</summary>
        public static void Destroy(GameObject obj) => Engine.destroyed.Add(obj);

        public static T[] FindObjectsOfType<T>() where T : Component => Engine.objects.SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        /// <summary>A new object joins the running scene, a prefab (with its children) stays out of it.</summary>
        public GameObject(bool prefab = false)
        {
            transform = AddComponent<Transform>();
            if (!prefab)
            {
                Engine.objects.Add(this);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        internal GameObject Copy(Transform parentTransform)
        {
            GameObject copy = new GameObject();
            copy.transform.parent = parentTransform;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.rotation = transform.rotation;
            foreach (Component c in components.Where(c => c != transform))
            {
                copy.components.Add(c.Clone(copy));
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool started;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>The object itself first, then its children, depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children.Where(h => found == null))
            {
                found = child.GetComponentInChildren<T>();
            }
            return found;
        }

        /// <summary>Calls the method, public or private, on every component of this object and its parents.</summary>
        public void SendMessageUpwards(string methodName)
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                Engine.Send(t.gameObject, methodName);
            }
        }

        internal Component Clone(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.started = false;
            return copy;
        }
    }

    /// <summary>Positions follow the parent; no rotation or scale is applied to them.</summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
            }
        }

        public Vector3 position => parentTransform == null ? localPosition : parentTransform.position + localPosition;

        public void Translate(float x, float y, float z) => localPosition = localPosition + new Vector3(x, y, z);
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

        /// <summary>A rate of 0 calls it once. What is pending dies with the object.</summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate)
            => Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, due = Engine.now + time, rate = repeatRate });
    }

    /// <summary>A unit box around the position; Engine.Step sends the trigger when two overlap.</summary>
    public class Collider : Component
    {
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Material
    {
        public Vector2 mainTextureOffset;
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class Animator : Component
    {
    }

    public struct AnimatorStateInfo
    {
    }

    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }
}
