// Stand-in for Unity's 2D physics: axis-aligned box colliders, triggers and Linecast; no simulation.
using System;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;
		public bool isTrigger;

		internal float X, Y;

		/// <summary>
		/// Size and offset are not scaled or rotated with the transform, unlike Unity's
		/// BoxCollider2D, so every box stays axis-aligned at its set size.
		/// </summary>
		internal void Place()
		{
			Vector3 p = transform.position;
			X = p.x + offset.x;
			Y = p.y + offset.y;
		}

		internal bool Overlaps(Collider2D o) =>
			Math.Abs(X - o.X) < (size.x + o.size.x) / 2 && Math.Abs(Y - o.Y) < (size.y + o.size.y) / 2;
	}

	public class BoxCollider2D : Collider2D { }

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Vector2 point { get; internal set; }
		public float distance { get; internal set; }
		public float fraction { get; internal set; }
		public Transform transform => collider != null ? collider.transform : null;
		public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
	}

	public struct LayerMask
	{
		int m_Mask;
		public int value { get => m_Mask; set => m_Mask = value; }
		public static implicit operator int(LayerMask mask) => mask.m_Mask;
		public static implicit operator LayerMask(int mask) => new LayerMask { m_Mask = mask };
	}

	public struct Ray2D
	{
		public Vector2 origin, direction;
		public Ray2D(Vector2 origin, Vector2 direction) { this.origin = origin; this.direction = direction; }
	}

	public static class Physics2D
	{
		// The first enabled collider on an active object in the layer mask along the segment (one the start is inside counts, at 0).
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			var best = new RaycastHit2D();
			float bestT = float.MaxValue, dx = end.x - start.x, dy = end.y - start.y;
			foreach (Collider2D c in Engine.Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t0 = 0, t1 = 1;
				if (!Slab(start.x, dx, c.X, c.size.x, ref t0, ref t1) || !Slab(start.y, dy, c.Y, c.size.y, ref t0, ref t1) || t0 >= bestT) continue;
				bestT = t0;
				float len = (float)Math.Sqrt(dx * dx + dy * dy);
				best = new RaycastHit2D { collider = c, point = new Vector2(start.x + dx * t0, start.y + dy * t0), fraction = t0, distance = len * t0 };
			}
			return best;
		}

		static bool Slab(float s, float d, float center, float size, ref float t0, ref float t1)
		{
			float lo = center - size / 2, hi = center + size / 2;
			if (Math.Abs(d) < 1e-9f) return s > lo && s < hi;
			float a = (lo - s) / d, b = (hi - s) / d;
			if (a > b) (a, b) = (b, a);
			t0 = Math.Max(t0, a);
			t1 = Math.Min(t1, b);
			return t0 <= t1;
		}
	}
}
