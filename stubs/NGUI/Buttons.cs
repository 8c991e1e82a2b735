// Stand-in for NGUI's buttons, event delegates and tweens: a click runs the button's onClick, and a tween
// that is enabled runs its onFinished once it has played for its duration.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public void Execute() { Engine.Call0(target, methodName); }

	internal static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray()) d.Execute();
	}
}

public class UIButton : MonoBehaviour
{
	public static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	internal void Click()
	{
		current = this;
		EventDelegate.Execute(onClick);
		current = null;
	}
}

public class UITweener : MonoBehaviour
{
	public float duration = 1;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float played;

	public void PlayForward() { Play(); }

	public void PlayReverse() { Play(); }

	void Play()
	{
		played = 0;
		enabled = true;
	}

	public void ResetToBeginning() { played = 0; }

	void Update()
	{
		played += Time.deltaTime;
		if (played < duration - 0.0001f) return;
		enabled = false;
		played = 0;
		EventDelegate.Execute(onFinished);
	}
}

public class TweenScale : UITweener { }

public class TweenPosition : UITweener { }
