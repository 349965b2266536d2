// Stand-in for the Unity engine: MonoBehaviour, the base of game scripts, with coroutines.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return EngineLoop.StartCoroutine(this, routine, null);
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine is not null && ReferenceEquals(routine.owner, this))
				EngineLoop.StopCoroutine(routine);
		}

		public void StopAllCoroutines()
		{
			EngineLoop.StopCoroutinesOf(this);
		}
	}
}
