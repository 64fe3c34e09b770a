// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform, SerializeField): only what the project's scripts and the
// host call. As the engine does: FindWithTag and FindObjectsOfType see active objects only,
// Transform.Find finds a direct child by name, active or not, Get*InChildren search the object and
// its active descendants, Destroy takes the object out of the scene at the end of the frame, and
// Instantiate copies an object with its children and components. There is no world space: setting
// a parent keeps the local position, rotation and scale.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// false for null and for destroyed objects, as in `if (tb)`
		public static implicit operator bool(Object o)
		{
			return o is not null && !o.destroyed;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public static void Destroy(Object obj)
		{
			if (obj is not null)
				Engine.pendingDestroy.Add(obj);
		}

		public static Object Instantiate(Object original)
		{
			return ((GameObject)original).Copy(null, original.name + "(Clone)");
		}

		public static T FindObjectOfType<T>()
		{
			return FindObjectsOfType<T>().FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>()
		{
			return Engine.sceneObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public string tag { get; set; } = "Untagged";
		public Transform transform { get; }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		// A Transform type among the components (RectTransform) replaces the plain Transform.
		public GameObject(string name, params Type[] components) : this(name, true, components) { }

		internal GameObject(string name, bool inScene, Type[] types)
		{
			this.name = name;
			Type transformType = types.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
			transform = (Transform)AddComponent(transformType);
			foreach (Type t in types.Where(t => t != transformType))
				AddComponent(t);
			if (inScene)
				Engine.sceneObjects.Add(this);
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return SelfAndActiveDescendants().SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		IEnumerable<GameObject> SelfAndActiveDescendants()
		{
			yield return this;
			foreach (Transform child in transform.children.Where(c => c.gameObject.activeSelf))
				foreach (GameObject g in child.gameObject.SelfAndActiveDescendants())
					yield return g;
		}

		public static GameObject FindWithTag(string tag)
		{
			return Engine.sceneObjects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
		}

		internal GameObject Copy(Transform parent, string copyName)
		{
			GameObject copy = new GameObject(copyName, true, new[] { transform.GetType() }) { tag = tag, active = active };
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			copy.transform.parent = parent;
			foreach (Component c in components.Where(c => c != transform))
			{
				Component clone = c.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Copy(copy.transform, child.name);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return gameObject.GetComponentInChildren<T>();
		}

		internal virtual Component Clone()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}

		public void StopAllCoroutines()
		{
			Engine.routines.RemoveAll(r => r.owner == this);
		}

		internal override Component Clone()
		{
			MonoBehaviour copy = (MonoBehaviour)base.Clone();
			copy.started = false;
			return copy;
		}
	}

	public class Transform : Component
	{
		Transform mParent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

		public Transform parent
		{
			get { return mParent; }
			set
			{
				mParent?.children.Remove(this);
				mParent = value;
				value?.children.Add(this);
			}
		}

		public Transform Find(string n)
		{
			return children.FirstOrDefault(c => c.name == n);
		}

		// Turns about an axis of the object's own frame.
		public void Rotate(Vector3 axis, float angle)
		{
			localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchorMin { get; set; }
		public Vector2 anchorMax { get; set; }
		public Vector2 pivot { get; set; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
}
