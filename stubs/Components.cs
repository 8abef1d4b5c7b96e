// Stands in for Unity's engine, which can't run here: rendering, text, sound, animation, cameras and rays.
using System;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material() };
		/// <summary>
		/// Returns the shared material itself, unlike Unity, whose renderer.material clones a
		/// shared material for this renderer.
		/// </summary>
		public Material material { get { return materials[0]; } }
	}

	public class TextMesh : Component
	{
		public string text;
	}

	// A box the size of its object's localScale around its position.
	public class Collider : Component
	{
		public bool enabled = true;

		/// <summary>
		/// Ignores rotation, unlike a Unity BoxCollider. A ray that starts inside the box counts as
		/// a hit at distance 0, whereas Unity's Raycast skips that collider.
		/// </summary>
		internal bool Hit (Ray ray, out float distance)
		{
			Vector3 p = transform.position, s = transform.localScale / 2;
			float[] o = { ray.origin.x - p.x, ray.origin.y - p.y, ray.origin.z - p.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z }, h = { s.x, s.y, s.z };
			float near = 0, far = float.MaxValue;
			distance = 0;
			for (int i = 0; i < 3; i++) {
				if (d[i] == 0) {
					if (Math.Abs(o[i]) > h[i]) return false;
					continue;
				}
				float a = (-h[i] - o[i]) / d[i], b = (h[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			distance = near;
			return near <= far;
		}
	}

	// A clip plays for length seconds of game time after each Play.
	public class Animation : Behaviour
	{
		public float length = 1;
		float m_playedAt = float.NegativeInfinity;
		public void Play () { m_playedAt = Time.time; }
		public bool isPlaying { get { return Time.time < m_playedAt + length; } }
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public class Camera : Behaviour
	{
		public static Camera[] allCameras { get { return GameObject.All<Camera>().FindAll(c => c.enabled).ToArray(); } }

		// Orthographic, one unit a pixel.
		public Ray ScreenPointToRay (Vector3 point) { return new Ray(transform.position + new Vector3(point.x, point.y, 0), transform.forward); }
	}

	public static class Physics
	{
		public static bool Raycast (Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float nearest = float.MaxValue, distance;
			foreach (Collider c in GameObject.All<Collider>())
				if (c.enabled && c.Hit(ray, out distance) && distance < nearest) {
					nearest = distance;
					hit.transform = c.transform;
				}
			return hit.transform;
		}
	}
}
