// Stand-in for the Unity engine: objects, components and their lifecycle, as Unity runs them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Base of engine objects; a destroyed one compares equal to null, as in Unity.</summary>
    public class Object
    {
        public string name { get; set; }

        internal virtual bool IsDestroyed => false;

        public static bool operator ==(Object pA, Object pB)
        {
            bool aNull = pA is null || pA.IsDestroyed;
            bool bNull = pB is null || pB.IsDestroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(pA, pB);
        }

        public static bool operator !=(Object pA, Object pB) => !(pA == pB);

        public static implicit operator bool(Object pObject) => pObject != null;

        public override bool Equals(object pOther) => pOther is Object o ? this == o : pOther == null && IsDestroyed;

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Unity prints the full type name, as in (UnityEngine.GameObject); this prints only the
        /// short one.
        /// </summary>
        public override string ToString() => name + " (" + GetType().Name + ")";
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        private bool destroyed;

        public GameObject(string pName, params Type[] pComponents)
        {
            name = pName;
            activeSelf = true;
            transform = new Transform();
            Attach(transform);
            EngineHost.objects.Add(this);
            foreach (Type type in pComponents)
                AddComponent(type);
        }

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get; private set; }
        public bool activeInHierarchy => activeSelf && !destroyed;
        public Transform transform { get; private set; }

        /// <summary>Stand-in only: the root that StaticBatchingUtility.Combine batched this object under.</summary>
        public GameObject staticBatchRoot { get; internal set; }

        internal override bool IsDestroyed => destroyed;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type pType)
        {
            foreach (RequireComponent require in pType.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(require.type) == null)
                    AddComponent(require.type);

            Component component = (Component)Activator.CreateInstance(pType, true);
            if (component is Transform newTransform)
            {
                // A RectTransform takes the place of the plain Transform, as in Unity.
                newTransform.position = transform.position;
                newTransform.rotation = transform.rotation;
                newTransform.localScale = transform.localScale;
                components.Remove(transform);
                transform = newTransform;
            }
            Attach(component);
            if (activeSelf)
                component.Activate();
            return component;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type pType) => components.Find(pType.IsInstanceOfType);

        public bool CompareTag(string pTag) => tag == pTag;

        /// <summary>Awake and OnEnable wait until the object is first active; disabling calls OnDisable.</summary>
        public void SetActive(bool pValue)
        {
            if (activeSelf == pValue || destroyed)
                return;
            activeSelf = pValue;
            foreach (Component component in components.ToArray())
            {
                if (pValue)
                    component.Activate();
                else
                    component.Deactivate();
            }
        }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string pName) => EngineHost.objects.Find(o => o.name == pName && o.activeInHierarchy);

        public static GameObject CreatePrimitive(PrimitiveType pType)
        {
            GameObject obj = new GameObject(pType.ToString(), typeof(MeshFilter), typeof(MeshRenderer), typeof(MeshCollider));
            Mesh mesh = Mesh.CreatePlane();
            obj.GetComponent<MeshFilter>().sharedMesh = mesh;
            obj.GetComponent<MeshRenderer>().sharedMaterial = new Material();
            obj.GetComponent<MeshCollider>().sharedMesh = mesh;
            return obj;
        }

        internal IEnumerable<Component> Components => components.ToArray();

        /// <summary>
        /// Takes effect at once and sends OnDisable but no OnDestroy, whereas Unity's Destroy waits
        /// for the end of the frame and sends OnDestroy.
        /// </summary>
        internal void Destroy()
        {
            SetActive(false);
            destroyed = true;
            EngineHost.objects.Remove(this);
        }

        private void Attach(Component pComponent)
        {
            pComponent.gameObject = this;
            // The name is copied once, so renaming the object later leaves its components' names
            // behind; in Unity a component's name is always its object's.
            pComponent.name = name;
            components.Add(pComponent);
        }
    }

    public class Component : Object
    {
        private bool awoken;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        internal override bool IsDestroyed => gameObject == null;

        internal bool Awoken => awoken;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public bool CompareTag(string pTag) => gameObject.CompareTag(pTag);

        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                EngineHost.Send(this, "Awake");
            }
            if (this is Behaviour behaviour && behaviour.enabled)
                EngineHost.Send(this, "OnEnable");
        }

        internal void Deactivate()
        {
            if (awoken && this is Behaviour behaviour && behaviour.enabled)
                EngineHost.Send(this, "OnDisable");
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (Awoken && gameObject.activeInHierarchy)
                    EngineHost.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }

        internal bool Started { get; set; }
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T instance = (T)Activator.CreateInstance(typeof(T), true);
            instance.name = typeof(T).Name;
            return instance;
        }
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        /// <summary>The stand-in has no hierarchy, so local and world position are one.</summary>
        public Vector3 localPosition
        {
            get => position;
            set => position = value;
        }

        public Vector3 forward
        {
            get => rotation * Vector3.forward;
            set => rotation = Quaternion.LookRotation(value);
        }
    }

    /// <summary>With its anchors and pivot at the middle, the anchored position is the local X and Y.</summary>
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;

        /// <summary>
        /// Unity also has constructors taking two or three types; this stub takes one per
        /// attribute.
        /// </summary>
        public RequireComponent(Type pType)
        {
            type = pType;
        }
    }
}
