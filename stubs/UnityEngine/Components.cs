// Stand-in for the Unity engine (UnityEngine): not Unity, only the members that the scripts call.
using System;

namespace UnityEngine {
	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Vector3 m_localEulerAngles;

		/// <summary>
		/// Kept in 0 to 360 on each axis.
		/// </summary>
		public Vector3 localEulerAngles {
			get { return m_localEulerAngles; }
			set {
				for (int i = 0; i < 3; i++)
					m_localEulerAngles[i] = value[i] - 360 * (float)Math.Floor(value[i] / 360);
			}
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) {
			localEulerAngles = m_localEulerAngles + new Vector3(xAngle, yAngle, zAngle);
		}
	}

	public class Material : Object {
		public Color color;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public enum ForceMode { Force, Acceleration }

	/// <summary>
	/// No gravity and no collisions: forces change the velocity, and each frame's physics step moves
	/// the position by it.
	/// </summary>
	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1;
		public bool freezeRotation;

		public void AddForce(Vector3 force, ForceMode mode) {
			velocity += (mode == ForceMode.Force ? force * (1 / mass) : force) * Time.deltaTime;
		}
	}

	public class Collider : Component {
	}

	public class Camera : Behaviour {
	}

	public class TextMesh : Component {
		public string text;
	}

	public class GUIText : Behaviour {
		public string text;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) {
		}
	}
}
