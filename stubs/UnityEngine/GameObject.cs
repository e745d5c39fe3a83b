// Stand-in for the Unity engine: GameObject, Component, Transform, Behaviour and MonoBehaviour, with
// Unity's messages (Awake, OnEnable, Start, Update, OnDisable, OnDestroy) found by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool m_ActiveSelf = true;
		// Active in the hierarchy as the behaviours last heard it (Awake/OnEnable/OnDisable sent).
		[NonSerialized] internal bool live;
		[NonSerialized] internal bool dontDestroy;
		// A Resources prefab: not in the scene, never awake, not found by Find.
		[NonSerialized] internal bool asset;
		[NonSerialized] internal bool dying;

		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type type in components)
				AddComponent(type);
		}

		internal GameObject(string name, bool activate)
		{
			m_Name = name;
			asset = Engine.makingAssets;
			Transform t = new Transform();
			t.m_GameObject = this;
			components.Add(t);
			if (!asset)
				Engine.objects.Add(this);
			if (activate)
				Engine.Refresh(this);
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.m_Parent)
				{
					if (!t.m_GameObject.m_ActiveSelf)
						return false;
				}
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
				return;
			m_ActiveSelf = value;
			Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		// Awake (and OnEnable) run at once when the object is active, as in Unity.
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(required.m_Type0) == null)
					AddComponent(required.m_Type0);
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			components.Add(c);
			if (live && c is MonoBehaviour)
				((MonoBehaviour)c).Activate();
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T)
					return (T)(object)c;
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c))
					return c;
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
			{
				if (c is T)
					found.Add((T)(object)c);
			}
			return found.ToArray();
		}

		// On this object or below, depth first; only on active objects unless includeInactive.
		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] found = GetComponentsInChildren<T>(includeInactive);
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			foreach (Component c in go.components)
			{
				if (c is T)
					found.Add((T)(object)c);
			}
			foreach (Transform child in go.transform.children)
				Collect(child.gameObject, includeInactive, found);
		}

		// The first active object of that name.
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
			{
				if (!go.m_Destroyed && go.m_Name == name && go.activeInHierarchy)
					return go;
			}
			return null;
		}

		// Calls the method on every behaviour of this object that has it (with the value when the
		// method takes one); an error in the log when none has.
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (IsNull(mb))
					continue;
				MethodInfo method = Engine.FindMethod(mb.GetType(), methodName, value != null);
				if (method == null)
					continue;
				received = true;
				Engine.Call(mb, method, value);
			}
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject m_GameObject;

		public GameObject gameObject
		{
			get { return m_GameObject; }
		}

		public Transform transform
		{
			get { return m_GameObject.transform; }
		}

		public override string name
		{
			get { return m_GameObject.name; }
			set { m_GameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return m_GameObject.GetComponent(type);
		}

		public T[] GetComponents<T>()
		{
			return m_GameObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			return m_GameObject.GetComponentInChildren<T>(includeInactive);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return m_GameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public void SendMessage(string methodName, object value = null)
		{
			m_GameObject.SendMessage(methodName, value);
		}
	}

	// Local values only: nothing is drawn, so there is no world space. A new parent keeps the
	// child's local position, rotation and scale.
	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform m_Parent;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		Vector3 m_EulerAngles;

		public Vector3 localPosition { get; set; }

		public Vector3 localScale { get; set; } = Vector3.one;

		// Each angle kept in [0, 360), as Unity reads them back.
		public Vector3 localEulerAngles
		{
			get { return m_EulerAngles; }
			set { m_EulerAngles = new Vector3(Mathf.Repeat(value.x, 360f), Mathf.Repeat(value.y, 360f), Mathf.Repeat(value.z, 360f)); }
		}

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value); }
		}

		public void SetParent(Transform parent)
		{
			SetParentQuiet(parent);
			Engine.Refresh(m_GameObject);
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			SetParent(parent);
		}

		internal void SetParentQuiet(Transform parent)
		{
			if (m_Parent != null)
				m_Parent.children.Remove(this);
			m_Parent = parent;
			if (parent != null)
				parent.children.Add(this);
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		// A child by name, or by a path of names ("a/b").
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if (t == null)
					return null;
			}
			return t;
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}

		public void Rotate(Vector3 eulers)
		{
			localEulerAngles += eulers;
		}
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				EnabledChanged();
			}
		}

		public bool isActiveAndEnabled
		{
			get { return m_Enabled && m_GameObject.activeInHierarchy; }
		}

		internal virtual void EnabledChanged()
		{
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool started;
		// OnEnable sent and OnDisable not yet.
		[NonSerialized] internal bool enableSent;

		// The object became active in the hierarchy: Awake the first time, then OnEnable if enabled.
		internal void Activate()
		{
			if (!awoken)
			{
				awoken = true;
				Engine.Message(this, "Awake");
			}
			if (enabled && !enableSent && !m_Destroyed && m_GameObject.live)
			{
				enableSent = true;
				Engine.Message(this, "OnEnable");
			}
		}

		// The object became inactive: OnDisable, and its coroutines stop.
		internal void Deactivate()
		{
			if (enableSent)
			{
				enableSent = false;
				Engine.Message(this, "OnDisable");
			}
			Engine.StopCoroutines(this, c => true);
		}

		internal override void EnabledChanged()
		{
			if (!awoken || !m_GameObject.live)
				return;
			if (enabled && !enableSent)
			{
				enableSent = true;
				Engine.Message(this, "OnEnable");
			}
			else if (!enabled && enableSent)
			{
				enableSent = false;
				Engine.Message(this, "OnDisable");
			}
		}

		// Runs the routine to its first yield now; null (and an error in the log) when the object
		// is inactive, as in Unity.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			MethodInfo method = Engine.FindMethod(GetType(), methodName, value != null);
			if (method == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object[] args = method.GetParameters().Length == 1 ? new object[] { value } : null;
			IEnumerator routine = (IEnumerator)method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
			return Engine.StartCoroutine(this, routine, methodName);
		}

		// Stops the coroutines of this behaviour started by that name.
		public void StopCoroutine(string methodName)
		{
			Engine.StopCoroutines(this, c => c.methodName == methodName);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			Engine.StopCoroutines(this, c => c.routine == routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			Engine.StopCoroutines(this, c => c == routine);
		}

		public void StopAllCoroutines()
		{
			Engine.StopCoroutines(this, c => true);
		}

		// Calls the method after that much game time.
		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Invocation { target = this, methodName = methodName, at = Time.timeD + time });
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
