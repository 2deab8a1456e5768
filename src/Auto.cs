using UnityEngine;
using System.Collections;

/// <summary>
/// Coroutines that wait, or ease a transform or a renderer to a target over a duration, frame by frame.
/// </summary>
public static class Auto {
	
	public static IEnumerator Wait(float duration){
		for(float t = 0; t < duration; t += Time.deltaTime)
			yield return null;
	}
	
	public static IEnumerator MoveTo(this Transform transform, Vector3 target, float duration, Easer ease){
		Vector3 from = transform.position;
		return Tween(duration, ease, f => transform.position = f == 1 ? target : from + (target - from) * f);
	}
	
	public static IEnumerator ScaleTo(this Transform transform, Vector3 target, float duration, Easer ease){
		Vector3 from = transform.localScale;
		return Tween(duration, ease, f => transform.localScale = f == 1 ? target : from + (target - from) * f);
	}
	
	public static IEnumerator ColorTo(this Renderer renderer, Color target, float duration, Easer ease){
		Color from = renderer.material.color;
		return Tween(duration, ease, f => renderer.material.color = f == 1 ? target : from + (target - from) * f);
	}
	
	/// <summary>
	/// The colour that, taken cuts times from from, gives to.
	/// </summary>
	public static Color ColorCutTo(Color from, Color to, float cuts){
		return (from - to) * (1 / cuts);
	}
	
	/// <summary>
	/// Applies the eased progress each frame; the last step applies exactly 1, so the target is reached.
	/// </summary>
	static IEnumerator Tween(float duration, Easer ease, System.Action<float> apply){
		for(float t = 0; t < duration; t += Time.deltaTime){
			apply(ease(t / duration));
			yield return null;
		}
		apply(1);
	}
}
