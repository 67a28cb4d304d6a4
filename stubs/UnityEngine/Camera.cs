// Stands in for UnityEngine.Camera: an orthographic camera converting screen, viewport and world points from its
// position, orthographicSize, rect and the screen size.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public bool orthographic = true;
		public float depth, nearClipPlane = 0.3f, farClipPlane = 1000f;
		Rect m_rect = new Rect(0, 0, 1, 1);

		public Rect rect { get { return m_rect; } set { m_rect = value; } }
		public float aspect { get { return pixelWidth / pixelHeight; } }
		public float pixelWidth { get { return Screen.width * m_rect.width; } }
		public float pixelHeight { get { return Screen.height * m_rect.height; } }

		public static Camera main
		{
			get
			{
				Camera any = null;
				foreach (Camera c in Player.FindAll(typeof(Camera), false))
				{
					if (!c.enabled) continue;
					if (c.CompareTag("MainCamera")) return c;
					if (any == null) any = c;
				}
				return any;
			}
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			var c = transform.position;
			// Orthographic projection only; the orthographic flag is never read.
			return new Vector3((p.x - c.x) / (2f * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2f * orthographicSize) + 0.5f, p.z - c.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			var c = transform.position;
			return new Vector3(c.x + (v.x - 0.5f) * 2f * orthographicSize * aspect, c.y + (v.y - 0.5f) * 2f * orthographicSize, c.z + v.z);
		}
		public Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(Screen.width * m_rect.x + v.x * pixelWidth, Screen.height * m_rect.y + v.y * pixelHeight, v.z); }
		public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3((s.x - Screen.width * m_rect.x) / pixelWidth, (s.y - Screen.height * m_rect.y) / pixelHeight, s.z); }
		public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
	}
}
