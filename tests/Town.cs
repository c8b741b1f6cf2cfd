using System;
using System.Linq;
using form;
using kairo.unity.form;

/// <summary>A new town pushed onto the engine stand-in, as the host starts it.</summary>
public class Town
{
	public readonly FormManager manager_ = new FormManager();

	/// <summary>A random source that always answers 0.</summary>
	public class Zero : Random
	{
		public override int Next(int maxValue) { return 0; }
	}

	/// <summary>A new town with only the residents named enabled, and the given random source.</summary>
	public Town(Random random = null, params int[] residents)
	{
		manager_.Push(new GameForm());
		if (random != null)
		{
			GameForm.random_ = random;
		}
		if (residents.Length > 0)
		{
			for (int a = 0; a < GameForm.HumanMax; a++)
			{
				GameForm.HumanEnabled[a] = (sbyte)(Array.IndexOf(residents, a) >= 0 ? 1 : 0);
			}
		}
	}

	/// <summary>Paints every form as the engine does and gives the strings drawn, top to bottom.</summary>
	public string[] Paint()
	{
		manager_.DrawAllForms();
		return Drawn();
	}

	public string[] Drawn()
	{
		return manager_.graphics_.strings_.Select(s => s.text).ToArray();
	}

	/// <summary>Clicks each key in turn, a frame after each.</summary>
	public void Keys(params int[] keys)
	{
		foreach (int key in keys)
		{
			manager_.canvas_.KeyClick(key);
			manager_.Frame();
		}
	}

	public void Run(int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			manager_.Frame();
		}
	}

	/// <summary>Runs frames until the condition holds; false when it never does.</summary>
	public bool RunUntil(Func<bool> condition, int limit = 3000)
	{
		for (int i = 0; i < limit; i++)
		{
			if (condition())
			{
				return true;
			}
			manager_.Frame();
		}
		return condition();
	}
}
