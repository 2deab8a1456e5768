using UnityEngine;

public delegate bool Predicate() ;

/// <summary>
/// Easer maps a progress value t to an eased value; Predicate takes no arguments.
/// </summary>
public delegate float Easer(float t) ;

public enum EaseType {Linear, QuadIn, QuadOut, QuadInOut, CubeIn, CubeOut, CubeInOut, BackIn, BackOut, BackInOut, ExpoIn, ExpoOut, ExpoInOut, SineIn, SineOut, SineInOut, ElasticIn, ElasticOut, ElasticInOut };

/// <summary>
/// Easers for Auto's coroutines; each maps 0 to 0 and 1 to 1, the "back" curves overshooting on the way.
/// </summary>
public static class Ease {
	const float s_fBack = 1.70158f;
	public static readonly Easer Linear = t => t;
	public static readonly Easer BackIn = t => t * t * ((s_fBack + 1) * t - s_fBack);
	public static readonly Easer BackOut = t => 1 - BackIn(1 - t);
	public static readonly Easer BackInOut = t => t < 0.5f ? BackIn(2 * t) / 2 : 1 - BackIn(2 - 2 * t) / 2;
}
