// Stand-in for Unity's Resources and TextAsset (the engine is not on this machine): assets the host registers, data files under EngineHost.ResourcesRoot, blank art.
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] m_Bytes;
		public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
		public string text
		{
			get
			{
				int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
			}
		}
		public byte[] bytes { get { return m_Bytes; } }
		public override string ToString() { return text; }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		// Registered assets first, then a data file <ResourcesRoot>/<path>.<ext> as a TextAsset, then a blank asset for art types.
		public static Object Load(string path, Type systemTypeInstance)
		{
			System.Collections.Generic.List<Object> list;
			if (Engine.s_Resources.TryGetValue(path, out list))
			{
				Object found = list.FirstOrDefault(o => o != null && systemTypeInstance.IsInstanceOfType(o));
				if (found != null) return found;
			}
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				string dir = Path.Combine(EngineHost.ResourcesRoot, Path.GetDirectoryName(path) ?? "");
				string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault() : null;
				if (file != null) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
			}
			// A texture, material, font or clip that is not found gives a blank asset here, unlike
			// Unity, where Resources.Load returns null for a path it cannot find.
			string name = Path.GetFileName(path);
			if (systemTypeInstance == typeof(Texture2D) || systemTypeInstance == typeof(Texture)) return new Texture2D(4, 4) { name = name };
			if (systemTypeInstance == typeof(Material)) return new Material(name);
			if (systemTypeInstance == typeof(Font)) return new Font { name = name };
			if (systemTypeInstance == typeof(AudioClip)) return AudioClip.Create(name, 0, 1, 44100, false);
			return null;
		}
	}
}
