// Stand-in for the Unity engine: Object (name, Instantiate, Destroy, DontDestroyOnLoad, the
// destroyed-equals-null rule) and the inspector attributes the scripts carry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal string m_Name = "";
		[NonSerialized] internal bool m_Destroyed;

		public virtual string name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		// A destroyed object (or a missing one) is null to ==, != and `if (obj)`.
		internal static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.m_Destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a), bNull = IsNull(b);
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object other)
		{
			if (other == null)
				return m_Destroyed;
			Object o = other as Object;
			return !ReferenceEquals(o, null) && this == o;
		}

		public override int GetHashCode()
		{
			return RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		// Destroyed at the end of the frame; null is allowed.
		public static void Destroy(Object obj)
		{
			if (!IsNull(obj))
				Engine.destroyQueue.Add(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (!IsNull(obj))
				Engine.DestroyNow(obj, true);
		}

		// Keeps the object's root (with everything under it) through scene loads.
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (go == null)
				return;
			while (go.transform.parent != null)
				go = go.transform.parent.gameObject;
			go.dontDestroy = true;
		}

		public static Object Instantiate(Object original)
		{
			return Clone(original, null);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Clone(original, null);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Clone(original, parent);
		}

		// A copy of a GameObject (or of a component's GameObject, giving the copy's component) with
		// its children, components and their fields. References into the copied hierarchy are
		// pointed at the copy: fields, arrays, lists and the fields of plain objects held there
		// (copied, not shared, as Unity's serializer does). Other engine objects (textures,
		// materials, outside objects) stay shared. Other Objects are copied member by member.
		static Object Clone(Object original, Transform parent)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : original as GameObject;
			if (source == null)
			{
				Object copy = (Object)original.MemberwiseClone();
				copy.m_Name = original.m_Name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> sources = new List<Component>();
			GameObject root = CloneTree(source, map, sources);
			foreach (Component c in sources)
				CopyFields(c, map[c], map);
			root.name = source.name + "(Clone)";
			if (parent != null)
				root.transform.SetParentQuiet(parent);
			Engine.Refresh(root);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<object, object> map, List<Component> sources)
		{
			GameObject copy = new GameObject(source.name, false);
			copy.layer = source.layer;
			copy.m_ActiveSelf = source.m_ActiveSelf;
			Transform t = source.transform, ct = copy.transform;
			ct.localPosition = t.localPosition;
			ct.localEulerAngles = t.localEulerAngles;
			ct.localScale = t.localScale;
			map[source] = copy;
			map[t] = ct;
			foreach (Component c in source.components)
			{
				if (c is Transform)
					continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.m_GameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
				sources.Add(c);
			}
			foreach (Transform child in t.children)
				CloneTree(child.gameObject, map, sources).transform.SetParentQuiet(ct);
			return copy;
		}

		// Every field of the class and its bases except [NonSerialized] ones and delegates.
		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type type = from.GetType(); type != null && type != typeof(Object) && type != typeof(object); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(field.FieldType))
						continue;
					object value;
					if (CopyValue(field.GetValue(from), map, out value))
						field.SetValue(to, value);
				}
			}
		}

		// False for what Unity does not copy (delegates, System collections other than lists, the
		// engine's coroutines and requests): the copy keeps what its constructor gave.
		static bool CopyValue(object value, Dictionary<object, object> map, out object copy)
		{
			copy = value;
			if (value == null || value is string || value.GetType().IsValueType)
				return true;
			object mapped;
			if (value is Object)
			{
				if (map.TryGetValue(value, out mapped))
					copy = mapped;
				return true;
			}
			Type type = value.GetType();
			if (value is Array)
			{
				Array array = (Array)value;
				if (array.Rank != 1)
				{
					copy = array.Clone();
					return true;
				}
				Array newArray = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					object item;
					if (CopyValue(array.GetValue(i), map, out item))
						newArray.SetValue(item, i);
				}
				copy = newArray;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)value;
				IList newList = (IList)Activator.CreateInstance(type, list.Count);
				foreach (object item in list)
				{
					object itemCopy;
					newList.Add(CopyValue(item, map, out itemCopy) ? itemCopy : null);
				}
				copy = newList;
				return true;
			}
			if (!IsPlain(type))
				return false;
			if (map.TryGetValue(value, out mapped))
			{
				copy = mapped;
				return true;
			}
			object plain = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true)
				: RuntimeHelpers.GetUninitializedObject(type);
			map[value] = plain;
			CopyFields(value, plain, map);
			copy = plain;
			return true;
		}

		// A plain object of the game or a library: copied with its fields.
		static bool IsPlain(Type type)
		{
			string ns = type.Namespace ?? "";
			if (typeof(Delegate).IsAssignableFrom(type) || type.IsDefined(typeof(CompilerGeneratedAttribute), false))
				return false;
			if (ns == "System" || ns.StartsWith("System.") || ns == "Microsoft" || ns.StartsWith("Microsoft."))
				return false;
			return !(typeof(YieldInstruction).IsAssignableFrom(type) || typeof(WWW).IsAssignableFrom(type)
				|| typeof(WWWForm).IsAssignableFrom(type) || typeof(AndroidJavaObject).IsAssignableFrom(type));
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public readonly string header;

		public HeaderAttribute(string header)
		{
			this.header = header;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	// AddComponent adds the required components first when the object lacks them.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}
}
