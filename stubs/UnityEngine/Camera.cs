// Stand-in for Unity's Camera (the engine is not on this machine): pinhole or orthographic projection from the camera's transform and the screen size; nothing is drawn.
using System;
using System.Linq;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		float m_Aspect = -1f;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public bool orthographic { get; set; }
		public float depth { get; set; }
		public float orthographicSize { get; set; } = 5f;
		// The camera draws to the whole screen.
		Rect pixelRect { get { return new Rect(0, 0, Screen.width, Screen.height); } }
		public float aspect
		{
			get { Rect p = pixelRect; return m_Aspect > 0 ? m_Aspect : p.height > 0 ? p.width / p.height : 1f; }
			set { m_Aspect = value; }
		}

		public static Camera main
		{
			get { return allCameras.FirstOrDefault(c => c.CompareTag("MainCamera")); }
		}
		public static Camera[] allCameras
		{
			get
			{
				return Engine.Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Camera>())
					.Where(c => c.enabled).OrderBy(c => c.depth).ToArray();
			}
		}

		// Camera space: x right, y up, z forward (distance in front of the camera).
		Vector3 ToViewport(Vector3 world)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			float halfH = orthographic ? orthographicSize : local.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			float halfW = halfH * aspect;
			if (halfH == 0) return new Vector3(0.5f, 0.5f, local.z);
			return new Vector3(0.5f + local.x / halfW / 2, 0.5f + local.y / halfH / 2, local.z);
		}
		Vector3 FromViewport(Vector3 v)
		{
			float halfH = orthographic ? orthographicSize : v.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			float halfW = halfH * aspect;
			Vector3 local = new Vector3((v.x - 0.5f) * 2 * halfW, (v.y - 0.5f) * 2 * halfH, v.z);
			return transform.position + transform.rotation * local;
		}
		Vector3 ScreenToViewport(Vector3 p) { Rect r = pixelRect; return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z); }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = ToViewport(position);
			Rect r = pixelRect;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position) { return FromViewport(ScreenToViewport(position)); }
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 v = ScreenToViewport(position);
			Vector3 near = FromViewport(new Vector3(v.x, v.y, nearClipPlane));
			Vector3 dir = orthographic ? transform.forward : near - transform.position;
			return new Ray(near, dir);
		}
		/// <summary>
		/// A bounds counts as seen only when one of its eight corners or its centre lies inside the
		/// view. A box that covers the whole view with every corner outside it counts as unseen,
		/// unlike Unity's culling, which tests the box against the frustum.
		/// </summary>
		internal bool Sees(Bounds b)
		{
			for (int i = 0; i < 9; i++)
			{
				Vector3 p = i == 8 ? b.center : b.center + Vector3.Scale(b.extents, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
				Vector3 v = ToViewport(p);
				if (v.z >= nearClipPlane && v.z <= farClipPlane && v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1) return true;
			}
			return false;
		}
	}
}
