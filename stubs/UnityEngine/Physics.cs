// Stand-in for the Unity engine's orthographic camera, box colliders, raycast and touch input: screen
// pixels map to world units around the camera, and a ray hits the nearest active box holding its point.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 1;
		public float pixelWidth = 640;
		public float pixelHeight = 960;

		Vector3 origin { get { return gameObject != null ? transform.position : Vector3.zero; } }
		internal float unitPixels { get { return pixelHeight / 2 / orthographicSize; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			return new Vector3(origin.x + (p.x - pixelWidth / 2) / unitPixels, origin.y + (p.y - pixelHeight / 2) / unitPixels, origin.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			return new Vector3((p.x - origin.x) * unitPixels + pixelWidth / 2, (p.y - origin.y) * unitPixels + pixelHeight / 2, p.z - origin.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			// Unity aims the ray along the camera's facing, while this stub always aims it along
			// +z.
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1));
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public class Collider : Component
	{
		internal virtual bool Holds(Vector3 p) { return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override bool Holds(Vector3 p)
		{
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.position + new Vector3(center.x * s.x, center.y * s.y, 0);
			// Unlike Unity's box, this check ignores the box's z extent and its rotation.
			return System.Math.Abs(p.x - c.x) <= size.x * s.x / 2 && System.Math.Abs(p.y - c.y) <= size.y * s.y / 2;
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			foreach (GameObject go in Engine.objects)
			{
				if (!go.inScene || !go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					float distance = go.transform.position.z - ray.origin.z;
					if (c is Collider box && !c.destroyed && box.Holds(ray.origin) && distance <= maxDistance
						&& (hit.collider == null || distance <= hit.point.z - ray.origin.z))
					{
						hit.collider = box;
						hit.point = new Vector3(ray.origin.x, ray.origin.y, go.transform.position.z);
					}
				}
			}
			return hit.collider != null;
		}
	}

	public static class Input
	{
		/// <summary>
		/// Unity also reports buttons 1 and 2, but here only button 0 can read as held.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && Engine.mouseDown; }

		public static Vector3 mousePosition { get { return Engine.mousePosition; } }
	}
}
