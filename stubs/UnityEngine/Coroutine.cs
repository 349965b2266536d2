// Stand-in for the Unity engine: the things a coroutine can yield (EngineLoop runs them).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait { Frame, Time, Routine }

		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal Coroutine nestedChild;
		internal Wait wait;
		internal int yieldFrame;
		internal double resumeAt;
		internal Coroutine waitFor;
		internal List<Coroutine> waiters;

		internal Coroutine()
		{
		}
	}
}
