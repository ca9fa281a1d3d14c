// Stand-in for the Unity engine, which can't run here: Unity's own names with only what the scripts and the example
// call, and Engine, the frame loop that Unity runs itself. No sound or picture is made: lights, audio, animation,
// renderers and texts are plain fields. Colliders are spheres; an object turns about the y axis only, on its own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object {
    public string name;

    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
        // Only a GameObject can be cloned here: a component passed in throws InvalidCastException,
        // whereas Unity clones the component's object and returns the copied component.
        GameObject copy = ((GameObject)original).copy(null);
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return copy;
    }

    // The object and its children, or the component, leave the scene at the end of the frame.
    public static void Destroy(Object obj) {
        Engine.mDestroyed.Add(obj);
    }
}

public class GameObject : Object {
    public Transform transform;
    public int layer;
    public bool activeSelf = true;
    internal List<Component> mComponents = new();

    public GameObject(string name) {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.mObjects.Add(this);
    }

    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value) {
        activeSelf = value;
    }

    public T AddComponent<T>() where T : Component, new() {
        T component = new T { gameObject = this };
        mComponents.Add(component);
        return component;
    }

    public T GetComponent<T>() where T : Component => mComponents.OfType<T>().FirstOrDefault();

    public static GameObject Find(string name) => Engine.mObjects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

    internal GameObject copy(Transform parent) {
        GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name) { layer = layer, activeSelf = activeSelf };
        if (parent != null) {
            copy.transform.parent = parent;
        }
        copy.transform.localPosition = transform.localPosition;
        copy.transform.localScale = transform.localScale;
        copy.transform.rotation = transform.rotation;
        foreach (Component component in mComponents.Skip(1)) {
            copy.mComponents.Add(component.copy(copy));
        }
        foreach (Transform child in transform.mChildren) {
            child.gameObject.copy(copy.transform);
        }
        return copy;
    }
}

public class Component : Object {
    public GameObject gameObject;

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

    internal Component copy(GameObject owner) {
        // A shallow copy: fields pointing at objects inside the copied hierarchy still point at
        // the original's, where Unity's Instantiate repoints them to the clone's.
        Component copy = (Component)MemberwiseClone();
        copy.gameObject = owner;
        return copy;
    }
}

public class Behaviour : Component {
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
    internal bool mStarted;

    public void Invoke(string methodName, float time) {
        Engine.mInvokes.Add((this, methodName, Time.time + time));
    }

    internal void send(string method, params object[] args) {
        GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }
}

public class Transform : Component {
    public Vector3 localPosition;
    public Vector3 localScale = new Vector3(1, 1, 1);
    public Quaternion rotation;
    private Transform mParent;
    internal List<Transform> mChildren = new();

    public Vector3 position {
        // A parent contributes only its position; its scale plays no part here, unlike Unity.
        get => mParent == null ? localPosition : mParent.position + localPosition;
        set => localPosition = mParent == null ? value : value - mParent.position;
    }

    public Vector3 forward {
        get {
            double angle = rotation.eulerAngles.y * Math.PI / 180;
            return new Vector3((float)Math.Sin(angle), 0, (float)Math.Cos(angle));
        }
    }

    public Transform parent {
        get => mParent;
        set {
            mParent = value;
            // Unlike Unity, setting a parent keeps the local position, so the world position
            // shifts by the parent's; the old parent keeps the child in its list, and null throws
            // rather than detaching.
            value.mChildren.Add(this);
        }
    }

    public Transform GetChild(int index) => mChildren[index];
}

public struct Vector3 {
    public float x, y, z;

    public Vector3(float x, float y, float z) {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public static float Distance(Vector3 a, Vector3 b) {
        Vector3 d = a - b;
        return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
    }

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
        float distance = Distance(current, target);
        return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
    }
}

public struct Quaternion {
    public Vector3 eulerAngles;

    public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
}

public struct Color {
    public float r, g, b, a;

    public Color(float r, float g, float b, float a) {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }
}

public struct LayerMask {
    public int value;
}

public static class Time {
    public static float time, deltaTime;
}

public static class Debug {
    public static void Log(object message) => Console.WriteLine(message);
}

// Kept in a file of the working folder, so that they last from one start of the game to the next.
public static class PlayerPrefs {
    private const string mPath = "playerprefs.txt";

    private static Dictionary<string, int> load() {
        string[] lines = File.Exists(mPath) ? File.ReadAllLines(mPath) : new string[0];
        return lines.Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
    }

    public static int GetInt(string key, int defaultValue = 0) => load().GetValueOrDefault(key, defaultValue);

    public static void SetInt(string key, int value) {
        Dictionary<string, int> prefs = load();
        prefs[key] = value;
        File.WriteAllLines(mPath, prefs.Select(p => p.Key + "=" + p.Value));
    }

    public static void DeleteAll() => File.Delete(mPath);
}

public static class Application {
    public static string loadedLevelName;

