// Shared by the tests: builds a stage as the start does and plays it as Unity would.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class StageTest {
	public static readonly TheoryData<int> Managers = new TheoryData<int> { 1, 2, 3, 4, 5, 6, 7, 8, 9, 12, 13, 14 };
	public static readonly TheoryData<int> PlainHeartManagers = new TheoryData<int> { 1, 2, 3, 4, 5, 6, 7, 8, 13, 14 };
	public static readonly TheoryData<int> SignedHeartManagers = new TheoryData<int> { 9, 12 };
	public static readonly TheoryData<int> Meters = new TheoryData<int>(Enumerable.Range(1, 18).ToArray());

	protected dynamic manager;
	protected dynamic meter;

	// Stage n built and its first frame played, with nothing saved yet.
	protected void Start(int n)
	{
		PlayerPrefs.DeleteAll();
		Stage.Build(n);
		manager = Find("Manager").GetComponent<MonoBehaviour>();
		meter = Find("Meter").GetComponent<MonoBehaviour>();
		Engine.Frame(Stage.FrameLength);
	}

	protected static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	protected static Recorder Record(string name)
	{
		return Find(name).AddComponent<Recorder>();
	}

	protected static IEnumerable<float> LayerHeights()
	{
		return Stage.Layers.Select(name => Find(name).transform.position.y);
	}
}

// Stands for the scene scripts this repository does not hold, to see their messages arrive.
public class Recorder : MonoBehaviour {
	public List<string> got = new List<string>();

	void Fiver_Start() { got.Add("Fiver_Start"); }
	void Fiver_End() { got.Add("Fiver_End"); }
	void Input_Touch_false() { got.Add("Input_Touch_false"); }
	void Input_Touch_true() { got.Add("Input_Touch_true"); }
	void OnDisplay() { got.Add("OnDisplay"); }
	void GoCenter() { got.Add("GoCenter"); }
	void GoUp_Once() { got.Add("GoUp_Once"); }
	void Speed_Fever() { got.Add("Speed_Fever"); }
	void Speed_Fever_End() { got.Add("Speed_Fever_End"); }
	void Speed_Up() { got.Add("Speed_Up"); }
	void Speed_Down() { got.Add("Speed_Down"); }
	void Speed_Stop() { got.Add("Speed_Stop"); }
	void Clear() { got.Add("Clear"); }
	void Damage_Anime() { got.Add("Damage_Anime"); }
	void Item_Come() { got.Add("Item_Come"); }
	void registScore() { got.Add("registScore"); }
}
