// Stands in for the Unity engine (UnityEngine): the components the stage scripts touch. Nothing is
// drawn, collided, simulated or heard; each keeps the state that the scripts set and read.
using System.Linq;

namespace UnityEngine {

	public class Component {
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.GetComponent<Collider>(); } }

		public void SendMessage(string methodName)
		{
			gameObject.SendMessage(methodName);
		}
	}

	public class Transform : Component {
		public Vector3 position;
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	public class AudioClip {
		public string name;
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class Camera : Component {
		// The scene's camera.
		public static Camera main {
			get { return Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
	}
}
