// Stand-in for the Unity engine: Camera; the stand-in's screen units are world units, so ScreenToWorldPoint returns its argument.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (Component c in EngineLoop.all)
					if (c is Camera camera && !camera.destroyed && camera.go.activeInHierarchy)
						return camera;
				return null;
			}
		}

		public float aspect { get; set; } = 4f / 3f;

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return position;
		}
	}
}
