// Stand-in for the iTween tween plug-in, which no package registry serves: a small replacement written
// from the game's calls. Each tween is a component on its object that takes the value from where it
// is to the target over the given seconds as frames pass; 0 seconds sets it at once.
using System;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Action<float> step;
	float time, elapsed;

	public static void FadeTo(GameObject target, float alpha, float time)
	{
		GUIText text = target.guiText;
		float from = text.alpha;
		Run(target, time, t => text.alpha = from + (alpha - from) * t);
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		Transform transform = target.transform;
		Vector3 from = transform.position;
		Run(target, time, t => transform.position = from + (position - from) * t);
	}

	public static void RotateAdd(GameObject target, Vector3 amount, float time)
	{
		Transform transform = target.transform;
		float done = 0;
		Run(target, time, t => { transform.Rotate(amount * (t - done)); done = t; });
	}

	static void Run(GameObject target, float time, Action<float> step)
	{
		if (time <= 0)
		{
			step(1);
			return;
		}
		iTween tween = (iTween)target.AddComponent(typeof(iTween));
		tween.step = step;
		tween.time = time;
	}

	public void Update()
	{
		if (elapsed < time)
		{
			elapsed = Math.Min(elapsed + Time.deltaTime, time);
			step(elapsed / time);
		}
	}
}
