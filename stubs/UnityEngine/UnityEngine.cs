// A plain stand-in for the Unity engine, which can't be had here: only the members that the game's
// scripts and the example call, doing the plain work that lets them run. No rendering, no real physics.
using System.Reflection;

namespace UnityEngine;

public class Object {
	// the loaded scene's objects
	public static readonly List<GameObject> world = new();

	/// <summary>
	/// This returns at most one component per object and checks only that object's own activeSelf,
	/// while Unity returns every matching component on objects active in the hierarchy.
	/// </summary>
	public static T[] FindObjectsOfType<T>() where T : Component =>
		world.Where(o => o.activeSelf).Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray();
}

public class GameObject : Object {
	public string name, tag = "Untagged";
	public int layer;
	public Transform transform;
	public bool activeSelf = true;
	readonly List<Component> components = new();

	public GameObject(string name){
		this.name = name;
		transform = AddComponent<Transform>();
		world.Add(this);
	}

	public Rigidbody rigidbody => GetComponent<Rigidbody>();
	public GUIText guiText => GetComponent<GUIText>();
	public void SetActive(bool value){ activeSelf = value; }
	public bool CompareTag(string value) => tag == value;
	public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

	Component AddComponent(Type type){
		foreach(RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			if(!components.Any(required.type.IsInstanceOfType)) AddComponent(required.type);
		Component component = (Component)Activator.CreateInstance(type);
		component.gameObject = this;
		components.Add(component);
		return component;
	}

	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

	public T GetComponentInChildren<T>() where T : class =>
		GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

	// calls the method of that name, private or not, on every component that has one
	public void SendMessage(string methodName, object value = null){
		foreach(Component component in components.ToArray()){
			MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			// A component without the method is passed over silently, while Unity by default logs
			// an error when no receiver is found.
			method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[]{value});
		}
	}

	public void BroadcastMessage(string methodName){
		SendMessage(methodName);
		foreach(Transform child in transform.children.ToArray()) child.gameObject.BroadcastMessage(methodName);
	}

	public void SendMessageUpwards(string methodName){
		SendMessage(methodName);
		transform.parent?.gameObject.SendMessageUpwards(methodName);
	}
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public Rigidbody rigidbody => gameObject.rigidbody;
	public AudioSource audio => GetComponent<AudioSource>();
	public T GetComponent<T>() => gameObject.GetComponent<T>();
	public void BroadcastMessage(string methodName){ gameObject.BroadcastMessage(methodName); }
	public void SendMessageUpwards(string methodName){ gameObject.SendMessageUpwards(methodName); }
}

public class MonoBehaviour : Component {}

public class Transform : Component {
	public Vector3 localPosition, localScale;
	internal readonly List<Transform> children = new();
	Transform parentTransform;

	public Vector3 position {
		// Position only adds up local positions, with no rotation or scale as Unity applies.
		get => parent == null ? localPosition : parent.position + localPosition;
		set => localPosition = parent == null ? value : value - parent.position;
	}

	public Transform parent {
		get => parentTransform;
		set {
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
		}
	}
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z){ this.x = x; this.y = y; this.z = z; }
	public float this[int index] => index == 0 ? x : index == 1 ? y : z;
	public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x*f, a.y*f, a.z*f);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x+b.x, a.y+b.y, a.z+b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
}

// the frame's input, set by whoever runs the frames
public static class Input {
	public static readonly HashSet<string> buttonsDown = new();
	public static readonly Dictionary<string, float> axes = new();
	public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
	public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
}

/// <summary>
/// deltaTime is fixed at 0.02 here, while Unity measures it each frame.
/// </summary>
public static class Time { public static float deltaTime = 0.02f; }
public static class Physics { public static Vector3 gravity = new Vector3(0, -9.81f, 0); }
public static class Mathf { public static float Abs(float f) => Math.Abs(f); }
public static class Debug { public static void Log(object message){ Console.WriteLine(message); } }

public enum TextAnchor { MiddleCenter }
public enum TextAlignment { Left }
public class Texture2D : Object {}
public class GUITexture : Component { public Texture2D texture; }

public class GUIText : Component {
	public string text;
	public TextAnchor anchor;
	public TextAlignment alignment;
	public int fontSize;
}

public class Camera : Component {
	public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.CompareTag("MainCamera"));
}

public class AudioSource : Component {
	public void Play(){ Console.WriteLine("(the music plays)"); }
}

public class Rigidbody : Component {
	public float mass = 1;
	public Vector3 velocity;
	public void AddForce(Vector3 force){ velocity = velocity + force * (Time.deltaTime / mass); }
}

public class Collider : Component {}
public class BoxCollider : Collider { public Vector3 center, size; }
public class Collision { public GameObject gameObject; }

public class Animator : Component {
	public readonly Dictionary<string, bool> bools = new();
	public void SetBool(string name, bool value){ bools[name] = value; }
}

public class Renderer : Component { public bool isVisible; }
public class SkinnedMeshRenderer : Renderer {}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponent(Type type) : Attribute { public readonly Type type = type; }
