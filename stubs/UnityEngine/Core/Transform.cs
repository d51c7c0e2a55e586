// Stand-in for UnityEngine.Transform and RectTransform: a parent chain with position, rotation and scale.
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform m_Parent;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 lp, ls = new Vector3(1, 1, 1);
		internal N.Quaternion lr = N.Quaternion.Identity;

		static N.Vector3 V(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
		static Vector3 V(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
		static Quaternion Q(N.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);
		static N.Quaternion Q(Quaternion q)
		{
			var n = new N.Quaternion(q.x, q.y, q.z, q.w);
			return n.LengthSquared() < 1e-12f ? N.Quaternion.Identity : N.Quaternion.Normalize(n);
		}

		N.Matrix4x4 World => N.Matrix4x4.CreateScale(V(ls)) * N.Matrix4x4.CreateFromQuaternion(lr) * N.Matrix4x4.CreateTranslation(V(lp))
			* (m_Parent == null ? N.Matrix4x4.Identity : m_Parent.World);
		N.Quaternion WorldRot => m_Parent == null ? lr : m_Parent.WorldRot * lr;
		N.Vector3 Lossy => m_Parent == null ? V(ls) : V(ls) * m_Parent.Lossy;

		public Vector3 localPosition { get => lp; set => lp = value; }
		public Vector3 position
		{
			get => V(World.Translation);
			set
			{
				N.Vector3 p = V(value);
				if (m_Parent != null && N.Matrix4x4.Invert(m_Parent.World, out N.Matrix4x4 inv)) p = N.Vector3.Transform(p, inv);
				lp = V(p);
			}
		}
		public Quaternion localRotation { get => Q(lr); set => lr = Q(value); }
		public Quaternion rotation
		{
			get => Q(WorldRot);
			set => lr = m_Parent == null ? Q(value) : N.Quaternion.Inverse(m_Parent.WorldRot) * Q(value);
		}
		public Vector3 localScale { get => ls; set => ls = value; }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 right { get => V(N.Vector3.Transform(N.Vector3.UnitX, WorldRot)); set => rotation = Quaternion.FromToRotation(Vector3.right, value); }
		public Vector3 up { get => V(N.Vector3.Transform(N.Vector3.UnitY, WorldRot)); set => rotation = Quaternion.FromToRotation(Vector3.up, value); }

		public void Rotate(float xAngle, float yAngle, float zAngle) => lr = N.Quaternion.Normalize(lr * Q(Quaternion.Euler(xAngle, yAngle, zAngle)));

		public Transform parent { get => m_Parent; set => SetParent(value); }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			if ((object)p == m_Parent) return;
			Vector3 pos = position;
			N.Quaternion rot = WorldRot;
			N.Vector3 scale = Lossy;
			m_Parent?.children.Remove(this);
			m_Parent = p;
			p?.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = Q(rot);
				ls = V(p == null ? scale : scale / p.Lossy);
			}
			Engine.Refresh(go);
		}
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// A plain field here with no link to position. In Unity, setting anchoredPosition3D moves
		/// the transform, and setting offsetMin or offsetMax resizes the rectangle.
		/// </summary>
		public Vector3 anchoredPosition3D;
		public Vector2 offsetMax, offsetMin;
	}
}
