// Stand-in for the Unity engine: Transform; setting parent keeps LOCAL position/scale/rotation, and position math ignores rotation.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentField;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPositionField;
		Vector3 localScaleField = Vector3.one;
		Quaternion localRotationField = Quaternion.identity;

		public Transform parent
		{
			get { return parentField; }
			set { SetParent(value, false); }
		}

		public void SetParent(Transform parent, bool worldPositionStays = false)
		{
			if (ReferenceEquals(parent, parentField))
				return;
			for (Transform t = parent; t is not null; t = t.parentField)
			{
				if (ReferenceEquals(t, this))
				{
					Debug.LogError("Cannot make " + name + " a child of its own descendant.");
					return;
				}
			}
			Vector3 worldPosition = position;
			Vector3 worldScale = lossyScale;
			Quaternion worldRotation = rotation;
			bool wasActive = go.activeInHierarchy;
			parentField?.children.Remove(this);
			parentField = parent;
			parent?.children.Add(this);
			if (worldPositionStays)
			{
				Vector3 parentScale = parent is null ? Vector3.one : parent.lossyScale;
				localScaleField = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
				position = worldPosition;
				rotation = worldRotation;
			}
			bool isActive = go.activeInHierarchy;
			if (wasActive && !isActive)
				EngineLoop.Deactivate(go);
			else if (!wasActive && isActive)
				EngineLoop.Activate(go);
		}

		internal void AttachTo(Transform parent)
		{
			parentField = parent;
			parent.children.Add(this);
		}

		public Vector3 localPosition
		{
			get { return localPositionField; }
			set { localPositionField = value; }
		}

		public Vector3 position
		{
			get { return parentField is null ? localPositionField : parentField.TransformPoint(localPositionField); }
			set { localPositionField = parentField is null ? value : parentField.InverseTransformPoint(value); }
		}

		public Vector3 localScale
		{
			get { return localScaleField; }
			set { localScaleField = value; }
		}

		public Vector3 lossyScale
		{
			get
			{
				Vector3 scale = localScaleField;
				for (Transform t = parentField; t is not null; t = t.parentField)
					scale.Scale(t.localScaleField);
				return scale;
			}
		}

		public Quaternion localRotation
		{
			get { return localRotationField; }
			set { localRotationField = value; }
		}

		public Quaternion rotation
		{
			get { return parentField is null ? localRotationField : parentField.rotation * localRotationField; }
			set { localRotationField = parentField is null ? value : Quaternion.Inverse(parentField.rotation) * value; }
		}

		public Vector3 TransformPoint(Vector3 position)
		{
			Vector3 p = position;
			p.Scale(localScaleField);
			p += localPositionField;
			return parentField is null ? p : parentField.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 p = parentField is null ? position : parentField.InverseTransformPoint(position);
			p -= localPositionField;
			return new Vector3(Divide(p.x, localScaleField.x), Divide(p.y, localScaleField.y), Divide(p.z, localScaleField.z));
		}

		static float Divide(float value, float by)
		{
			return by == 0f ? 0f : value / by;
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform Find(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.children)
				{
					if (child.go.objectName == part)
					{
						next = child;
						break;
					}
				}
				if (next is null)
					return null;
				current = next;
			}
			return current;
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			Transform from = (Transform)source;
			localPositionField = from.localPositionField;
			localScaleField = from.localScaleField;
			localRotationField = from.localRotationField;
		}
	}
}
