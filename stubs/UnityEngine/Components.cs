// Stand-in for the Unity engine's components: no physics, sound or drawing, only the values the scripts set. Not the engine.
namespace UnityEngine {

	/// <summary>Adds up what it is told each step (relative ones in its own frame, as given) for the host to read.</summary>
	public class Rigidbody : Component {
		public float mass = 1;
		public float drag;
		public float angularDrag = 0.05f;
		public float maxAngularVelocity = 7;

		public Vector3 addedForce;
		public Vector3 addedRelativeForce;
		public Vector3 addedRelativeTorque;

		public void AddForce(Vector3 force) { addedForce = addedForce + force; }
		public void AddRelativeForce(Vector3 force) { addedRelativeForce = addedRelativeForce + force; }
		public void AddRelativeTorque(Vector3 torque) { addedRelativeTorque = addedRelativeTorque + torque; }
		public void AddRelativeTorque(float x, float y, float z) { AddRelativeTorque(new Vector3(x, y, z)); }

		public void ClearForces() { addedForce = addedRelativeForce = addedRelativeTorque = new Vector3(); }
	}

	public class Camera : Component {
		public float fieldOfView = 60;
	}

	public class AudioSource : Component {
		public float volume = 1;
		public float pitch = 1;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void PlayDelayed(float delay) { isPlaying = true; }
	}

	public class CanvasGroup : Component {
		public float alpha = 1;
	}

	public class Collider : Component { }

	public class Collision {
		public Vector3 relativeVelocity;
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text = "";
		public Color32 color = new Color32(50, 50, 50, 255);
	}

	public class Image : Component {
		public Sprite sprite;
	}

	public class Slider : Component {
		public float value;
	}
}
