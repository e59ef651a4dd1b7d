// Stand-in for the AutoFade helper: there is no screen to fade, so it only loads the scene.
using UnityEngine;

public static class AutoFade
{
	public static void LoadLevel(string level, float fadeOutTime, float fadeInTime, Color fadeColor) => Application.LoadLevel(level);
}
