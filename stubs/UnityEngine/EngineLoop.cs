// Stand-in for the Unity engine: the frame loop (stand-in only; the start program drives it), messages and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal const double FrameLength = 0.02;

		/// <summary>
		/// Only Awake, Start, Update and FixedUpdate are looked up and sent by this stub, so
		/// OnEnable, OnDisable, OnDestroy and other Unity messages never run.
		/// </summary>
		internal sealed class Messages
		{
			internal MethodInfo awake;
			internal MethodInfo start;
			internal MethodInfo update;
			internal MethodInfo fixedUpdate;
		}

		internal static int deferDepth;
		internal static bool dirty;
		internal static int frameCount;
		internal static double time;

		static int nextSeq;
		static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> all = new List<Component>();
		static readonly List<Component> notStarted = new List<Component>();
		static readonly List<Component> fixedUpdaters = new List<Component>();
		static readonly List<Component> updaters = new List<Component>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<Type, Messages> messageCache = new Dictionary<Type, Messages>();

		public static void LoadScene(Action build)
		{
			deferDepth++;
			try
			{
				build();
			}
			finally
			{
				deferDepth--;
			}
			if (deferDepth > 0)
				return;
			foreach (Component c in all.ToArray())
				if (!c.isAwake && !c.destroyed && c.go.activeInHierarchy)
					AwakeOne(c);
		}

		public static void Frame()
		{
			Purge();
			frameCount++;
			time = frameCount * FrameLength;

			bool startedAny = true;
			while (startedAny)
			{
				startedAny = false;
				foreach (Component c in notStarted.ToArray())
				{
					if (c.hasStarted || !IsLive(c))
						continue;
					c.hasStarted = true;
					startedAny = true;
					Send(c, c.messages.start);
				}
				notStarted.RemoveAll(c => c.hasStarted || c.destroyed);
			}

			// FixedUpdate runs exactly once per frame here, whereas Unity runs it zero or more
			// times per frame, depending on how much time has passed.
			foreach (Component c in fixedUpdaters.ToArray())
				if (c.hasStarted && IsLive(c))
					Send(c, c.messages.fixedUpdate);

			foreach (Component c in updaters.ToArray())
				if (c.hasStarted && IsLive(c))
					Send(c, c.messages.update);

			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done)
					continue;
				if (!OwnerActive(co.owner))
				{
					StopCoroutine(co);
					continue;
				}
				bool ready;
				switch (co.wait)
				{
					case Coroutine.Wait.Time:
						ready = time >= co.resumeAt - 1e-6;
						break;
					case Coroutine.Wait.Routine:
						ready = co.waitFor.done;
						break;
					default:
						ready = frameCount > co.yieldFrame;
						break;
				}
				if (ready)
					Step(co);
			}
			coroutines.RemoveAll(co => co.done);

			Input.EndFrame();
		}

		public static void Run(float seconds)
		{
			long frames = (long)Math.Round(seconds / FrameLength);
			for (long i = 0; i < frames; i++)
				Frame();
		}

		public static void Reset()
		{
			foreach (GameObject g in objects)
			{
				g.destroyed = true;
				foreach (Component c in g.components)
					c.destroyed = true;
			}
			foreach (Component c in all)
				c.destroyed = true;
			foreach (Coroutine co in coroutines)
				co.done = true;
			objects.Clear();
			all.Clear();
			notStarted.Clear();
			fixedUpdaters.Clear();
			updaters.Clear();
			coroutines.Clear();
			nextSeq = 0;
			deferDepth = 0;
			dirty = false;
			frameCount = 0;
			time = 0;
			Input.Clear();
			AudioSource.started.Clear();
		}

		internal static void RegisterObject(GameObject g)
		{
			objects.Add(g);
		}

		internal static void Register(Component c)
		{
			c.seq = ++nextSeq;
			c.messages = MessagesOf(c.GetType());
			if (c is Transform)
				return;
			all.Add(c);
			if (c.messages.start != null || c.messages.update != null || c.messages.fixedUpdate != null)
				notStarted.Add(c);
			if (c.messages.fixedUpdate != null)
				fixedUpdaters.Add(c);
			if (c.messages.update != null)
				updaters.Add(c);
		}

		static void Purge()
		{
			if (!dirty)
				return;
			dirty = false;
			objects.RemoveAll(g => g.destroyed);
			all.RemoveAll(c => c.destroyed);
			notStarted.RemoveAll(c => c.destroyed);
			fixedUpdaters.RemoveAll(c => c.destroyed);
			updaters.RemoveAll(c => c.destroyed);
		}

		static bool IsLive(Component c)
		{
			return !c.destroyed && c.isAwake && c.go.activeInHierarchy;
		}

		internal static void AwakeNow(Component c)
		{
			if (deferDepth == 0 && c.go.activeInHierarchy)
				AwakeOne(c);
		}

		static void AwakeOne(Component c)
		{
			c.isAwake = true;
			Send(c, c.messages.awake);
		}

		internal static void Activate(GameObject root)
		{
			if (deferDepth > 0 || !root.activeInHierarchy)
				return;
			List<Component> found = new List<Component>();
			foreach (GameObject g in root.Subtree())
				if (g.activeInHierarchy)
					found.AddRange(g.components);
			found.Sort((a, b) => a.seq.CompareTo(b.seq));
			foreach (Component c in found)
			{
				if (c.destroyed || !c.go.activeInHierarchy)
					continue;
				if (!c.isAwake)
					AwakeOne(c);
			}
		}

		static void Send(Component c, MethodInfo method)
		{
			if (method == null)
				return;
			try
			{
				object result = method.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
				if (result is IEnumerator routine && c is MonoBehaviour behaviour)
					StartCoroutine(behaviour, routine, null);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}

		static Messages MessagesOf(Type type)
		{
			if (messageCache.TryGetValue(type, out Messages found))
				return found;
			Messages m = new Messages
			{
				awake = FindMessage(type, "Awake"),
				start = FindMessage(type, "Start"),
				update = FindMessage(type, "Update"),
				fixedUpdate = FindMessage(type, "FixedUpdate"),
			};
			messageCache[type] = m;
			return m;
		}

		static MethodInfo FindMessage(Type type, string name)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			Assembly engine = typeof(Object).Assembly;
			for (Type t = type; t != null && t.Assembly != engine; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, flags, null, Type.EmptyTypes, null);
				if (m != null && !m.IsGenericMethodDefinition)
					return m;
			}
			return null;
		}

		static bool OwnerActive(MonoBehaviour owner)
		{
			return !owner.destroyed && owner.go is not null && owner.go.activeInHierarchy;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, Coroutine parent)
		{
			if (routine is null)
			{
				Debug.LogError("StartCoroutine was given no routine.");
				return null;
			}
			if (!OwnerActive(owner))
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			if (parent is not null)
				parent.nestedChild = co;
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			if (co.done)
				return;
			bool more;
			object yielded = null;
			try
			{
				more = co.routine.MoveNext();
				if (more)
					yielded = co.routine.Current;
			}
			catch (Exception e)
			{
				Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
				Finish(co);
				return;
			}
			if (co.done)
				return;
			if (!more)
			{
				Finish(co);
				return;
			}
			co.yieldFrame = frameCount;
			co.waitFor = null;
			co.wait = Coroutine.Wait.Frame;
			// Only WaitForSeconds, a Coroutine and a nested IEnumerator are recognised. Any other
			// yielded value waits one frame, so yield instructions such as WaitForFixedUpdate or
			// WaitForEndOfFrame lose the timing they have in Unity.
			if (yielded is WaitForSeconds seconds)
			{
				co.wait = Coroutine.Wait.Time;
				co.resumeAt = time + seconds.seconds;
			}
			else if (yielded is Coroutine other)
			{
				WaitFor(co, other);
			}
			else if (yielded is IEnumerator nested)
			{
				WaitFor(co, StartCoroutine(co.owner, nested, co));
			}
		}

		static void WaitFor(Coroutine co, Coroutine other)
		{
			if (other is null || other.done)
				return;
			co.wait = Coroutine.Wait.Routine;
			co.waitFor = other;
			if (other.waiters is null)
				other.waiters = new List<Coroutine>();
			other.waiters.Add(co);
		}

		static void Finish(Coroutine co)
		{
			co.done = true;
			List<Coroutine> waiters = co.waiters;
			co.waiters = null;
			if (waiters is null)
				return;
			foreach (Coroutine w in waiters)
			{
				if (!w.done && ReferenceEquals(w.waitFor, co) && OwnerActive(w.owner))
					Step(w);
			}
		}

		internal static void StopCoroutine(Coroutine co)
		{
			while (co is not null && !co.done)
			{
				co.done = true;
				co = co.nestedChild;
			}
		}

		internal static void StopCoroutinesOf(MonoBehaviour owner)
		{
			foreach (Coroutine co in coroutines)
				if (ReferenceEquals(co.owner, owner))
					StopCoroutine(co);
		}

		internal static void StopOrphanedCoroutines()
		{
			foreach (Coroutine co in coroutines)
				if (!co.done && !OwnerActive(co.owner))
					StopCoroutine(co);
		}
	}
}
