// Stand-in for the Unity engine: Component (a part of a GameObject) and Behaviour (one that can be disabled).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal int seq;
		internal bool isAwake;
		internal bool hasStarted;
		internal bool isLive;
		internal EngineLoop.Messages messages;

		public GameObject gameObject
		{
			get { return go; }
		}

		public Transform transform
		{
			get { return go?.transform; }
		}

		public string tag
		{
			get { return go.tag; }
			set { go.tag = value; }
		}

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

		public Component GetComponent(Type type)
		{
			return go.GetComponent(type);
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			return go.GetComponentInChildren<T>(includeInactive);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return go.GetComponentsInChildren<T>(includeInactive);
		}

		internal virtual bool EnabledForLoop
		{
			get { return true; }
		}

		internal virtual void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			Cloner.CopyFields(source, this, map);
		}

		internal override void DestroyNow()
		{
			if (this is Transform)
			{
				Debug.LogError("Destroying a Transform is not allowed; destroy its GameObject instead.");
				return;
			}
			EngineLoop.SetLive(this, false);
			destroyed = true;
			go?.components.Remove(this);
			EngineLoop.dirty = true;
			EngineLoop.StopOrphanedCoroutines();
		}
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;

		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (enabledField == value)
					return;
				enabledField = value;
				EngineLoop.SyncLive(this);
			}
		}

		internal override bool EnabledForLoop
		{
			get { return enabledField; }
		}

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			base.CopyFrom(source, map);
			enabledField = ((Behaviour)source).enabledField;
		}
	}
}
