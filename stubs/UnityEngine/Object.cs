// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour. Written from the project's callers; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int s_nextId;
		internal int m_id = ++s_nextId;
		internal bool m_destroyed;
		string m_name = "";

		public virtual string name { get { return m_name; } set { m_name = value; } }
		public int GetInstanceID() { return m_id; }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.m_destroyed, bNull = b is null || b.m_destroyed;
			return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }
		internal virtual void Copied() { m_id = ++s_nextId; }

		public static Object Instantiate(Object original) { return Clone(original, null, null); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, position, rotation); }

		// A copy of the whole tree: every component copied field by field, references into the source tree moved onto the copies.
		static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source is null)
			{
				Object copy = original.ShallowCopy();
				copy.Copied();
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject root = source.CopyTree(map, null);
			root.name = source.name + "(Clone)";
			root.transform.position = position ?? source.transform.position;
			root.transform.rotation = rotation ?? source.transform.rotation;
			foreach (Object copy in map.Values)
				if (copy is Component)
					Remap(copy, map);
			root.Notify(root.Tree(), null);
			return map[original];
		}

		static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();
		static readonly MethodInfo s_memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		// Fields of the scripts (the engine's own types keep theirs through Copied).
		static FieldInfo[] Fields(Type type)
		{
			if (!s_fields.TryGetValue(type, out FieldInfo[] fields))
			{
				var list = new List<FieldInfo>();
				for (Type t = type; t != null && t.Namespace != "UnityEngine"; t = t.BaseType)
					list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
				s_fields[type] = fields = list.ToArray();
			}
			return fields;
		}

		static void Remap(object target, Dictionary<Object, Object> map, int depth = 0)
		{
			foreach (FieldInfo f in Fields(target.GetType()))
			{
				object value = f.GetValue(target), copy = RemapValue(value, map, depth);
				if (!ReferenceEquals(value, copy))
					f.SetValue(target, copy);
			}
		}

		// Arrays, lists and dictionaries are copied (not shared with the source); [Serializable] classes are copied too.
		static object RemapValue(object value, Dictionary<Object, Object> map, int depth)
		{
			if (value is Object o)
				return map.TryGetValue(o, out Object copy) ? copy : o;
			if (value is Array array)
			{
				var a = (Array)array.Clone();
				if (a.Rank == 1 && !a.GetType().GetElementType().IsPrimitive)
					for (int i = 0; i < a.Length; i++)
						a.SetValue(RemapValue(a.GetValue(i), map, depth), i);
				return a;
			}
			if (value == null || !value.GetType().IsGenericType)
			{
				if (value == null || depth > 4 || !value.GetType().IsClass || !value.GetType().IsDefined(typeof(SerializableAttribute), false) || value.GetType().Assembly == typeof(object).Assembly)
					return value;
				object c = s_memberwiseClone.Invoke(value, null);
				Remap(c, map, depth + 1);
				return c;
			}
			Type def = value.GetType().GetGenericTypeDefinition();
			if (def == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object e in (IList)value)
					list.Add(RemapValue(e, map, depth));
				return list;
			}
			// Dictionary entries are copied into the clone here, unlike Unity, which does not
			// serialize dictionaries, so there a clone's dictionary field gets whatever its field
			// initializer gives.
			if (def == typeof(Dictionary<,>))
			{
				var dict = (IDictionary)Activator.CreateInstance(value.GetType());
				foreach (DictionaryEntry e in (IDictionary)value)
					dict[RemapValue(e.Key, map, depth)] = RemapValue(e.Value, map, depth);
				return dict;
			}
			return value;
		}

		// Deferred to the end of the frame (or t seconds of scaled time later).
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (obj != null)
				EngineLoop.s_destroys.Add((obj, Time.s_time + t));
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj != null)
				DestroyNow(obj);
		}

		// Nothing unloads a scene here, so every object is kept anyway.
		public static void DontDestroyOnLoad(Object target) { }

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_destroyed)
				return;
			// A Transform passed here is skipped without any message, unlike Unity, which logs an
			// error that a Transform cannot be destroyed and that Destroy should be called on its
			// GameObject.
			if (obj is GameObject go)
				go.DestroyTree();
			else if (obj is Component c && !(c is Transform))
				c.DestroyComponent();
			else if (!(obj is Component))
				obj.m_destroyed = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			T[] all = FindObjectsOfType<T>();
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>
		/// Only components are tested against T, so FindObjectsOfType&lt;GameObject&gt;() returns
		/// an empty array here, unlike Unity, which returns the active GameObjects.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var list = new List<T>();
			foreach (GameObject go in GameObject.s_all)
				if (go.activeInHierarchy)
					foreach (Component c in go.m_components)
						if (c is T t)
							list.Add(t);
			return list.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		// Every live object, scene and prefab, in creation order.
		internal static readonly List<GameObject> s_all = new List<GameObject>();
		internal List<Component> m_components = new List<Component>();
		internal Transform m_transform;
		bool m_active = true;
		// A prefab root: kept out of the scene (not updated, not found).
		internal bool m_prefab;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			m_transform = new Transform { m_gameObject = this };
			m_components.Add(m_transform);
			s_all.Add(this);
		}

		public Transform transform => m_transform;
		/// <summary>
		/// Any string is accepted here, unlike Unity, which throws when the tag is not defined in
		/// the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf => m_active;
		public bool activeInHierarchy => !m_destroyed && m_active && (m_transform.m_parent is null ? !m_prefab : m_transform.m_parent.m_gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (m_active != value)
				ChangeHierarchy(() => m_active = value);
		}

		// Runs a change and then wakes, enables or disables each object of the tree whose activeInHierarchy changed.
		internal void ChangeHierarchy(Action change)
		{
			List<GameObject> tree = Tree();
			var was = new bool[tree.Count];
			for (int i = 0; i < tree.Count; i++)
				was[i] = tree[i].activeInHierarchy;
			change();
			Notify(tree, was);
		}

		internal void Notify(List<GameObject> tree, bool[] was)
		{
			for (int i = 0; i < tree.Count; i++)
			{
				bool now = tree[i].activeInHierarchy;
				if (now != (was != null && was[i]))
					foreach (Component c in tree[i].m_components.ToArray())
						if (c is MonoBehaviour mb && !mb.m_destroyed && tree[i].activeInHierarchy == now)
							mb.Activated(now);
			}
		}

		internal List<GameObject> Tree()
		{
			var list = new List<GameObject>();
			Collect(list);
			return list;
		}

		void Collect(List<GameObject> list)
		{
			list.Add(this);
			foreach (Transform child in m_transform.m_children)
				child.m_gameObject.Collect(list);
		}

		internal GameObject CopyTree(Dictionary<Object, Object> map, Transform parent)
		{
			var go = (GameObject)ShallowCopy();
			go.Copied();
			go.m_prefab = false;
			go.m_components = new List<Component>();
			map[this] = go;
			foreach (Component c in m_components)
			{
				// The shallow copy carries over every field of the script, private and
				// non-serialized ones included, unlike Unity's Instantiate, where fields that are
				// not serialized take their initializer values on the clone.
				var copy = (Component)c.ShallowCopy();
				copy.m_gameObject = go;
				copy.Copied();
				go.m_components.Add(copy);
				map[c] = copy;
			}
			go.m_transform = (Transform)map[m_transform];
			go.m_transform.m_parent = parent;
			parent?.m_children.Add(go.m_transform);
			s_all.Add(go);
			foreach (Transform child in m_transform.m_children)
				child.m_gameObject.CopyTree(map, go.m_transform);
			return go;
		}

		internal void DestroyTree()
		{
			m_transform.m_parent?.m_children.Remove(m_transform);
			List<GameObject> tree = Tree();
			foreach (GameObject go in tree)
				foreach (Component c in go.m_components.ToArray())
					if (c is MonoBehaviour mb)
						mb.Deactivated(true);
			foreach (GameObject go in tree)
			{
				go.m_destroyed = true;
				foreach (Component c in go.m_components)
					c.m_destroyed = true;
				s_all.Remove(go);
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = this;
			m_components.Add(c);
			if (c is MonoBehaviour mb && activeInHierarchy)
				mb.Activated(true);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_components)
				if (c is T t)
					return t;
			return default(T);
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			foreach (GameObject go in Tree())
				if (includeInactive || go.activeInHierarchy)
					foreach (Component c in go.m_components)
						if (c is T t)
							list.Add(t);
			return list.ToArray();
		}

		// The first object active in the scene with that name.
		public static GameObject Find(string name)
		{
			// The whole name is compared, so a name containing '/' matches only an object named
			// exactly that, unlike Unity, which reads '/' as a path through parent objects.
			foreach (GameObject go in s_all)
				if (go.activeInHierarchy && go.name == name)
					return go;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject => m_gameObject;
		public Transform transform => m_gameObject.m_transform;
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }

		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return m_gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }

		internal void DestroyComponent()
		{
			if (this is MonoBehaviour mb)
				mb.Deactivated(true);
			m_gameObject.m_components.Remove(this);
			m_destroyed = true;
		}
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value)
					return;
				m_enabled = value;
				EnabledChanged();
			}
		}

		internal virtual void EnabledChanged() { }
	}
}
