// Stand-in for the Unity engine: Camera; the stand-in's screen units are world units, so ScreenToWorldPoint returns its argument.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (Component c in EngineLoop.all)
					if (c is Camera camera && !camera.destroyed && camera.enabledField && camera.go.activeInHierarchy)
						return camera;
				return null;
			}
		}

		public float aspect { get; set; } = 4f / 3f;

		public bool orthographic { get; set; }

		public float orthographicSize { get; set; } = 5f;

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return position;
		}

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			base.CopyFrom(source, map);
			Camera from = (Camera)source;
			aspect = from.aspect;
			orthographic = from.orthographic;
			orthographicSize = from.orthographicSize;
		}
	}
}
