// Stand-in for UnityEngine.SceneManagement: scenes are builder actions registered by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		internal int frame;
		internal bool now;
		public bool isDone { get; internal set; }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		// Inside a frame the load happens at its end, as in Unity; from the host, at once.
		public static void LoadScene(string sceneName)
		{
			var op = new AsyncOperation { scene = sceneName, now = true };
			if (Engine.inStep) Engine.loads.Add(op);
			else Engine.Load(op);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			var op = new AsyncOperation { scene = sceneName, frame = Time.frameCount };
			Engine.loads.Add(op);
			return op;
		}
	}
}
