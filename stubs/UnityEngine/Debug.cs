// Stand-in for the Unity engine: logging to standard error; Debug.quiet (stand-in only) silences Log.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static bool quiet;

		public static void Log(object message)
		{
			if (!quiet)
				Console.Error.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine("Error: " + message);
		}

		public static void LogException(Exception exception)
		{
			Console.Error.WriteLine("Exception: " + exception);
		}
	}
}