    // The scene is unloaded at the end of the frame; the level itself is not part of this project.
    public static void LoadLevel(string name) {
        loadedLevelName = name;
    }
}

public struct RaycastHit {
    public Collider collider;
    public float distance;
}

public static class Physics {
    // The nearest collider on the mask's layers along the ray (a direction of length 1) within maxDistance.
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
        hitInfo = new RaycastHit { distance = maxDistance };
        foreach (Collider collider in Engine.components<Collider>()) {
            Vector3 toCenter = collider.transform.position - origin;
            float along = toCenter.x * direction.x + toCenter.y * direction.y + toCenter.z * direction.z;
            float aside = Vector3.Distance(toCenter, direction * along);
            float distance = along - (float)Math.Sqrt(collider.radius * collider.radius - aside * aside);
            // A collider whose centre lies ahead is hit even when the ray starts inside it, with a
            // distance below zero; Unity does not report colliders containing the origin.
            if ((layerMask & 1 << collider.gameObject.layer) != 0 && along >= 0 && aside <= collider.radius && distance <= hitInfo.distance) {
                hitInfo.collider = collider;
                hitInfo.distance = distance;
            }
        }
        return hitInfo.collider != null;
    }
}

public class Collider : Component {
    public float radius = 0.5f;
}

public class Rigidbody : Component {
    public bool useGravity = true;
}

public class Camera : Behaviour {
    /// <summary>
    /// The first camera of any active object, with no tag or enabled check, where Unity's is the
    /// first enabled camera tagged MainCamera.
    /// </summary>
    public static Camera main => Engine.components<Camera>().FirstOrDefault();
}

public class Light : Behaviour {
    public float intensity = 1;
    public Color color = new Color(1, 1, 1, 1);
}

public class Material : Object { }

public class Renderer : Component {
    public bool enabled = true;
    public Material material;
}

public class MeshRenderer : Renderer { }

public class AudioClip : Object {
    public float length;
}

public class AudioSource : Behaviour {
    public AudioClip clip;
    public bool loop;
    public float volume = 1;

    public void Play() { }

    public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
}

public class Animator : Behaviour {
    public float speed = 1;

    public void Play(string stateName) { }

    public void CrossFade(string stateName, float transitionDuration) { }
}

// Not Unity's: the player loop that Unity runs itself, one frame a step, over the one scene.
public static class Engine {
    internal static List<GameObject> mObjects = new();
    internal static List<Object> mDestroyed = new();
    internal static List<(MonoBehaviour target, string method, float time)> mInvokes = new();
    private static HashSet<(Collider, Collider)> mTouching = new();

    // A new, empty scene.
    public static void reset() {
        mObjects.Clear();
        mInvokes.Clear();
        mTouching.Clear();
        Application.loadedLevelName = null;
    }

    public static void step(float deltaTime) {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        // Start reaches disabled behaviours too, while Unity waits until a behaviour is enabled.
        foreach (MonoBehaviour behaviour in components<MonoBehaviour>().Where(b => !b.mStarted)) {
            behaviour.mStarted = true;
            behaviour.send("Start");
        }
        touch();
        foreach (var invoke in mInvokes.Where(i => i.time <= Time.time).ToList()) {
            mInvokes.Remove(invoke);
            invoke.target.send(invoke.method);
        }
        foreach (MonoBehaviour behaviour in components<MonoBehaviour>().Where(b => b.enabled)) {
            behaviour.send("Update");
        }
        foreach (Object obj in mDestroyed) {
            if (obj is Component component) {
                component.gameObject.mComponents.Remove(component);
            } else {
                takeOut((GameObject)obj);
            }
        }
        mDestroyed.Clear();
        if (Application.loadedLevelName != null) {
            mObjects.Clear();
            mInvokes.Clear();
        }
    }

    // The components of the scene's active objects.
    public static List<T> components<T>() where T : Component {
        return mObjects.Where(o => o.activeInHierarchy).SelectMany(o => o.mComponents.OfType<T>()).ToList();
    }

    // Takes the object and its children out of the scene: the end of Destroy, and how a prefab is kept.
    public static void takeOut(GameObject obj) {
        mObjects.Remove(obj);
        obj.transform.mChildren.ForEach(child => takeOut(child.gameObject));
    }

    // OnTriggerEnter(other) to the behaviours of each collider that another has come to overlap.
    private static void touch() {
        List<Collider> colliders = components<Collider>();
        foreach (Collider a in colliders) {
            foreach (Collider b in colliders) {
                // Any two overlapping colliders fire the message here; Unity needs one of them
                // marked as a trigger and a Rigidbody on one side.
                if (a == b || Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) {
                    mTouching.Remove((a, b));
                } else if (mTouching.Add((a, b))) {
                    a.gameObject.mComponents.OfType<MonoBehaviour>().ToList().ForEach(m => m.send("OnTriggerEnter", b));
                }
            }
        }
    }
}
