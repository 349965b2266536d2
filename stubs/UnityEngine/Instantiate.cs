// Stand-in for the Unity engine: Object.Instantiate's deep copy of an object tree, references remapped.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		internal static Object Clone(Object original)
		{
			if (Object.IsNull(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is GameObject gameObject)
				return CloneTree(gameObject, NewMap());
			Component component = (Component)original;
			Dictionary<Object, Object> map = NewMap();
			CloneTree(component.gameObject, map);
			return map[component];
		}

		static Dictionary<Object, Object> NewMap()
		{
			return new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
		}

		static GameObject CloneTree(GameObject root, Dictionary<Object, Object> map)
		{
			List<(Component from, Component to)> pairs = new List<(Component, Component)>();
			GameObject copy;
			EngineLoop.deferDepth++;
			try
			{
				copy = CopyObject(root, map, pairs);
				copy.objectName = root.objectName + "(Clone)";
				foreach ((Component from, Component to) in pairs)
					to.CopyFrom(from, map);
			}
			finally
			{
				EngineLoop.deferDepth--;
			}
			EngineLoop.Activate(copy);
			return copy;
		}

		static GameObject CopyObject(GameObject source, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			GameObject copy = new GameObject(source.objectName);
			copy.layer = source.layer;
			copy.activeSelfField = source.activeSelfField;
			map[source] = copy;
			map[source.transform] = copy.transform;
			pairs.Add((source.transform, copy.transform));
			foreach (Component component in source.components.ToArray())
			{
				if (component is Transform || component.destroyed)
					continue;
				Component made = (Component)Activator.CreateInstance(component.GetType(), true);
				copy.Attach(made);
				map[component] = made;
				pairs.Add((component, made));
			}
			foreach (Transform child in source.transform.children.ToArray())
			{
				GameObject childCopy = CopyObject(child.gameObject, map, pairs);
				childCopy.transform.AttachTo(copy.transform);
			}
			return copy;
		}

		internal static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			Assembly engine = typeof(Object).Assembly;
			// Only public fields are copied. Unity also copies private fields marked
			// SerializeField, and it deep-copies serializable plain classes and lists, which here
			// stay shared between original and clone.
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;
			for (Type type = from.GetType(); type != null && type.Assembly != engine; type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(flags))
				{
					if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false))
						continue;
					field.SetValue(to, Remap(field.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object unityObject)
				return map.TryGetValue(unityObject, out Object copy) ? copy : unityObject;
			if (value is Array array)
			{
				Array arrayCopy = (Array)array.Clone();
				if (arrayCopy.Rank == 1 && !array.GetType().GetElementType().IsValueType)
					for (int i = 0; i < arrayCopy.Length; i++)
						if (arrayCopy.GetValue(i) is Object element)
							arrayCopy.SetValue(Remap(element, map), i);
				return arrayCopy;
			}
			return value;
		}
	}
}
