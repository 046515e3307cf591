// Stands in for the iTween animation library: moves, shakes and rotates a transform over time, then sends its oncomplete message.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInQuad
	}

	public enum LoopType
	{
		none,
		loop
	}

	enum Kind
	{
		Move,
		Shake,
		Rotate
	}

	Kind kind;
	bool isLocal;
	float time = 1f;
	float delay;
	/// <summary>
	/// Linear by default, while iTween's own default ease type is easeOutExpo. Only linear and
	/// easeInQuad exist here.
	/// </summary>
	EaseType easeType = EaseType.linear;
	LoopType loopType = LoopType.none;
	string onComplete;
	GameObject onCompleteTarget;
	object onCompleteParams;
	Vector3 from;
	Vector3 to;
	Vector3 amount;
	float elapsed;
	bool started;
	bool stopped;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		// A trailing key without a value is dropped silently, whereas iTween's Hash logs an error
		// for an odd argument count and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveFrom(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args, Kind.Move);
		tween.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
		tween.to = tween.isLocal ? target.transform.localPosition : target.transform.position;
		tween.from = (Vector3)args["position"];
		tween.Apply(0f);
	}

	public static void ShakePosition(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Shake).amount = (Vector3)args["amount"];
	}

	public static void RotateAdd(GameObject target, Hashtable args)
	{
		// Reads only x, y and z, and ignores iTween's amount vector argument.
		Launch(target, args, Kind.Rotate).amount = Axes(args, 1f);
	}

	public static void RotateBy(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Rotate).amount = Axes(args, 360f);
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			if (!tween.stopped)
			{
				tween.stopped = true;
				Destroy(tween);
			}
		}
	}

	static Vector3 Axes(Hashtable args, float scale)
	{
		return new Vector3(Number(args, "x", 0f), Number(args, "y", 0f), Number(args, "z", 0f)) * scale;
	}

	static float Number(Hashtable args, string key, float value)
	{
		return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : value;
	}

	static iTween Launch(GameObject target, Hashtable args, Kind kind)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.time = Number(args, "time", 1f);
		tween.delay = Number(args, "delay", 0f);
		if (args.ContainsKey("easetype"))
		{
			tween.easeType = (EaseType)args["easetype"];
		}
		if (args.ContainsKey("looptype"))
		{
			tween.loopType = (LoopType)args["looptype"];
		}
		tween.onComplete = args["oncomplete"] as string;
		tween.onCompleteTarget = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
		tween.onCompleteParams = args["oncompleteparams"];
		return tween;
	}

	void Update()
	{
		if (stopped)
		{
			return;
		}
		elapsed += Time.deltaTime;
		if (elapsed < delay)
		{
			return;
		}
		if (!started)
		{
			started = true;
			if (kind == Kind.Shake)
			{
				from = transform.localPosition;
			}
			else if (kind == Kind.Rotate)
			{
				from = transform.localRotation.eulerAngles;
				to = from + amount;
			}
		}
		float t = time > 0f ? (elapsed - delay) / time : 1f;
		if (t < 1f)
		{
			Apply(t);
			return;
		}
		if (loopType == LoopType.loop)
		{
			Apply(0f);
			elapsed = delay;
			return;
		}
		Apply(1f);
		stopped = true;
		Destroy(this);
		if (string.IsNullOrEmpty(onComplete) || onCompleteTarget == null)
		{
			return;
		}
		if (onCompleteParams == null)
		{
			onCompleteTarget.SendMessage(onComplete, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			onCompleteTarget.SendMessage(onComplete, onCompleteParams, SendMessageOptions.DontRequireReceiver);
		}
	}

	void Apply(float t)
	{
		float e = easeType == EaseType.easeInQuad ? t * t : t;
		switch (kind)
		{
			case Kind.Move:
				Vector3 position = Vector3.Lerp(from, to, e);
				if (isLocal)
				{
					transform.localPosition = position;
				}
				else
				{
					transform.position = position;
				}
				break;
			case Kind.Shake:
				float decay = 1f - t;
				transform.localPosition = from + new Vector3(Random.Range(-amount.x, amount.x) * decay, Random.Range(-amount.y, amount.y) * decay, Random.Range(-amount.z, amount.z) * decay);
				break;
			case Kind.Rotate:
				transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, e));
				break;
		}
	}
}
