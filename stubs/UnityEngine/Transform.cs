// Stand-in for the Unity engine's Transform: a parent, children, position and Euler angles. Not the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Transform : Component {
		public Transform parent { get; private set; }
		readonly List<Transform> children = new List<Transform>();
		const float degree = (float)(Math.PI / 180);
		Vector3 angles;

		public Vector3 localPosition;

		/// <summary>World position: the parent's position plus the local one (a parent's turn is not applied).</summary>
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		/// <summary>Read back in 0..360, as Unity reports them.</summary>
		public Vector3 localEulerAngles {
			get { return angles; }
			set { angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
		}

		public Quaternion rotation {
			set { localEulerAngles = value.eulerAngles; }
		}

		/// <summary>The local up axis turned by the angles in Unity's order: Z, then X, then Y.</summary>
		public Vector3 up {
			get {
				float x = angles.x * degree, y = angles.y * degree, z = angles.z * degree;
				float ux = -(float)Math.Sin(z), uy = (float)(Math.Cos(z) * Math.Cos(x)), uz = (float)(Math.Cos(z) * Math.Sin(x));
				return new Vector3(ux * (float)Math.Cos(y) + uz * (float)Math.Sin(y), uy, -ux * (float)Math.Sin(y) + uz * (float)Math.Cos(y));
			}
		}

		public void LookAt(Transform target) {
			Vector3 d = target.position - position;
			float flat = (float)Math.Sqrt(d.x * d.x + d.z * d.z);
			localEulerAngles = new Vector3(-(float)Math.Atan2(d.y, flat) / degree, (float)Math.Atan2(d.x, d.z) / degree, 0);
		}

		public void SetParent(Transform newParent) {
			parent?.children.Remove(this);
			parent = newParent;
			parent?.children.Add(this);
		}

		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.gameObject.name == name); }
		public Transform GetChild(int index) { return children[index]; }

		static float Wrap(float degrees) {
			degrees %= 360;
			return degrees < 0 ? degrees + 360 : degrees;
		}
	}
}
