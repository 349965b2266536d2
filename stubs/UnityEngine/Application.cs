// Stand-in for the Unity engine: Application (never the editor; Quit does nothing).
namespace UnityEngine
{
	public static class Application
	{
		public static bool isEditor
		{
			get { return false; }
		}

		public static void Quit()
		{
		}
	}
}
