// Stand-in for the Unity engine: the base of every engine object, null-equal once destroyed ("fake null").
namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		internal string objectName = "";

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName()
		{
			return objectName;
		}

		internal virtual void SetName(string value)
		{
			objectName = value;
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = IsNull(x);
			bool yNull = IsNull(y);
			if (xNull || yNull)
				return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return GetName() + " (" + GetType().FullName + ")";
		}

		internal static bool IsNull(Object o)
		{
			return o is null || o.destroyed;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.Clone(original);
		}

		public static void Destroy(Object obj)
		{
			if (IsNull(obj))
				return;
			// The object is destroyed at once, so it reads as null straight away, unlike Unity,
			// which defers Destroy to the end of the frame.
			obj.DestroyNow();
		}

		internal virtual void DestroyNow()
		{
			destroyed = true;
		}
	}
}
