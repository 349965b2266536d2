// Stand-in for the Unity engine: renderers, materials and blank sprites (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material ownMaterial = new Material();

		public Material material
		{
			get { return ownMaterial; }
			set { ownMaterial = value; }
		}

		public Material sharedMaterial
		{
			get { return ownMaterial; }
			set { ownMaterial = value; }
		}

		public string sortingLayerName { get; set; } = "Default";

		public int sortingOrder { get; set; }

		public bool enabled { get; set; } = true;

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			base.CopyFrom(source, map);
			Renderer from = (Renderer)source;
			ownMaterial = from.ownMaterial is null ? null : new Material(from.ownMaterial);
			sortingLayerName = from.sortingLayerName;
			sortingOrder = from.sortingOrder;
			enabled = from.enabled;
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }

		public Color color { get; set; } = Color.white;

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			base.CopyFrom(source, map);
			SpriteRenderer from = (SpriteRenderer)source;
			sprite = from.sprite;
			color = from.color;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		internal Material()
		{
			objectName = "Default-Material";
		}

		public Material(Material source)
		{
			objectName = source.objectName;
			color = source.color;
			foreach (KeyValuePair<string, float> entry in source.floats)
				floats[entry.Key] = entry.Value;
		}

		public Color color { get; set; } = Color.white;

		public void SetFloat(string name, float value)
		{
			floats[name] = value;
		}

		public float GetFloat(string name)
		{
			return floats.TryGetValue(name, out float value) ? value : 0f;
		}

		internal override Object CloneAsset()
		{
			return new Material(this);
		}
	}

	public sealed class Sprite : Object
	{
		Sprite()
		{
		}

		public static Sprite Create(string name)
		{
			return new Sprite { objectName = name };
		}
	}
}
