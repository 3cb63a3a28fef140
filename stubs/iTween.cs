// Stand-in for iTween, an outside tweening library that no registry serves: Hash and MoveTo with
// "position", "time", "delay", "easetype" and "islocal", and the ease types the scripts use. As
// iTween does, MoveTo adds a component to the object, which moves it there through the loop.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInSine, easeInBack, easeOutBack, easeInOutBounce }

	Vector3 from, to;
	float duration, delay, elapsed;
	EaseType ease;
	bool isLocal, running;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.to = (Vector3)args["position"];
		tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		tween.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		tween.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
	}

	void Update()
	{
		if (!running)
		{
			delay -= Time.deltaTime;
			if (delay > 0) return;
			from = isLocal ? transform.localPosition : transform.position;
			running = true;
		}
		elapsed += Time.deltaTime;
		float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1f;
		Vector3 p = from + (to - from) * Ease(t);
		if (isLocal) transform.localPosition = p;
		else transform.position = p;
		if (t >= 1f) Destroy(this);
	}

	float Ease(float t)
	{
		const float back = 1.70158f;
		switch (ease)
		{
			case EaseType.easeInSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
			case EaseType.easeInBack: return t * t * ((back + 1) * t - back);
			case EaseType.easeOutBack: t -= 1; return t * t * ((back + 1) * t + back) + 1;
			case EaseType.easeInOutBounce: return t < 0.5f ? (1 - BounceOut(1 - 2 * t)) / 2 : (1 + BounceOut(2 * t - 1)) / 2;
			default: return t;
		}
	}

	static float BounceOut(float t)
	{
		if (t < 1 / 2.75f) return 7.5625f * t * t;
		if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}
