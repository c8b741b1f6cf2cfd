// The host's part: starts the engine stand-in, pushes a new town, then takes one command a line
// from standard input and prints what the last paint drew, one string a line, top to bottom.
using System;
using System.Linq;
using form;
using kairo.unity.form;
using kairo.unity.ui;
using kairo.unity.util;

public static class Program
{
	public static void Main()
	{
		Console.OutputEncoding = System.Text.Encoding.UTF8;
		FormManager manager = new FormManager();
		manager.Push(new GameForm());
		manager.Frame();
		string line;
		while (manager.Top != null && (line = Console.ReadLine()) != null)
		{
			string[] word = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 0)
			{
				continue;
			}
			int frames = 1;
			switch (word[0])
			{
				case "up": manager.canvas_.KeyClick(Canvas.KEY_UP); break;
				case "down": manager.canvas_.KeyClick(Canvas.KEY_DOWN); break;
				case "left": manager.canvas_.KeyClick(Canvas.KEY_LEFT); break;
				case "right": manager.canvas_.KeyClick(Canvas.KEY_RIGHT); break;
				case "ok": manager.canvas_.KeyClick(Canvas.KEY_BUTTON1); break;
				case "back": manager.canvas_.KeyClick(Canvas.KEY_BUTTON2); break;
				case "tap": manager.Tap(int.Parse(word[1]), int.Parse(word[2])); break;
				case "drag": manager.Drag(int.Parse(word[1]), int.Parse(word[2]), int.Parse(word[3]), int.Parse(word[4])); break;
				case "run": frames = int.Parse(word[1]); break;
				case "quit": return;
				default: Console.WriteLine("commands: up down left right ok back, tap X Y, drag X1 Y1 X2 Y2, run N, quit"); continue;
			}
			int logged = Log.lines_.Count;
			for (int i = 0; i < frames && manager.Frame(); i++)
			{
			}
			Console.WriteLine("-- " + line.Trim());
			// The browser stand-in only logs the address the game asked to open: show it.
			foreach (string opened in Log.lines_.Skip(logged).Where(l => l.StartsWith("OpenBrowser ")))
			{
				Console.WriteLine(opened);
			}
			foreach (DrawnString s in manager.graphics_.strings_.OrderBy(s => s.y).ThenBy(s => s.x))
			{
				Console.WriteLine(s.text);
			}
		}
	}
}
