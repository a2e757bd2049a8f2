// Stand-in for the Unity engine's object model: GameObject, components, MonoBehaviour, Transform and
// the small built-in components the scripts use. Life cycle and messages are driven by Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed object tests false, as in Unity.
		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }

		internal Object ShallowCopy () { return (Object)MemberwiseClone (); }

		static GameObject Source (Object original) { return original as GameObject ?? ((Component)original).gameObject; }

		/// <summary>
		/// Always returns the cloned GameObject, even when given a component, whereas Unity returns
		/// the matching component of the clone.
		/// </summary>
		public static Object Instantiate (Object original) { return Engine.Clone (Source (original)); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject go = Engine.Clone (Source (original));
			go.transform.position = position;
			go.transform.rotation = rotation;
			return go;
		}

		public static void Destroy (Object obj) { Destroy (obj, 0); }
		/// <summary>
		/// Destroying a component here destroys its whole GameObject, while Unity removes only that
		/// component.
		/// </summary>
		public static void Destroy (Object obj, float t) { Engine.Destroy ((obj as GameObject) ?? ((Component)obj).gameObject, t); }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true, asset;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
			components.Add (transform);
			Engine.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && !asset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			if (active == value)
				return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy)
				Engine.Activate (this, !was);
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }

		public T GetComponent<T> ()
		{
			foreach (Component c in components)
				if (c is T)
					return (T)(object)c;
			return default (T);
		}

		public T[] GetComponents<T> ()
		{
			List<T> found = new List<T> ();
			foreach (Component c in components)
				if (c is T)
					found.Add ((T)(object)c);
			return found.ToArray ();
		}

		public Component GetComponent (string type)
		{
			foreach (Component c in components)
				if (c.GetType ().Name == type)
					return c;
			return null;
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }

		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !Engine.loading && activeInHierarchy)
				Engine.Wake (mb);
			return c;
		}

		public void SendMessage (string methodName) { Send (methodName, false, null); }
		public void SendMessage (string methodName, object value) { Send (methodName, true, value); }

		// Every component's method of that name gets the message, public or not; an inactive
		// object gets none, and a message nobody takes is reported as Unity does.
		void Send (string methodName, bool hasValue, object value)
		{
			if (!activeInHierarchy)
				return;
			bool received = false;
			foreach (Component c in components.ToArray ()) {
				if (!(c is MonoBehaviour))
					continue;
				MethodInfo m = Engine.FindMethod (c.GetType (), methodName, hasValue ? 1 : 0) ?? Engine.FindMethod (c.GetType (), methodName, hasValue ? 0 : 1);
				if (m == null)
					continue;
				received = true;
				Engine.Invoke (c, m, m.GetParameters ().Length == 1 ? new object[] { value } : null);
			}
			if (!received)
				Engine.Report ("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			// A tag that is not defined just gives null here, unlike Unity, which throws.
			foreach (GameObject go in Engine.objects)
				if (go.tag == tag && go.activeInHierarchy)
					return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			List<GameObject> found = new List<GameObject> ();
			foreach (GameObject go in Engine.objects)
				if (go.tag == tag && go.activeInHierarchy)
					found.Add (go);
			return found.ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public Component GetComponent (string type) { return gameObject.GetComponent (type); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value)
					return;
				isEnabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && mb.awoken && gameObject.activeInHierarchy)
					Engine.Call (mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public bool useGUILayout { get; set; }
		public Coroutine StartCoroutine (IEnumerator routine) { return Engine.StartCoroutine (this, routine); }
		public static void print (object message) { Engine.Log (message); }
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal void SetParentRaw (Transform value)
		{
			if (parentTransform != null)
				parentTransform.children.Remove (this);
			parentTransform = value;
			if (value != null)
				value.children.Add (this);
		}

		// The world pose stays as it was when the parent changes.
		public Transform parent {
			get { return parentTransform; }
			// Only position and rotation are kept and localScale is left unchanged, while Unity
			// also adjusts localScale to keep the world scale.
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				SetParentRaw (value);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			// Parent scale plays no part in the world pose here, while Unity scales localPosition
			// by the parents' scale.
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation (value); }
		}

		public Transform FindChild (string childName)
		{
			// Only direct children are matched, by exact name, while Unity also accepts a path
			// such as a/b to reach deeper children.
			foreach (Transform t in children)
				if (t.gameObject.name == childName)
					return t;
			return null;
		}

		public void Rotate (Vector3 eulers) { localRotation = localRotation * Quaternion.Euler (eulers); }
		public void Rotate (Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis (angle, axis); }
		public void Translate (Vector3 translation) { Translate (translation, Space.Self); }
		public void Translate (Vector3 translation, Space relativeTo) { position += relativeTo == Space.World ? translation : rotation * translation; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class SphereCollider : Collider { }

	// The engine moves a body by its velocity every frame; there is no other physics.
	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// No clip is involved, so isPlaying stays true until Stop, while in Unity it turns false
		/// when the clip ends.
		/// </summary>
		public void Play () { isPlaying = enabled; }
		public void Stop () { isPlaying = false; }
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		readonly Dictionary<int, float> values = new Dictionary<int, float> ();

		public static int StringToHash (string name)
		{
			int h = 17;
			foreach (char ch in name)
				h = h * 31 + ch;
			return h;
		}

		public float GetFloat (int id)
		{
			float v;
			return values.TryGetValue (id, out v) ? v : 0;
		}

		// Moves the value toward the target, reaching it after dampTime.
		public void SetFloat (int id, float value, float dampTime, float deltaTime)
		{
			float current = GetFloat (id);
			values[id] = dampTime <= 0 ? value : current + (value - current) * Mathf.Clamp (deltaTime / dampTime, 0, 1);
		}
	}

	public class Camera : Behaviour
	{
		public float depth;

		// The first active camera tagged MainCamera.
		public static Camera main {
			get {
				GameObject go = GameObject.FindGameObjectWithTag ("MainCamera");
				return go == null ? null : go.GetComponent<Camera> ();
			}
		}
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class TextAsset : Object
	{
		public string text;
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored and AddComponent adds nothing for it, while Unity adds the required
		/// component automatically.
		/// </summary>
		public RequireComponent (Type type) { }
	}
}
