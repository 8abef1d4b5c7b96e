// Stands in for Unity's engine, which can't run here: where an object is, how it is turned, and its children.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		/// <summary>
		/// A plain field, so moving a parent leaves its children in place, unlike Unity, which
		/// carries them along.
		/// </summary>
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal List<Transform> children = new List<Transform>();
		Vector3 m_eulerAngles;
		Transform m_parent;

		public Vector3 eulerAngles {
			get { return m_eulerAngles; }
			set { m_eulerAngles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
		}

		public Transform parent {
			get { return m_parent; }
			set {
				if (m_parent) m_parent.children.Remove(this);
				m_parent = value;
				if (value) value.children.Add(this);
			}
		}

		public Quaternion rotation { get { return Quaternion.Euler(m_eulerAngles.x, m_eulerAngles.y, m_eulerAngles.z); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Transform FindChild (string name) { return children.Find(c => c.gameObject.name == name); }

		public void Rotate (float x, float y, float z) { eulerAngles = m_eulerAngles + new Vector3(x, y, z); }

		public Vector3 TransformPoint (Vector3 v) { return position + rotation * v; }

		public void LookAt (Transform target) { LookAt(target.position); }

		public void LookAt (Vector3 point)
		{
			Vector3 d = point - position;
			double pitch = Math.Atan2(-d.y, Math.Sqrt(d.x * d.x + d.z * d.z)), yaw = Math.Atan2(d.x, d.z);
			eulerAngles = new Vector3((float) (pitch * 180 / Math.PI), (float) (yaw * 180 / Math.PI), 0);
		}

		static float Wrap (float angle) { return (angle % 360 + 360) % 360; }
	}
}
