using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using InControl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs the game the way the Unity player would: registers the scenes and prefabs, runs frames at a
/// fixed step, turns typed commands into input, and prints what a player would see.
/// </summary>
public static class GameHost
{
	/// <summary>
	/// One frame is 1/60 s, so Run(1) steps 60 frames.
	/// </summary>
	public const float FrameTime = 1f / 60f;
	/// <summary>Game time let pass after every key, pad, click or slide command.</summary>
	public const float SettleTime = 0.5f;

	public static void Boot(string prefsPath, string resourcesFolder = null)
	{
		Engine.Reset();
		// Done before anything is registered or loaded, so a second Boot in the same process does
		// not inherit state from the first.
		ResetGameStatics();
		PlayerPrefs.FilePath = prefsPath;
		Resources.AssetsFolder = resourcesFolder ?? FindResourcesFolder();
		Prefabs.Register();
		Scenes.Register();
		SceneManager.LoadScene(Scenes.Splash);
	}

	/// <summary>A new run of the player starts with the game's statics cleared, as a fresh process has them.</summary>
	static void ResetGameStatics()
	{
		// Generic type definitions are skipped because their statics cannot be set without type
		// arguments. Const and readonly fields keep their values, since their initializers never
		// run again.
		foreach (Type type in typeof(UIManager).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!field.IsLiteral && !field.IsInitOnly)
					field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
	}

	static string FindResourcesFolder()
	{
		// Walks up from the working directory, then from the app's base directory, to the first
		// folder holding Resources/Levels. Otherwise it falls back to a relative "Resources".
		foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
				if (Directory.Exists(Path.Combine(dir.FullName, "Resources", "Levels")))
					return Path.Combine(dir.FullName, "Resources");
		return "Resources";
	}

