// Stand-in for iTween: moves, scales, rotates and shakes an object over the given time, frame by
// frame, with linear easing; a new tween of the same kind on an object replaces the old one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	class Tween
	{
		public string kind;
		public Vector3[] points;
		public Vector3 amount;
		public float time, elapsed;
	}

	[NonSerialized] readonly List<Tween> tweens = new List<Tween>();

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		// Arguments are read two at a time, and a trailing unpaired argument is dropped. The
		// iTween library instead logs an error for an odd count and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) { Add(target, "move", time, target.transform.position, position); }

	/// <summary>Moves along "path" from the current position through each point in order, over "time".</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		var points = new List<Vector3> { target.transform.position };
		points.AddRange((Vector3[])args["path"]);
		Add(target, "move", args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f, points.ToArray());
	}

	public static void MoveAdd(GameObject target, Vector3 amount, float time) { Add(target, "move", time, target.transform.position, target.transform.position + amount); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { Add(target, "scale", time, target.transform.localScale, scale); }

	public static void ScaleFrom(GameObject target, Vector3 scale, float time)
	{
		Vector3 end = target.transform.localScale;
		target.transform.localScale = scale;
		Add(target, "scale", time, scale, end);
	}

	public static void RotateTo(GameObject target, Vector3 angles, float time) { Add(target, "rotate", time, target.transform.rotation.euler, angles); }
	public static void RotateAdd(GameObject target, Vector3 amount, float time) { Add(target, "rotate", time, target.transform.rotation.euler, target.transform.rotation.euler + amount); }
	public static void ShakePosition(GameObject target, Vector3 amount, float time) { Shake(target, "shakeposition", amount, time); }
	public static void ShakeRotation(GameObject target, Vector3 amount, float time) { Shake(target, "shakerotation", amount, time); }
	public static void ShakeScale(GameObject target, Vector3 amount, float time) { Shake(target, "shakescale", amount, time); }

	/// <summary>A gizmo in the editor: nothing to draw here.</summary>
	public static void DrawPath(Vector3[] path) { }

	static void Shake(GameObject target, string kind, Vector3 amount, float time)
	{
		iTween own = target.GetComponent<iTween>();
		Tween running = own == null ? null : own.tweens.FirstOrDefault(t => t.kind == kind);
		Vector3 start = running != null ? running.points[0] : Get(target.transform, kind);
		Add(target, kind, time, start).amount = amount;
	}

	static Tween Add(GameObject target, string kind, float time, params Vector3[] points)
	{
		iTween own = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		own.tweens.RemoveAll(t => t.kind == kind);
		var tween = new Tween { kind = kind, points = points, time = time };
		own.tweens.Add(tween);
		return tween;
	}

	static Vector3 Get(Transform t, string kind)
	{
		return kind.EndsWith("position") || kind == "move" ? t.position : kind.EndsWith("scale") ? t.localScale : t.rotation.euler;
	}

	static void Set(Transform t, string kind, Vector3 value)
	{
		if (kind.EndsWith("position") || kind == "move") t.position = value;
		else if (kind.EndsWith("scale")) t.localScale = value;
		else t.rotation = new Quaternion { euler = value };
	}

	void Update()
	{
		foreach (var tween in tweens.ToList())
		{
			tween.elapsed += Engine.deltaTime;
			float done = tween.time <= 0 ? 1 : Math.Min(1, tween.elapsed / tween.time);
			Vector3 value = tween.kind.StartsWith("shake") ? Jitter(tween, done) : Along(tween.points, done);
			Set(transform, tween.kind, value);
			if (done >= 1) tweens.Remove(tween);
		}
	}

	static Vector3 Jitter(Tween tween, float done)
	{
		if (done >= 1) return tween.points[0];
		Vector3 a = tween.amount * (1 - done);
		return tween.points[0] + new Vector3(UnityEngine.Random.Range(-a.x, a.x), UnityEngine.Random.Range(-a.y, a.y), UnityEngine.Random.Range(-a.z, a.z));
	}

	/// <summary>
	/// Path points are joined by straight segments, each taking an equal share of the time; the
	/// iTween library moves along a curve through them instead. For example, 3 points at done 0.75
	/// give a point halfway between the second and third.
	/// </summary>
	static Vector3 Along(Vector3[] points, float done)
	{
		if (points.Length == 1) return points[0];
		float segment = done * (points.Length - 1);
		int i = Math.Min((int)segment, points.Length - 2);
		return Vector3.Lerp(points[i], points[i + 1], segment - i);
	}
}
