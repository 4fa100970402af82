// A small replacement for iTween (outside code, not its source): only the members MyTween calls.
// Each call adds an iTween component to the object; after the delay it moves, turns or scales the
// object over the time with the ease, once, looping, or back and forth.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum LoopType { none, loop, pingPong }
	public enum EaseType { linear, easeInOutExpo }

	enum Kind { Move, Rotate, Scale }

	Kind m_Kind;
	bool m_IsBy;
	Hashtable m_Args;
	Vector3 m_From, m_To;
	float m_Elapsed;
	float m_Time = 1f, m_Delay;
	EaseType m_Ease = EaseType.easeInOutExpo;
	LoopType m_Loop = LoopType.none;
	bool m_IsLocal, m_Started, m_Done;

	/// <summary>Nothing to get ready here.</summary>
	public static void Init(GameObject target) { }

	/// <summary>Pairs of key and value; keys are read without regard to case.</summary>
	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, false); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, true); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, false); }
	/// <summary>The amounts are whole turns (1 is 360 degrees).</summary>
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, true); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, false); }
	/// <summary>The amounts multiply the scale.</summary>
	public static void ScaleBy(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, true); }

	static void Launch(GameObject target, Hashtable args, Kind kind, bool isBy)
	{
		var tween = target.AddComponent<iTween>();
		tween.m_Kind = kind;
		tween.m_IsBy = isBy;
		tween.m_Args = args;
		if (args.ContainsKey("Time")) tween.m_Time = Convert.ToSingle(args["Time"]);
		if (args.ContainsKey("Delay")) tween.m_Delay = Convert.ToSingle(args["Delay"]);
		if (args.ContainsKey("EaseType")) tween.m_Ease = (EaseType)args["EaseType"];
		if (args.ContainsKey("LoopType")) tween.m_Loop = (LoopType)args["LoopType"];
		if (args.ContainsKey("IsLocal")) tween.m_IsLocal = (bool)args["IsLocal"];
	}

	Vector3 Current
	{
		get {
			switch (m_Kind) {
			case Kind.Move: return m_IsLocal ? transform.localPosition : transform.position;
			case Kind.Rotate: return m_IsLocal ? transform.localEulerAngles : transform.eulerAngles;
			default: return transform.localScale;
			}
		}
		set {
			switch (m_Kind) {
			case Kind.Move: if (m_IsLocal) transform.localPosition = value; else transform.position = value; break;
			case Kind.Rotate: if (m_IsLocal) transform.localRotation = Quaternion.Euler(value); else transform.rotation = Quaternion.Euler(value); break;
			default: transform.localScale = value; break;
			}
		}
	}

	// The end point, from the values given; an axis that is not given stays where it is.
	void Begin()
	{
		m_From = Current;
		if (m_Args.ContainsKey("Position")) {
			m_To = (Vector3)m_Args["Position"];
			return;
		}
		m_To = m_From;
		string[] axes = { "x", "y", "z" };
		for (int i = 0; i < 3; i++) {
			if (!m_Args.ContainsKey(axes[i])) continue;
			float v = Convert.ToSingle(m_Args[axes[i]]);
			if (!m_IsBy) m_To[i] = v;
			else if (m_Kind == Kind.Scale) m_To[i] = m_From[i] * v;
			else if (m_Kind == Kind.Rotate) m_To[i] = m_From[i] + v * 360f;
			else m_To[i] = m_From[i] + v;
		}
	}

	static float Ease(EaseType ease, float t)
	{
		if (ease == EaseType.linear || t <= 0f || t >= 1f) return Mathf.Clamp01(t);
		return t < 0.5f ? Mathf.Pow(2f, 20f * t - 10f) / 2f : (2f - Mathf.Pow(2f, -20f * t + 10f)) / 2f;
	}

	void Update()
	{
		if (m_Done) return;
		m_Elapsed += Time.deltaTime;
		if (m_Elapsed < m_Delay) return;
		if (!m_Started) {
			m_Started = true;
			Begin();
		}
		float t = m_Time > 0f ? (m_Elapsed - m_Delay) / m_Time : 1f;
		if (t >= 1f) {
			switch (m_Loop) {
			case LoopType.none: m_Done = true; t = 1f; break;
			case LoopType.loop: m_Elapsed = m_Delay; t = 1f; break;
			default: {
				var from = m_From;
				m_From = m_To;
				m_To = from;
				m_Elapsed = m_Delay;
				t = 0f;
				break;
			}
			}
		}
		float e = Ease(m_Ease, t);
		Current = m_From + (m_To - m_From) * e;
	}
}
