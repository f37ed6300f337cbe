// Plays Unity's part in building one stage's scene: the objects that the stage scripts name, their
// components, and the scripts with their inspector fields set, as the stage's scene holds them.
// The start (Program) and the tests build every stage through this.
using System.Reflection;
using UnityEngine;

public static class Stage {
	public const float FrameLength = 1 / 60f;
	public static readonly string[] Layers = { "Middle_Back", "Middle_Center", "Middle_Foward", "Tree_Back", "Tree_Center", "Tree_Foward" };
	public static readonly string[] Items = { "Bullet", "Bullet_g", "Life" };
	public static readonly string[] Hearts = { "Heart1", "Heart2", "Heart3" };
	static readonly string[] Others = { "Manager", "Meter", "Ani_Controller", "Armin_Controller", "Item", "Helper_Manager", "Clear_Logo", "Rrepeated_Btn" };

	// Builds stage n in a new scene; Unity then plays its first frame.
	public static void Build(int n)
	{
		Engine.Reset();
		foreach (string[] names in new[] { Layers, Items, Hearts, Others })
			foreach (string name in names)
				new GameObject(name);
		GameObject camera = new GameObject("Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>().loop = true;
		camera.audio.Play();
		GameObject.Find("Manager").AddComponent<AudioSource>();
		GameObject.Find("Clear_Logo").AddComponent<AudioSource>();
		GameObject.Find("Clear_Logo").AddComponent<Renderer>().enabled = false;
		foreach (string name in Items)
		{
			GameObject item = GameObject.Find(name);
			item.AddComponent<Renderer>().enabled = false;
			item.AddComponent<Collider>().enabled = false;
			item.AddComponent<Rigidbody>();
		}
		foreach (string name in Hearts)
			GameObject.Find(name).AddComponent<Renderer>();
		Attach("Manager", "Manager_" + n + "men");
		MonoBehaviour meter = Attach("Meter", "Meter_" + n + "men");
		meter.GetType().GetField("StageNo").SetValue(meter, n);
	}

	// Plays frames of 1/60 s for that long.
	public static void Play(float seconds)
	{
		for (int frames = (int)System.Math.Round(seconds / FrameLength); frames > 0; frames--)
			Engine.Frame(FrameLength);
	}

	// Puts the class on the object, if the stage has it, with each GameObject field set to the object
	// of its name and each AudioClip field to a clip of its name.
	static MonoBehaviour Attach(string objectName, string className)
	{
		System.Type type = typeof(Crypt).Assembly.GetType(className);
		if (type == null)
			return null;
		Component behaviour = GameObject.Find(objectName).AddComponent(type);
		foreach (FieldInfo field in type.GetFields())
		{
			if (field.FieldType == typeof(GameObject))
				field.SetValue(behaviour, GameObject.Find(field.Name));
			else if (field.FieldType == typeof(AudioClip))
				field.SetValue(behaviour, new AudioClip { name = field.Name });
		}
		return (MonoBehaviour)behaviour;
	}
}
