// Stand-in for the Unity engine, not Unity's code: plain physics. Colliders are boxes aligned with
// the world axes; the texture coordinate of a point is its place on the box's top face (u along x,
// v along z). Triggers are checked by the frame loop in Host.cs. Vehicles do not drive.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component {
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal Vector3 min { get { return transform.position + center - size / 2; } }
		internal Vector3 max { get { return transform.position + center + size / 2; } }

		public Vector3 ClosestPoint(Vector3 p) {
			Vector3 lo = min, hi = max;
			return new Vector3(Math.Clamp(p.x, lo.x, hi.x), Math.Clamp(p.y, lo.y, hi.y), Math.Clamp(p.z, lo.z, hi.z));
		}
		internal Vector2 UV(Vector3 p) {
			return new Vector2((p.x - min.x) / size.x, (p.z - min.z) / size.z);
		}
		internal bool Overlaps(BoxCollider o) {
			Vector3 a = min, b = max, c = o.min, d = o.max;
			return a.x <= d.x && c.x <= b.x && a.y <= d.y && c.y <= b.y && a.z <= d.z && c.z <= b.z;
		}
	}

	public struct RaycastHit {
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Vector2 textureCoord;
	}

	public struct LayerMask {
		public int value;
		internal static Dictionary<string, int> names = new Dictionary<string, int>();
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
		public static int NameToLayer(string layerName) {
			int layer;
			return names.TryGetValue(layerName, out layer) ? layer : -1;
		}
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			RaycastHit[] hits = cast(ray, 0, maxDistance, layerMask);
			hitInfo = hits.FirstOrDefault();
			return hits.Length > 0;
		}
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) {
			return cast(ray, 0, maxDistance, layerMask);
		}
		public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance, int layerMask) {
			return cast(ray, radius, maxDistance, layerMask);
		}

		// Sweeps a sphere (a ray when radius is 0) through each box, nearest first. A ray that starts
		// inside a box does not hit it; a sphere that starts touching one hits it at distance 0.
		static RaycastHit[] cast(Ray ray, float radius, float maxDistance, int layerMask) {
			var hits = new List<RaycastHit>();
			foreach (var box in Object.FindObjectsOfType<BoxCollider>()) {
				if ((layerMask & (1 << box.gameObject.layer)) == 0) continue;
				Vector3 lo = box.min - Vector3.one * radius, hi = box.max + Vector3.one * radius;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				int axis = -1;
				for (int i = 0; i < 3; i++) {
					float o = ray.origin[i], d = ray.direction[i];
					if (d == 0) {
						if (o < lo[i] || o > hi[i]) far = -1;
						continue;
					}
					float t1 = Math.Min((lo[i] - o) / d, (hi[i] - o) / d), t2 = Math.Max((lo[i] - o) / d, (hi[i] - o) / d);
					if (t1 > near) { near = t1; axis = i; }
					far = Math.Min(far, t2);
				}
				if (near > far || far < 0 || near > maxDistance || (near < 0 && radius == 0)) continue;
				near = Math.Max(near, 0);
				Vector3 normal = ray.direction * -1;
				if (near > 0) normal = new Vector3(axis == 0 ? -Math.Sign(ray.direction.x) : 0, axis == 1 ? -Math.Sign(ray.direction.y) : 0, axis == 2 ? -Math.Sign(ray.direction.z) : 0);
				Vector3 point = box.ClosestPoint(ray.GetPoint(near));
				hits.Add(new RaycastHit { point = point, normal = normal, distance = near, collider = box, textureCoord = box.UV(point) });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	public struct WheelFrictionCurve {
		public float extremumValue;
	}
	public class WheelCollider : Collider {
		public WheelFrictionCurve sidewaysFriction;
	}

	// Paths run straight over open ground: the corners are the source and the target.
	public class NavMeshPath {
		public Vector3[] corners = new Vector3[0];
	}
	public static class NavMesh {
		public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path) {
			path.corners = new[] { sourcePosition, targetPosition };
			return true;
		}
	}

	public static class Gizmos {
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}
