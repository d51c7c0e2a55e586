using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>
/// A test played through the host: its own settings file in a temp folder, typed commands and
/// the printed screen.
/// </summary>
public abstract class HostTest : IDisposable
{
	readonly string folder = Directory.CreateTempSubdirectory("cardgame").FullName;
	readonly TextWriter console = Console.Out;

	protected string Prefs => Path.Combine(folder, "unity.prefs");

	public void Dispose()
	{
		Console.SetOut(console);
		Directory.Delete(folder, true);
	}

	protected static string Do(params string[] commands) => string.Concat(commands.Select(GameHost.Execute));

	protected static string Shown() => GameHost.Show();

	/// <summary>Row and column of a character on the printed board.</summary>
	protected static (int, int) At(string screen, char c)
	{
		string[] grid = screen.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => Regex.IsMatch(l, "^  [^ ]{13}$")).ToArray();
		for (int row = 0; row < grid.Length; row++)
			if (grid[row].IndexOf(c, 2) >= 0) return (row, grid[row].IndexOf(c, 2) - 2);
		return (-1, -1);
	}
}