	public static void Run(float seconds)
	{
		// The frame count is rounded, e.g. 0.5 s gives 30 frames. Zero or negative time runs no
		// frames, and a quit request stops early.
		for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !Application.QuitRequested; i--)
			Engine.Step(FrameTime);
	}

	static string Press(Action<bool> set, float seconds)
	{
		set(true);
		// Always at least one frame held, so "hold K 0" still registers a press.
		Run(Math.Max(seconds, FrameTime));
		set(false);
		Run(SettleTime);
		return "";
	}

	public static string Execute(string command)
	{
		// A null separator splits on any whitespace, and runs of spaces produce no empty parts.
		string[] parts = command.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with '#' are silently ignored.
		if (parts.Length == 0 || parts[0].StartsWith("#")) return "";
		string arg = parts.Length > 1 ? parts[1] : "";
		Func<string> run;
		try
		{
			// Only parsing happens inside the try. The command runs after it, so an exception from
			// the game is not reported as a bad command.
			switch (parts[0].ToLowerInvariant())
			{
				case "key": Key key = Enum.Parse<Key>(arg, true); run = () => Press(down => Engine.SetKey(key, down), FrameTime); break;
				// A missing SECONDS makes parts[2] throw IndexOutOfRangeException, which is
				// reported as a bad command.
				case "hold": Key held = Enum.Parse<Key>(arg, true); float time = Number(parts[2]); run = () => Press(down => Engine.SetKey(held, down), time); break;
				case "pad": InputControlType control = Enum.Parse<InputControlType>(arg, true); run = () => Press(down => Engine.SetControl(control, down), FrameTime); break;
				case "wait": float wait = Number(arg); run = () => { Run(wait); return ""; }; break;
				case "click": run = () => Click(arg); break;
				case "slide": float value = Number(parts[2]); run = () => Slide(arg, value); break;
				case "show": run = Show; break;
				default: return "unknown command: " + command + " (key K, hold K SECONDS, pad C, wait SECONDS, click NAME, slide NAME VALUE, show)\n";
			}
		}
		catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
		{
			return "bad command: " + command + "\n";
		}
		return run();
	}

	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	static T Find<T>(string name, Func<T, bool> usable) where T : Component
	{
		foreach (GameObject go in Engine.AllObjects)
		{
			// The name must match exactly and every ancestor must be active. Among objects with
			// the same name, the first usable one wins.
			T found = go.name == name && IsShown(go) ? go.GetComponent<T>() : null;
			if (found != null && usable(found)) return found;
		}
		return null;
	}

	/// <summary>Selects the button, as pointing at it does, then clicks it.</summary>
	static string Click(string name)
	{
		Button button = Find<Button>(name, b => b.enabled && b.interactable);
		if (button == null) return "no button " + name + " on screen\n";
		if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(button.gameObject);
		Guard(button.onClick.Invoke);
		Run(SettleTime);
		return "";
	}

	static string Slide(string name, float value)
	{
		Slider slider = Find<Slider>(name, s => s.enabled && s.interactable);
		if (slider == null) return "no slider " + name + " on screen\n";
		Guard(() => slider.value = value);
		Run(SettleTime);
		return "";
	}

	/// <summary>Unity logs an exception thrown by an event listener and carries on.</summary>
	static void Guard(Action action)
	{
		try { action(); }
		catch (Exception e) { Debug.LogError((e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).ToString()); }
	}

	public static bool IsShown(GameObject go)
	{
		// Checks activeSelf on every ancestor, so a hidden parent hides everything below it.
		for (Transform t = go.transform; t != null; t = t.parent)
			if (!t.gameObject.activeSelf) return false;
		return true;
	}

	/// <summary>Texts inside a button, slider or row are printed on that one's line.</summary>
	static bool Inside(GameObject go)
	{
		for (Transform t = go.transform.parent; t != null; t = t.parent)
			if (t.GetComponent<Button>() != null || t.GetComponent<Slider>() != null || t.name.EndsWith("Row")) return true;
		return false;
	}

	static IEnumerable<GameObject> Tree(GameObject go)
	{
		yield return go;
		for (int i = 0; i < go.transform.childCount; i++)
			foreach (GameObject child in Tree(go.transform.GetChild(i).gameObject)) yield return child;
	}

	static string TextsIn(GameObject go) => string.Join("  ", Tree(go).Select(g => g.GetComponent<Text>())
		.Where(t => t != null && IsShown(t.gameObject) && t.text != "").Select(t => t.text.Replace("\n", " / ")));

	/// <summary>The screen as text: the UI on show (buttons by the name `click` takes), then the board.</summary>
	public static string Show()
	{
		StringBuilder sb = new StringBuilder();
		GameObject selected = EventSystem.current != null ? EventSystem.current.currentSelectedGameObject : null;
		foreach (GameObject go in Engine.AllObjects)
		{
			if (!IsShown(go) || Inside(go)) continue;
			Button button = go.GetComponent<Button>();
			Slider slider = go.GetComponent<Slider>();
			Image image = go.GetComponent<Image>();
			Text text = go.GetComponent<Text>();
			string mark = go == selected ? "> " : "  ";
			if (button != null)
				sb.Append(mark).Append(button.interactable ? "[" + go.name + "]" : "(" + go.name + ")").Append(' ').AppendLine(TextsIn(go));
			else if (go.name.EndsWith("Row"))
				sb.Append("  ").AppendLine(TextsIn(go));
			else if (slider != null)
				sb.Append(mark).Append("<" + go.name + "> ").Append(slider.value.ToString("0.##", CultureInfo.InvariantCulture)).Append("  ").AppendLine(TextsIn(go));
			else if (text != null && text.text != "")
				sb.Append("  ").AppendLine(text.text.Replace("\n", "\n  "));
			else if (image != null && image.sprite != null && Scenes.Pictures.Any(go.name.EndsWith))
				sb.Append("  ").Append(go.name).Append(": ").AppendLine(image.sprite.name);
		}
		Board.Print(sb);
		return sb.ToString();
	}
}
