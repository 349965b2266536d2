// Stand-in for the Unity engine: Component (a part of a GameObject) and Behaviour.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal int seq;
		internal bool isAwake;
		internal bool hasStarted;
		internal EngineLoop.Messages messages;

		public GameObject gameObject
		{
			get { return go; }
		}

		public Transform transform
		{
			get { return go?.transform; }
		}

		/// <summary>
		/// Here a component with no GameObject keeps its own name, whereas a Unity component always
		/// shares its GameObject's name.
		/// </summary>
		internal override string GetName()
		{
			return go is null ? objectName : go.objectName;
		}

		internal override void SetName(string value)
		{
			if (go is null)
				objectName = value;
			else
				go.objectName = value;
		}

		public T GetComponent<T>()
		{
			return go.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return go.GetComponentsInChildren<T>(includeInactive);
		}

		internal virtual void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			Cloner.CopyFields(source, this, map);
		}

		internal override void DestroyNow()
		{
			destroyed = true;
			go?.components.Remove(this);
			EngineLoop.dirty = true;
			EngineLoop.StopOrphanedCoroutines();
		}
	}

	public class Behaviour : Component
	{
	}
}
