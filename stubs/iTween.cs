// Replacement for the third-party iTween library (not iTween): a small working tween component written
// from the game's calls. A tween runs frame by frame after its delay, ends exactly on its target, and
// when it starts it replaces a running tween of the same kind on the same object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInSine, easeInOutSine, easeOutExpo }
	public enum LoopType { loop }

	private string kind;
	private Func<Action<float>> begin;
	private Action<float> apply;
	private float time, delay, elapsed;
	private EaseType ease;
	private bool loop;

	/// <summary>Names are compared without case.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void FadeTo(GameObject target, float alpha, float time)
	{
		FadeTo(target, Hash("alpha", alpha, "time", time));
	}

	/// <summary>Fades the alpha of the object's GUITexture color, GUIText material or Renderer material.</summary>
	public static void FadeTo(GameObject target, Hashtable args)
	{
		float to = Number(args, "alpha", 0);
		Launch(target, "fade", args, () => {
			GUITexture texture = target.GetComponent<GUITexture>();
			Material material = target.GetComponent<GUIText>()?.material ?? target.GetComponent<Renderer>()?.material;
			float from = texture != null ? texture.color.a : material?.color.a ?? 0;
			return t => {
				if (texture != null) texture.color.a = Lerp(from, to, t);
				else if (material != null) material.color.a = Lerp(from, to, t);
			};
		});
	}

	public static void ScaleBy(GameObject target, Vector3 amount, float time)
	{
		Launch(target, "scale", Hash("time", time), () => {
			Vector3 from = target.transform.localScale, to = new Vector3(from.x * amount.x, from.y * amount.y, from.z * amount.z);
			return t => target.transform.localScale = Lerp(from, to, t);
		});
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		MoveTo(target, Hash("position", position, "time", time));
	}

	/// <summary>To a position, to single axes x, y, z, or node to node along a path.</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, "move", args, () => {
			Vector3 from = target.transform.position;
			Vector3[] path = args["path"] as Vector3[];
			Vector3 to = args["position"] is Vector3 p ? p : new Vector3(Number(args, "x", from.x), Number(args, "y", from.y), Number(args, "z", from.z));
			return t => target.transform.position = path != null ? Along(path, t) : Lerp(from, to, t);
		});
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		Launch(target, "move", args, () => {
			Vector3 from = target.transform.position;
			Vector3 to = from + new Vector3(Number(args, "x", 0), Number(args, "y", 0), Number(args, "z", 0));
			return t => target.transform.position = Lerp(from, to, t);
		});
	}

	/// <summary>Calls onupdate on onupdatetarget with the value each frame.</summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		float from = Number(args, "from", 0), to = Number(args, "to", 0);
		GameObject receiver = args["onupdatetarget"] as GameObject ?? target;
		Launch(target, "value", args, () => t => receiver.SendMessage((string)args["onupdate"], Lerp(from, to, t)));
	}

	private static void Launch(GameObject target, string kind, Hashtable args, Func<Action<float>> begin)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.begin = begin;
		tween.time = Number(args, "time", 1);
		tween.delay = Number(args, "delay", 0);
		// easeOutExpo is the library's default.
		tween.ease = args["easetype"] == null ? EaseType.easeOutExpo : (EaseType)Enum.Parse(typeof(EaseType), args["easetype"].ToString(), true);
		tween.loop = args["looptype"] is LoopType;
		if (tween.time <= 0 && tween.delay <= 0) tween.Advance(0);
	}

	private void Update()
	{
		Advance(Time.deltaTime);
	}

	private void Advance(float dt)
	{
		elapsed += dt;
		if (elapsed < delay - 1e-4f) return;
		if (apply == null)
		{
			foreach (iTween other in gameObject.GetComponents<iTween>())
				if (other != this && other.kind == kind && other.apply != null)
				{
					other.enabled = false;
					Destroy(other);
				}
			apply = begin();
		}
		float t = time <= 0 ? 1 : Math.Min(1, (elapsed - delay) / time);
		if (t > 0.9999f) t = 1;
		apply(Ease(t));
		if (t < 1) return;
		if (loop) {
			elapsed = delay;
		} else {
			enabled = false;
			Destroy(this);
		}
	}

	private float Ease(float t)
	{
		switch (ease)
		{
			case EaseType.easeInSine: return 1 - MathF.Cos(t * MathF.PI / 2);
			case EaseType.easeInOutSine: return (1 - MathF.Cos(t * MathF.PI)) / 2;
			default: return t >= 1 ? 1 : 1 - MathF.Pow(2, -10 * t);
		}
	}

	/// <summary>Numbers come boxed as int or float.</summary>
	private static float Number(Hashtable args, string name, float otherwise)
	{
		return args[name] == null ? otherwise : Convert.ToSingle(args[name]);
	}

	private static float Lerp(float from, float to, float t)
	{
		return from + (to - from) * t;
	}

	private static Vector3 Lerp(Vector3 from, Vector3 to, float t)
	{
		return from + (to - from) * t;
	}

	private static Vector3 Along(Vector3[] path, float t)
	{
		float f = t * (path.Length - 1);
		int i = Math.Min((int)f, path.Length - 2);
		return Lerp(path[i], path[i + 1], f - i);
	}
}
