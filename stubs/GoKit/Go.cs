// Replaces the GoKit tween library with what the stage scripts call: Go.to with a position tween.
// It does the real work: the target moves evenly from where it was to the end over the duration,
// in scaled time, frame by frame, and ends exactly there.
using System.Collections.Generic;
using UnityEngine;

public class GoTweenConfig {
	internal Vector3 end;
	internal bool isRelative;

	public GoTweenConfig position(Vector3 endValue, bool isRelative = false)
	{
		end = endValue;
		this.isRelative = isRelative;
		return this;
	}
}

// Lives on a GameObject of its own in the scene, whose Update moves the tweens.
public class Go : MonoBehaviour {
	List<Tween> tweens = new List<Tween>();

	class Tween {
		public Transform target;
		public float duration;
		public float elapsed;
		public Vector3 start;
		public Vector3 end;
	}

	public static void to(Transform target, float duration, GoTweenConfig config)
	{
		GameObject host = GameObject.Find("GoKit");
		Go go = host == null ? new GameObject("GoKit").AddComponent<Go>() : host.GetComponent<Go>();
		Vector3 start = target.position;
		Vector3 end = config.isRelative ? new Vector3(start.x + config.end.x, start.y + config.end.y, start.z + config.end.z) : config.end;
		go.tweens.Add(new Tween { target = target, duration = duration, start = start, end = end });
	}

	void Update()
	{
		foreach (Tween tween in tweens.ToArray())
		{
			tween.elapsed += Time.deltaTime;
			if (tween.elapsed >= tween.duration)
			{
				tween.target.position = tween.end;
				tweens.Remove(tween);
				continue;
			}
			float t = tween.elapsed / tween.duration;
			tween.target.position = new Vector3(tween.start.x + (tween.end.x - tween.start.x) * t, tween.start.y + (tween.end.y - tween.start.y) * t, tween.start.z + (tween.end.z - tween.start.z) * t);
		}
	}
}
