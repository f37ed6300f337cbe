// The start: plays Unity's part for one stage. `dotnet run --project example -- N` builds stage N's
// scene, plays its first frame, then takes lines from standard input until it ends:
//   OBJECT MESSAGE [INT]     sends the message, with the whole number where given, to the object
//   wait SECONDS             plays frames of 1/60 s for that long
//   set OBJECT FIELD VALUE   sets a number or bool field of the object's script, as the inspector would
// and prints the scene's state after each line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Program {
	static int Main(string[] args)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		int stage;
		if (args.Length != 1 || !int.TryParse(args[0], out stage) || stage < 1 || stage > 18)
		{
			Console.Error.WriteLine("usage: dotnet run --project example -- N   (the stage, 1 to 18)");
			return 2;
		}
		Stage.Build(stage);
		Engine.Frame(Stage.FrameLength);
		Print();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			string problem = Run(words);
			if (problem != null)
				Console.WriteLine("skipped \"" + line.Trim() + "\": " + problem);
			else
				Print();
		}
		return 0;
	}

	// Carries out one line; says what is wrong with it instead where it can't.
	static string Run(string[] words)
	{
		if (words[0] == "wait")
		{
			float seconds;
			if (words.Length != 2 || !float.TryParse(words[1], out seconds))
				return "expected wait SECONDS";
			Stage.Play(seconds);
			return null;
		}
		if (words[0] == "set")
		{
			if (words.Length != 4)
				return "expected set OBJECT FIELD VALUE";
			MonoBehaviour script;
			FieldInfo field = Field(words[1], words[2], out script);
			if (field == null || !(field.FieldType == typeof(int) || field.FieldType == typeof(float) || field.FieldType == typeof(bool)))
				return "no number or bool field " + words[2] + " on " + words[1];
			try
			{
				field.SetValue(script, Convert.ChangeType(words[3], field.FieldType));
			}
			catch (Exception e) when (e is FormatException || e is OverflowException)
			{
				return "can't set a " + field.FieldType.Name + " to " + words[3];
			}
			return null;
		}
		GameObject receiver = GameObject.Find(words[0]);
		int value;
		if (receiver == null)
			return "no object or command " + words[0];
		if (words.Length == 2)
			receiver.SendMessage(words[1]);
		else if (words.Length == 3 && int.TryParse(words[2], out value))
			receiver.SendMessage(words[1], value);
		else
			return "expected OBJECT MESSAGE [INT]";
		return null;
	}

	// The public field of that name on the object's script; null where there is none.
	static FieldInfo Field(string objectName, string fieldName, out MonoBehaviour script)
	{
		GameObject owner = GameObject.Find(objectName);
		script = owner == null ? null : owner.GetComponent<MonoBehaviour>();
		return script == null ? null : script.GetType().GetField(fieldName);
	}

	static object Value(string objectName, string fieldName)
	{
		MonoBehaviour script;
		FieldInfo field = Field(objectName, fieldName, out script);
		return field == null ? "-" : field.GetValue(script);
	}

	static void Print()
	{
		AudioSource sound = GameObject.Find("Manager").audio;
		GameObject logo = GameObject.Find("Clear_Logo");
		Console.WriteLine("timeScale " + Time.timeScale + ", level " + (Application.loadedLevelName ?? "-") + "; layers y " + string.Join(" ", Stage.Layers.Select(name => GameObject.Find(name).transform.position.y.ToString("0.###"))));
		foreach (string name in Stage.Items)
		{
			GameObject item = GameObject.Find(name);
			Console.WriteLine(name + (item.renderer.enabled ? " shown at " : " hidden at ") + item.transform.position + ", velocity " + item.rigidbody.velocity);
		}
		Console.WriteLine("hearts shown [" + string.Join(" ", Stage.Hearts.Where(name => GameObject.Find(name).renderer.enabled)) + "], dmg_cnt " + Value("Manager", "dmg_cnt") + "; Manager audio " + (sound.isPlaying ? "plays " + sound.clip.name : "silent"));
		Console.WriteLine("logo " + (logo.renderer.enabled ? "shown" : "hidden") + " at y " + logo.transform.position.y + (logo.audio.isPlaying ? ", playing" : ", silent") + "; music " + (Camera.main.audio.isPlaying ? "playing" : "stopped"));
		Console.WriteLine("Meter meter_i " + Value("Meter", "meter_i") + ", speed_i " + Value("Meter", "speed_i") + ", Timer_cnt " + Value("Meter", "Timer_cnt") + ", anime_speed " + Value("Meter", "anime_speed") + "; myClearStage " + Crypt.GetInt("myClearStage"));
		Console.WriteLine();
	}
}
