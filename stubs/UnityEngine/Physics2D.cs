// Stand-in for the Unity engine: 2D box colliders and Physics2D.Raycast as a point test (direction and distance ignored).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics2D
	{
		/// <summary>
		/// The default mask of ~0 includes every layer, whereas Unity's default skips the Ignore
		/// Raycast layer. When colliders overlap, the most recently registered one wins here, not
		/// the nearest along the ray.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = ~0)
		{
			List<Component> all = EngineLoop.all;
			for (int i = all.Count - 1; i >= 0; i--)
			{
				if (all[i] is not Collider2D collider || collider.destroyed)
					continue;
				GameObject g = collider.go;
				if ((layerMask & (1 << g.layer)) == 0 || !g.activeInHierarchy)
					continue;
				if (collider.OverlapPoint(origin))
					return new RaycastHit2D { collider = collider };
			}
			return new RaycastHit2D();
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset { get; set; }

		internal virtual bool OverlapPoint(Vector2 point)
		{
			return false;
		}

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			base.CopyFrom(source, map);
			offset = ((Collider2D)source).offset;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(1f, 1f);

		/// <summary>
		/// The box is tested axis-aligned, ignoring rotation, unlike Unity's BoxCollider2D.
		/// </summary>
		internal override bool OverlapPoint(Vector2 point)
		{
			Vector3 scale = transform.lossyScale;
			Vector3 centre = transform.position;
			float x = centre.x + offset.x * scale.x;
			float y = centre.y + offset.y * scale.y;
			float halfWidth = Math.Abs(size.x * scale.x) / 2f;
			float halfHeight = Math.Abs(size.y * scale.y) / 2f;
			return Math.Abs(point.x - x) <= halfWidth && Math.Abs(point.y - y) <= halfHeight;
		}

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			base.CopyFrom(source, map);
			size = ((BoxCollider2D)source).size;
		}
	}
}
