// Stand-in for the Unity engine: simulated game time, advanced only by EngineLoop.Frame in fixed 0.02 s steps.
namespace UnityEngine
{
	public static class Time
	{
		public static float time
		{
			get { return (float)EngineLoop.time; }
		}

		public static float deltaTime
		{
			get { return (float)EngineLoop.FrameLength; }
		}
	}
}
