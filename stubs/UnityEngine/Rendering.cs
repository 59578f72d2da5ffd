// Stand-in for Unity's rendering types (the engine is not on this machine): renderers, materials, textures, meshes, text meshes and GUI textures hold values and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAlignment { Left = 0, Center = 1, Right = 2 }
	public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6, LowerCenter = 7, LowerRight = 8 }

	public class Renderer : Component
	{
		internal bool m_Enabled = true, m_Visible, m_Instanced;
		Material m_Material;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		// Like Unity, the first use of .material gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (m_Material == null) m_Material = new Material("Default-Material");
				else if (!m_Instanced) m_Material = new Material(m_Material) { name = m_Material.name + " (Instance)" };
				m_Instanced = true;
				return m_Material;
			}
			set { m_Material = value; m_Instanced = true; }
		}
		public Bounds bounds
		{
			get
			{
				MeshFilter mf = GetComponent<MeshFilter>();
				Bounds local = mf != null && mf.mesh != null ? mf.mesh.bounds : new Bounds(Vector3.zero, Vector3.zero);
				return Geometry.WorldBounds(transform, local.center, local.size);
			}
		}
		internal override void OnCloned() { m_Instanced = false; m_Visible = false; }
	}

	public class MeshRenderer : Renderer { }

	public class Material : Object
	{
		readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();
		internal Material(string name) { this.name = name; }
		public Material(Material source) { name = source.name; foreach (var kv in source.m_Values) m_Values[kv.Key] = kv.Value; }
		public Color color { get { return Get("_Color", Color.white); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return Get<Texture>("_MainTex", null); } set { m_Values["_MainTex"] = value; } }
		public Vector2 mainTextureOffset { get { return Get("_MainTex_ST_Offset", Vector2.zero); } set { m_Values["_MainTex_ST_Offset"] = value; } }
		public void SetColor(string propertyName, Color color) { m_Values[propertyName] = color; }
		public void SetFloat(string propertyName, float value) { m_Values[propertyName] = value; }
		T Get<T>(string key, T fallback) { object v; return m_Values.TryGetValue(key, out v) && v is T ? (T)v : fallback; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
		// True for PNG or JPEG data; nothing is drawn, so the pixels are not kept.
		public bool LoadImage(byte[] data)
		{
			return data != null && data.Length > 3 && ((data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G') || (data[0] == 0xFF && data[1] == 0xD8));
		}
	}

	public sealed class Mesh : Object
	{
		public Bounds bounds { get; set; }
	}

	public sealed class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}

	public sealed class Font : Object
	{
		public Font() { }
	}

	public sealed class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Font font { get; set; }
		public TextAlignment alignment { get; set; }
		public TextAnchor anchor { get; set; }
		public Color color { get; set; } = Color.white;
	}

	// A screen-space image: its rect is transform.position in viewport units times the screen size, plus localScale of the screen, plus pixelInset.
	public sealed class GUITexture : Behaviour
	{
		public Texture texture { get; set; }
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset { get; set; }
		Rect ScreenRect()
		{
			Vector3 p = transform.position, s = transform.localScale;
			float w = s.x * Screen.width, h = s.y * Screen.height;
			return new Rect(p.x * Screen.width - w / 2 + pixelInset.x, p.y * Screen.height - h / 2 + pixelInset.y, w + pixelInset.width, h + pixelInset.height);
		}
		public bool HitTest(Vector3 screenPosition) { return isActiveAndEnabled && ScreenRect().Contains(screenPosition); }
	}

	static class Geometry
	{
		// The world AABB of a local box under a transform.
		internal static Bounds WorldBounds(Transform t, Vector3 center, Vector3 size)
		{
			Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
				Vector3 w = t.TransformPoint(corner);
				min = Vector3.Min(min, w);
				max = Vector3.Max(max, w);
			}
			return new Bounds((min + max) * 0.5f, max - min);
		}
	}
}
