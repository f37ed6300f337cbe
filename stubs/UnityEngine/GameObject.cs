// Stands in for the Unity engine (UnityEngine), which is not rebuilt here: a scene object that
// holds components and delivers messages to its behaviours by name, as Unity does.
using System.Collections.Generic;

namespace UnityEngine {

	public class GameObject {
		public string name;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get { return GetComponent<Transform>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(o => o.name == name);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(System.Type componentType)
		{
			Component component = (Component)System.Activator.CreateInstance(componentType);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)components.Find(c => c is T);
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null);
		}

		// Every behaviour of the object that has the method gets the call; with none, Unity logs it.
		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (Component component in components.ToArray())
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour != null && behaviour.Call(methodName, value))
					received = true;
			}
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}
}
