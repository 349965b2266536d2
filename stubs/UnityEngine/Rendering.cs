// Stand-in for the Unity engine: renderers, materials and blank sprites (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material ownMaterial = new Material();

		/// <summary>
		/// The same Material is returned on every access. Unity instead makes a per-renderer copy
		/// on first access.
		/// </summary>
		public Material material
		{
			get { return ownMaterial; }
		}

		public string sortingLayerName { get; set; } = "Default";

		public int sortingOrder { get; set; }

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			base.CopyFrom(source, map);
			Renderer from = (Renderer)source;
			ownMaterial = new Material(from.ownMaterial);
			sortingLayerName = from.sortingLayerName;
			sortingOrder = from.sortingOrder;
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
		internal Material()
		{
			objectName = "Default-Material";
		}

		public Material(Material source)
		{
			objectName = source.objectName;
			color = source.color;
		}

		public Color color { get; set; } = Color.white;

		/// <summary>
		/// Does nothing: the value is dropped, where Unity would set it on the material.
		/// </summary>
		public void SetFloat(string name, float value)
		{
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
