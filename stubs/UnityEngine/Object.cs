// Stand-in for the Unity engine: Object, GameObject, Component and MonoBehaviour, with only the
// members the scripts call and what the host needs to build a scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        /// <summary>
        /// Destroying a component here only flags it, and it stays in its object's component list;
        /// Unity removes it from the object.
        /// </summary>
        internal virtual void Kill()
        {
            destroyed = true;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.destroys.Add((Time.time + t, obj));
        }

        /// <summary>
        /// Only a GameObject works here; Unity also takes a component and keeps that component's
        /// whole object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject original works here; Unity also takes a component. Unity copies
            // the whole hierarchy and remaps references to it, while Clone leaves out children and
            // copies field values as they are.
            return (T)(Object)((GameObject)(Object)original).Clone();
        }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
        }

        public bool CompareTag(string value)
        {
            return tag == value;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // Unity's serializer gives a new component empty lists and arrays where its serialized
        // fields hold none.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            foreach (FieldInfo field in Serialized(typeof(T)).Where(f => f.GetValue(component) == null))
            {
                if (field.FieldType.IsArray)
                {
                    field.SetValue(component, Array.CreateInstance(field.FieldType.GetElementType(), 0));
                }
                else if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                {
                    field.SetValue(component, Activator.CreateInstance(field.FieldType));
                }
            }
            components.Add(component);
            return component;
        }

        /// <summary>
        /// A tag that no object carries gives null in this stub and in Unity, but Unity throws for
        /// a tag that is not defined.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindWithTag(tag);
        }

        internal override void Kill()
        {
            destroyed = true;
            foreach (Component component in components)
            {
                component.Kill();
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Kill();
            }
        }

        internal GameObject Clone()
        {
            GameObject clone = new GameObject(name + "(Clone)") { tag = tag, active = active };
            clone.transform.localPosition = transform.position;
            clone.transform.localRotation = transform.rotation;
            clone.transform.localScale = transform.localScale;
            foreach (Component component in components.Where(c => !(c is Transform)))
            {
                Component copy = (Component)Activator.CreateInstance(component.GetType());
                copy.gameObject = clone;
                foreach (FieldInfo field in Serialized(component.GetType()))
                {
                    field.SetValue(copy, field.GetValue(component));
                }
                clone.components.Add(copy);
            }
            return clone;
        }

        private static IEnumerable<FieldInfo> Serialized(Type type)
        {
            return type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute))) || f.IsDefined(typeof(SerializeField)));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // Messages are private methods found by name, as Unity finds them.
    public class MonoBehaviour : Component
    {
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.Later(time, this, () => Call(methodName));
        }

        public void StartCoroutine(IEnumerator routine)
        {
            try
            {
                if (!routine.MoveNext())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Engine.Report(GetType().Name + " coroutine", e);
                return;
            }
            float wait = routine.Current is WaitForSeconds w ? w.seconds : Time.deltaTime;
            // A scheduled step is dropped only once its behaviour is destroyed, so a coroutine
            // keeps running on an inactive object; Unity stops it when the object is deactivated.
            Engine.Later(wait, this, () => StartCoroutine(routine));
        }

        internal void Send(string message, params object[] args)
        {
            if (gameObject.activeInHierarchy)
            {
                Call(message, args);
            }
        }

        internal void Call(string message, params object[] args)
        {
            if (!methods.TryGetValue((GetType(), message), out MethodInfo method))
            {
                method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(GetType(), message)] = method;
            }
            try
            {
                method?.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Engine.Report(GetType().Name + "." + message, e.InnerException);
            }
        }
    }
}
