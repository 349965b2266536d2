// Stand-in for the Unity engine: Transform; setting parent keeps LOCAL position/scale/rotation, and position math ignores rotation.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentField;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPositionField;
		Vector3 localScaleField = Vector3.one;
		Quaternion localRotationField = Quaternion.identity;

		public Transform parent
		{
			get { return parentField; }
			set
			{
				if (ReferenceEquals(value, parentField))
					return;
				bool wasActive = go.activeInHierarchy;
				parentField?.children.Remove(this);
				parentField = value;
				value?.children.Add(this);
				bool isActive = go.activeInHierarchy;
				if (wasActive && !isActive)
					EngineLoop.StopOrphanedCoroutines();
				else if (!wasActive && isActive)
					EngineLoop.Activate(go);
			}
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

		/// <summary>
		/// This property is read-only here, whereas Unity's Transform.position can also be set.
		/// </summary>
		public Vector3 position
		{
			get { return parentField is null ? localPositionField : parentField.TransformPoint(localPositionField); }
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

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			Transform from = (Transform)source;
			localPositionField = from.localPositionField;
			localScaleField = from.localScaleField;
			localRotationField = from.localRotationField;
		}
	}
}
