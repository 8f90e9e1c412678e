// Stands in for Unity's graphics objects (Sprite, Material, Shader, Renderer): names and settings kept, nothing drawn.
namespace UnityEngine
{
	public class Sprite : Object { }

	public class Shader : Object { }

	public class Material : Object
	{
		public Color color { get; set; } = Color.white;
		public Shader shader { get; set; }
	}

	public class Renderer : Component
	{
		Material m_Material;

		// as Unity: the renderer's own material, made when first asked for
		public Material material
		{
			get { return m_Material ?? (m_Material = new Material { name = gameObject.name + " (Instance)" }); }
			set { m_Material = value; }
		}
	}

	public class SkinnedMeshRenderer : Renderer { }
}
