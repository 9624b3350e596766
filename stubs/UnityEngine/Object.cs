// Stand-in for the Unity engine's objects: GameObject, components, behaviours and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		// False for null or destroyed, as GenericDialog's if(titleLabel) expects.
		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static void Destroy(Object o)
		{
			o.destroyed = true;
			GameObject go = o as GameObject;
			if(go != null)
			{
				go.SetActive(false);
				Host.objects.Remove(go);
			}
		}

		// One scene only, so nothing is ever unloaded.
		public static void DontDestroyOnLoad(Object o)
		{
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Host.objects.Add(this);
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if(Host.loaded && activeInHierarchy)
			{
				Host.Awake(this);
			}
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>() where T : class
		{
			T c = GetComponent<T>();
			for(int i = 0; c == null && i < transform.childCount; i++)
			{
				c = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
			}
			return c;
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if(was && !activeInHierarchy)
			{
				Host.Deactivated(this);
			}
			else if(!was && activeInHierarchy && Host.loaded)
			{
				Host.Awake(this);
			}
		}

		// This object and everything below it.
		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			for(int i = 0; i < transform.childCount; i++)
			{
				foreach(GameObject g in transform.GetChild(i).gameObject.Tree())
				{
					yield return g;
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Host.Run(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return Host.Run(this, (IEnumerator)Host.Find(GetType(), methodName).Invoke(this, null), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Host.Stop(c => c.owner == this && c.method == methodName);
		}

		public void StopAllCoroutines()
		{
			Host.Stop(c => c.owner == this);
		}

		// Runs on game time; neither deactivation nor StopAllCoroutines cancels it.
		public void Invoke(string methodName, float time)
		{
			Host.Run(null, Later(Host.Find(GetType(), methodName), time), null);
		}

		IEnumerator Later(MethodInfo method, float time)
		{
			yield return new WaitForSeconds(time);
			method.Invoke(this, null);
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if(parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if(value != null)
				{
					value.children.Add(this);
				}
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		// The parents' positions plus localPosition; rotation and scale play no part.
		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
	}
}
