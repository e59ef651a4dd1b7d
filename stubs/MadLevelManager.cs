// Stand-in for the MadLevelManager level manager, which can't be had here. The level configuration
// is the project's levels.txt: one level a line, "name | scene | arguments", in play order.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

namespace MadLevelManager
{
	public static class MadLevel
	{
		public static string arguments;
		// Each level's name, scene and arguments; public for the example.
		public static readonly string[][] levels = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "levels.txt")).Select(l => l.Split('|').Select(s => s.Trim()).ToArray()).ToArray();
		// The last level loaded through MadLevel.
		static int current = -1;

		public static void LoadLevelByName(string name) => Load(Array.FindIndex(levels, l => l[0] == name));
		public static bool HasNext() => current + 1 < levels.Length;
		public static void LoadNext() => Load(current + 1);
		public static void ReloadCurrent() => Application.LoadLevel(Application.loadedLevel);

		// A level without arguments keeps the ones there were.
		static void Load(int index)
		{
			current = index;
			if (levels[index][2] != "")
				arguments = levels[index][2];
			Application.LoadLevel(levels[index][1]);
		}
	}

	public static class MadLevelProfile
	{
		public static void SetCompleted(string levelName, bool completed) => PlayerPrefs.SetInt(levelName + " completed", completed ? 1 : 0);
		// For the example.
		public static bool IsCompleted(string levelName) => PlayerPrefs.GetInt(levelName + " completed") == 1;
	}
}
