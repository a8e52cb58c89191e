// Stand-in for the Unity engine: the player loop, physics, cloning and scene loading that run the
// scripts in src/, written for this project from what src/ relies on. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        internal static List<Object> destroys = new List<Object>();
        internal static HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pendingScene;
        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        const float gravity = 9.81f, halfSize = 0.5f, maxSpin = 7f, spinDecay = 14f;

        // Every live object in creation order, for the host to walk.
        public static IReadOnlyList<GameObject> all => objects;

        // A fresh engine: no objects, scenes, pending work or flags.
        public static void Reset()
        {
            objects.Clear();
            components.Clear();
            destroys.Clear();
            kept.Clear();
            scenes.Clear();
            pendingScene = null;
            Screen.fullScreen = false;
            Application.quitCalled = false;
        }

        public static void Frame()
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.started && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Send(b, "Start", null);
                }
            }
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && !b.destroyed && b.gameObject.activeInHierarchy)
                    Send(b, "Update", null);
            Physics();
            List<Object> dying = destroys.ToList();
            destroys.Clear();
            foreach (Object o in dying)
                Kill(o);
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                foreach (GameObject root in objects.Where(o => o.transform.parent == null && !kept.Contains(o)).ToList())
                    Kill(root);
                scenes[scene]();
            }
        }

        // An input message such as OnEsc, sent to every running behaviour that has it.
        public static void Broadcast(string message, object value)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && !b.destroyed && b.gameObject.activeInHierarchy)
                    Send(b, message, value);
        }

        static List<MonoBehaviour> Behaviours() => components.OfType<MonoBehaviour>().ToList();

        internal static void Send(MonoBehaviour b, string message, object value)
        {
            if (!messages.TryGetValue((b.GetType(), message), out MethodInfo method))
                messages[(b.GetType(), message)] = method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                return;
            try
            {
                method.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                // As in Unity, a script's exception is logged and the frame goes on.
                Debug.Log(e.InnerException);
            }
        }

        /// <summary>
        /// No OnDestroy is sent to a dying behaviour, unlike Unity, which calls OnDestroy on each
        /// one.
        /// </summary>
        static void Kill(Object o)
        {
            if (o.destroyed)
                return;
            o.destroyed = true;
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToList())
                    Kill(child.gameObject);
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                    components.Remove(c);
                }
                g.transform.SetParent(null);
                objects.Remove(g);
                kept.Remove(g);
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                components.Remove(c);
            }
        }

        // Bodies fall until they reach a collider, then stop and their spin dies down to zero.
        static void Physics()
        {
            float dt = Time.deltaTime;
            List<Collider> surfaces = components.OfType<Collider>().Where(c => c.gameObject.activeInHierarchy).ToList();
            foreach (Rigidbody body in components.OfType<Rigidbody>().Where(r => r.gameObject.activeInHierarchy).ToList())
            {
                Transform t = body.transform;
                float spin = body.angularVelocity.magnitude;
                if (spin > maxSpin)
                {
                    body.angularVelocity = body.angularVelocity * (maxSpin / spin);
                    spin = maxSpin;
                }
                if (spin > 0)
                    t.localRotation = Quaternion.Turn(body.angularVelocity * dt) * t.localRotation;
                if (body.landed)
                {
                    spin -= spinDecay * dt;
                    body.angularVelocity = spin > 0 ? body.angularVelocity * (spin / body.angularVelocity.magnitude) : Vector3.zero;
                    continue;
                }
                // Only height is tested: each collider is a flat top at its y plus half a unit,
                // whatever the x and z. Unity collides the real collider shapes, and bodies can
                // bounce or slide.
                body.velocity.y -= gravity * dt;
                t.localPosition = t.localPosition + body.velocity * dt;
                foreach (Collider surface in surfaces)
                {
                    float top = surface.transform.position.y + halfSize;
                    if (t.localPosition.y > top)
                        continue;
                    t.localPosition.y = top;
                    body.landed = true;
                    var hit = new Collision { gameObject = surface.gameObject };
                    foreach (MonoBehaviour b in body.gameObject.components.OfType<MonoBehaviour>().ToList())
                        Send(b, "OnCollisionEnter", hit);
                    body.velocity = Vector3.zero;
                    break;
                }
            }
        }

        // Copies a hierarchy; references into it point into the copy, lists are copied, events start empty.
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(original, parent, map);
            // Private fields are copied as well unless marked NonSerialized, unlike Unity, which
            // copies only public fields and those marked SerializeField.
            foreach (KeyValuePair<object, object> pair in map)
                if (pair.Key is Component from)
                    for (Type type = from.GetType(); type != typeof(Object); type = type.BaseType)
                        foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (!field.IsDefined(typeof(NonSerializedAttribute)))
                                field.SetValue(pair.Value, Remap(field.GetValue(from), map));
            return copy;
        }

        static GameObject CloneTree(GameObject from, Transform parent, Dictionary<object, object> map)
        {
            var to = new GameObject(from.name, from.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            to.tag = from.tag;
            to.SetActive(from.activeSelf);
            to.transform.SetParent(parent);
            map[from] = to;
            map[from.transform] = to.transform;
            foreach (Component c in from.components)
            {
                if (c == from.transform)
                    continue;
                var made = (Component)Activator.CreateInstance(c.GetType());
                to.Attach(made);
                map[c] = made;
            }
            foreach (Transform child in from.transform.children)
                CloneTree(child.gameObject, to.transform, map);
            return to;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null)
                return null;
            if (map.TryGetValue(value, out object mapped))
                return mapped;
            // The copy's events start with no listeners, unlike Unity, which also copies listeners
            // set up in the Inspector.
            if (value is Events.UnityEventBase)
                return Activator.CreateInstance(value.GetType());
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copy.Add(Remap(item, map));
                return copy;
            }
            // Arrays and any other objects are shared with the original, unlike Unity, which gives
            // the copy its own serialized arrays and serializable class values.
            return value;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loads at the end of the frame: every root object not kept goes, then the scene is built.
        public static void LoadScene(string sceneName) => PlayerLoop.pendingScene = sceneName;

        // The host's part: the builder that makes the scene of that name.
        public static void Register(string sceneName, System.Action build) => PlayerLoop.scenes[sceneName] = build;
    }
}
