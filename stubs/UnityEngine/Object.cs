// Stand-in for the game engine (UnityEngine), which has no package here: scene objects, their
// components and transforms, and the scripts' base class. Only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Only the flag changes; Unity also calls OnEnable or OnDisable.
	/// </summary>
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		// A copy of a template object: its components refer to the copy's own children and components.
		public static Object Instantiate(Object original)
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			// A Component passed in fails the cast here; Unity clones its GameObject and returns
			// the copied component.
			GameObject copy = Copy((GameObject)original, map);
			foreach (Component c in map.Values.OfType<Component>())
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(Engine.AnyInstance | System.Reflection.BindingFlags.DeclaredOnly))
						f.SetValue(c, Remap(f.GetValue(c), map));
			return copy;
		}

		static GameObject Copy(GameObject original, Dictionary<object, object> map)
		{
			// The copy keeps the name unchanged; Unity appends (Clone).
			var copy = new GameObject(original.name);
			copy.SetActive(original.activeSelf);
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component c in original.components.Where(c => !(c is Transform)))
			{
				Component clone = c.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject, map).transform.parent = copy.transform;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			return copy;
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value is Object o)
				return map.TryGetValue(o, out object mapped) ? mapped : value;
			if (value is Delegate d)
				return Delegate.Combine(d.GetInvocationList().Select(x => x.Target != null && map.TryGetValue(x.Target, out object target)
					? Delegate.CreateDelegate(x.GetType(), target, x.Method) : x).ToArray());
			return value;
		}

		// Carried out at the end of the frame, or of the frame the seconds given end in.
		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj != null)
				Engine.doomed.Add((obj, Time.time + t));
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }

		// Calls the method of that name on each component of this object that has one.
		public void SendMessage(string methodName, object value = null)
		{
			// No receiver means no error here; Unity logs one by default.
			foreach (Component c in components.ToList())
			{
				var m = c.GetType().GetMethod(methodName, Engine.AnyInstance);
				m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			}
		}

		internal void End()
		{
			destroyed = true;
			components.ForEach(c => c.destroyed = true);
			transform.children.ToList().ForEach(t => t.gameObject.End());
			transform.parent = null;
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		internal virtual Component Clone() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool awoken, started;
		internal override Component Clone()
		{
			var clone = (Behaviour)base.Clone();
			clone.awoken = clone.started = false;
			return clone;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
		public void StartCoroutine(string methodName) { StartCoroutine((IEnumerator)GetType().GetMethod(methodName, Engine.AnyInstance).Invoke(this, null)); }
		public void StopAllCoroutines() { Engine.coroutines.RemoveAll(r => r.owner == this); }
	}

	public class Transform : Component
	{
		private Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return _parent; }
			// Local position is kept, so world position moves; Unity's parent setter keeps world
			// position.
			set
			{
				_parent?.children.Remove(this);
				_parent = value;
				value?.children.Add(this);
			}
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Vector3 position
		{
			// Only local positions are summed; Unity also applies parents' scale and rotation.
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}
	}
}
