// Stand-in for NGUI, the UI package, which can't be had here: sprites and labels hold their state
// for the example to print, and TweenPosition moves its object.
using System;
using UnityEngine;

public class UISprite : MonoBehaviour { }

public class UILabel : MonoBehaviour
{
	public string text = "";
	public Color color;
}

// Moves its object from "from" to "to" and back over duration seconds of unscaled time, so that it
// still moves while the game is paused.
public class TweenPosition : MonoBehaviour
{
	public Vector3 from, to;
	public float duration = 1;
	float factor, direction;

	public void PlayForward() => direction = 1;
	public void PlayReverse() => direction = -1;

	void Update()
	{
		factor = Math.Clamp(factor + direction * Time.unscaledDeltaTime / duration, 0, 1);
		transform.localPosition = from + (to - from) * factor;
	}
}
