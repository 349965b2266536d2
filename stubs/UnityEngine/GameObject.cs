// Stand-in for the Unity engine: a scene object holding a Transform and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfField = true;
		readonly Transform ownTransform;

		public GameObject(string name)
		{
			objectName = name;
			ownTransform = new Transform();
			ownTransform.go = this;
			components.Add(ownTransform);
			EngineLoop.Register(ownTransform);
			EngineLoop.RegisterObject(this);
		}

		public Transform transform
		{
			get { return ownTransform; }
		}

		public int layer { get; set; }

		public bool activeSelf
		{
			get { return activeSelfField; }
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = ownTransform; t is not null; t = t.parentField)
				{
					GameObject g = t.go;
					if (g.destroyed || !g.activeSelfField)
						return false;
				}
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfField == value)
				return;
			activeSelfField = value;
			if (value)
				EngineLoop.Activate(this);
			else
				EngineLoop.StopOrphanedCoroutines();
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (GameObject g in Subtree())
				g.activeSelfField = state;
			if (state)
				EngineLoop.Activate(this);
			else
				EngineLoop.StopOrphanedCoroutines();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			Component component = (Component)Activator.CreateInstance(componentType, true);
			Attach(component);
			EngineLoop.AwakeNow(component);
			return component;
		}

		internal void Attach(Component component)
		{
			component.go = this;
			components.Add(component);
			EngineLoop.Register(component);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (!c.destroyed && c is T match)
					return match;
			return default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			foreach (GameObject g in Subtree())
			{
				if (!includeInactive && !g.activeInHierarchy)
					continue;
				foreach (Component c in g.components)
					if (!c.destroyed && c is T match)
						found.Add(match);
			}
			return found.ToArray();
		}

		internal List<GameObject> Subtree()
		{
			List<GameObject> list = new List<GameObject>();
			AddSubtree(this, list);
			return list;
		}

		static void AddSubtree(GameObject g, List<GameObject> list)
		{
			list.Add(g);
			foreach (Transform child in g.ownTransform.children)
				AddSubtree(child.go, list);
		}

		/// <summary>
		/// The whole subtree is destroyed at once in this stub, whereas Unity's Destroy takes
		/// effect only after the current Update loop.
		/// </summary>
		internal override void DestroyNow()
		{
			List<GameObject> tree = Subtree();
			foreach (GameObject g in tree)
			{
				g.destroyed = true;
				foreach (Component c in g.components)
					c.destroyed = true;
			}
			Transform parent = ownTransform.parentField;
			if (parent is not null)
			{
				parent.children.Remove(ownTransform);
				ownTransform.parentField = null;
			}
			EngineLoop.dirty = true;
			EngineLoop.StopOrphanedCoroutines();
		}
	}
}
