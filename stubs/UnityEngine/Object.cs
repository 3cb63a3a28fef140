// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform, Behaviour
// and MonoBehaviour. Scripts run through Engine (Engine.cs), the stand-in's loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		// A copy of a GameObject with its children and components, named "...(Clone)".
		public static Object Instantiate(Object original)
		{
			GameObject copy = null;
			// Unlike Unity, which also copies a lone component with its object and returns the
			// copied component, any original that is not a GameObject fails this cast with an
			// InvalidCastException.
			Engine.Load(delegate { copy = ((GameObject)original).CloneTree(null); });
			copy.name = original.name + "(Clone)";
			return copy;
		}
		public static void Destroy(Object obj)
		{
			// Destruction happens at once here: the object turns false and leaves Engine.objects
			// before Destroy returns, whereas Unity delays it until after the current Update loop.
			GameObject go = obj as GameObject;
			if (go) go.DestroyTree();
			else if (obj is Component c && c) c.DestroyComponent();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		/// <summary>
		/// Any string is taken as a tag here; Unity throws when a tag is set that is not defined in
		/// its tag list.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Engine.ActivationChanged(this, !was);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			if (c is MonoBehaviour mb) Engine.Added(mb);
			return c;
		}
		void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (c.GetType().Name == type) return c;
			return null;
		}
		// The object and its active children, in hierarchy order.
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			if (activeInHierarchy) Collect(found);
			return found.ToArray();
		}
		// The object's components and those of its children that are active themselves.
		internal void Collect<T>(List<T> found) where T : Component
		{
			foreach (Component c in components) if (c is T t) found.Add(t);
			foreach (Transform child in transform.children)
				if (child.gameObject.activeSelf) child.gameObject.Collect(found);
		}

		// SendMessage(name[, value]) to every script of the object, an error when none receives it.
		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			if (!Engine.Deliver(this, methodName, value))
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// Active objects only, in the order they were made.
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
				if (go.activeInHierarchy && go.name == name) return go;
			return null;
		}

		internal GameObject CloneTree(Transform parent)
		{
			GameObject copy = new GameObject(name) { tag = tag, layer = layer, active = active };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components)
			{
				if (c is Transform) continue;
				Component cc = c.Copy();
				copy.Attach(cc);
				if (cc is MonoBehaviour mb) Engine.Added(mb);
			}
			foreach (Transform child in transform.children.ToArray()) child.gameObject.CloneTree(copy.transform);
			return copy;
		}

		internal void DestroyTree()
		{
			SetActive(false);
			transform.parent = null;
			MarkDestroyed();
		}
		void MarkDestroyed()
		{
			destroyed = true;
			Engine.objects.Remove(this);
			foreach (Component c in components.ToArray()) c.DestroyComponent();
			foreach (Transform child in transform.children.ToArray()) child.gameObject.MarkDestroyed();
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }
		public Camera camera { get { return go.camera; } }
		public Animation animation { get { return go.animation; } }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }

		internal virtual Component Copy() { return (Component)MemberwiseClone(); }
		internal virtual void DestroyComponent()
		{
			destroyed = true;
			go.components.Remove(this);
		}
	}

	public class Transform : Component
	{
		Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// Setting the parent keeps the world position and rotation, as in Unity.
		public Transform parent
		{
			get { return parentT; }
			set
			{
				// Only position and rotation are carried over: localScale stays as it was, while
				// Unity also adjusts the scale so the world scale stays put.
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}
		public Transform GetChild(int index) { return children[index]; }
		public int childCount { get { return children.Count; } }

		public Vector3 position
		{
			// Parent scale plays no part in the world position here, so a child of a scaled parent
			// sits elsewhere than in Unity, which scales localPosition by the parent's scale
			// first.
			get { return parentT == null ? localPosition : parentT.position + parentT.rotation * localPosition; }
			set { localPosition = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformDirection(Vector3 v) { return rotation * v; }
		public Vector3 InverseTransformDirection(Vector3 v) { return Quaternion.Inverse(rotation) * v; }
		// Turns the forward axis to the point, keeping the world up (no roll).
		public void LookAt(Vector3 point)
		{
			Vector3 d = point - position;
			float flat = (float)Math.Sqrt(d.x * d.x + d.z * d.z);
			if (d.magnitude < 1e-6f) return;
			rotation = Quaternion.Euler(-(float)Math.Atan2(d.y, flat) * Mathf.Rad2Deg, (float)Math.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (this is MonoBehaviour mb && mb.awoken && go.activeInHierarchy) Engine.Call(mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) { Debug.Log(message); }

		// Runs to the first yield now; the loop resumes it (null: next frame; WaitForSeconds: in game time).
		public void StartCoroutine(IEnumerator routine)
		{
			if (!go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return;
			}
			Engine.Resume(new Engine.Routine { owner = this, body = routine });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }

		internal override Component Copy()
		{
			MonoBehaviour copy = (MonoBehaviour)base.Copy();
			copy.awoken = copy.started = false;
			return copy;
		}
		internal override void DestroyComponent()
		{
			base.DestroyComponent();
			Engine.Removed(this);
		}
	}
}
