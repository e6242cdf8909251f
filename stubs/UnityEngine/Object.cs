// Stands in for the Unity engine's Object, GameObject, Component and MonoBehaviour: not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		internal virtual bool dead => destroyed;

		// As in the engine, a destroyed object compares equal to null
		public static bool operator ==(Object a, Object b)
		{
			if (b is null)
				return a is null || a.dead;
			if (a is null)
				return b.dead;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public override bool Equals(object other) => ReferenceEquals(this, other);

		public override int GetHashCode() => base.GetHashCode();

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<(Component from, Component to)>();
			var source = (GameObject)(Object)original;
			GameObject copy = CopyObjects(source, source.name + "(Clone)", map, pairs);
			foreach (var (from, to) in pairs)
				for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						field.SetValue(to, Remap(field.GetValue(from), map));
			copy.transform.parent = null;
			copy.transform.rotation = rotation;
			copy.transform.position = position;
			return (T)(Object)copy;
		}

		static GameObject CopyObjects(GameObject original, string name, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			var copy = new GameObject(name) { tag = original.tag };
			map[original] = copy;
			foreach (Component component in original.components)
			{
				Component made = component is Transform ? copy.transform : copy.Add((Component)Activator.CreateInstance(component.GetType(), true));
				map[component] = made;
				pairs.Add((component, made));
			}
			foreach (Transform child in original.transform.children)
				CopyObjects(child.gameObject, child.gameObject.name, map, pairs);
			return copy;
		}

		// Lists and arrays get copies of their own; references into the copied hierarchy point into the copy
		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value is Array array)
			{
				var copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list)
			{
				var copy = (IList)Activator.CreateInstance(list.GetType());
				foreach (object item in list)
					copy.Add(Remap(item, map));
				return copy;
			}
			return value != null && map.TryGetValue(value, out object mapped) ? mapped : value;
		}

		// Takes effect at the end of the frame
		public static void Destroy(Object target) => Engine.doomed.Add(target);

		public static T[] FindObjectsOfType<T>() where T : Object => Engine.Live<T>().ToArray();
	}

	public class GameObject : Object
	{
		public string name;
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool prefab;

		public GameObject(string name) : this(name, false)
		{
		}

		// A prefab only serves as an original for Instantiate and never runs
		internal GameObject(string name, bool prefab)
		{
			this.name = name;
			this.prefab = prefab;
			transform = AddComponent<Transform>();
			if (!prefab)
				Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

		internal Component Add(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			if (!prefab)
				Engine.fresh.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (Component component in components)
				if (component is T found)
					return found;
			return default;
		}

		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool started;

		internal override bool dead => destroyed || gameObject.destroyed;

		public Transform transform => gameObject.transform;

		public string tag => gameObject.tag;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
	}
}
