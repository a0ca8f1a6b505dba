// Stand-in for Unity's rendering and collision components: plain data, as the scripts and the player
// read them. Nothing is drawn. Not the engine.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		private Material mat;
		
		public Material material
		{
			get
			{
				if (mat == null)
					mat = new Material();
				return mat;
			}
			set { mat = value; }
		}
		
		// Each copy gets its own material.
		internal override Component CopyTo(GameObject owner)
		{
			Renderer r = (Renderer)base.CopyTo(owner);
			if (mat != null)
				r.mat = mat.Copy();
			return r;
		}
	}
	
	public class Material : Object
	{
		public Color color = new Color(1, 1, 1);
		public Texture2D mainTexture;
		public int renderQueue = 2000;
		
		internal Material Copy()
		{
			return (Material)MemberwiseClone();
		}
	}
	
	public class Texture2D : Object
	{
	}
	
	public class TextMesh : Component
	{
		public string text = string.Empty;
		public Color color = new Color(1, 1, 1);
		public float characterSize = 1f;
	}
	
	public class Collider : Component
	{
		public bool enabled = true;
	}
	
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public Vector3 center;
	}
	
	public class GUITexture : Component
	{
		public Rect pixelInset;
	}
}
