using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: does the Unity host's part for the app on the engine stand-in. It builds the scenes,
/// runs the frames from EmptyCut, turns typed commands into touches, and prints the screen.
/// PlayerPrefs live in the file given by --prefs FILE, else $PLAYERPREFS, else playerprefs.txt.
/// </summary>
public static class Program
{
	const int second = 60;
	
	public static void Main(string[] args)
	{
		string prefs = Environment.GetEnvironmentVariable("PLAYERPREFS");
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--prefs")
				prefs = args[i + 1];
		}
		
		Scenes.Register();
		Engine.Start(AppContext.BaseDirectory.TrimEnd('/', '\\'), prefs ?? "playerprefs.txt", "EmptyCut");
		Run(second);
		PrintScreen();
		
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			if (Command(line.Trim()))
			{
				Run(second);
				if (!Engine.quit)
					PrintScreen();
			}
		}
		if (!Engine.quit)
		{
			Application.Quit();
			Engine.Frame();
		}
	}
	
	static void Run(int frames)
	{
		for (int i = 0; i < frames && !Engine.quit; i++)
			Engine.Frame();
	}
	
	// Carries out one typed command; false for one that is not understood.
	static bool Command(string line)
	{
		string[] words = line.Split(' ');
		string rest = line.Substring(words[0].Length).Trim();
		switch (words[0])
		{
		case "tap":
			return Touch(rest, 0, 0);
		case "drag":
			if (words.Length < 4)
				break;
			string name = string.Join(" ", words, 1, words.Length - 3);
			return Touch(name, Number(words[words.Length - 2]), Number(words[words.Length - 1]));
		case "back":
			Input.PressBack();
			return true;
		case "yes":
		case "no":
			if (!MobileNativeDialog.Answer(words[0] == "yes"))
				Console.WriteLine("No dialog is open.");
			return true;
		case "wait":
			Run((int)(Number(rest) * second));
			return true;
		case "quit":
			Application.Quit();
			Engine.Frame();
			return false;
		}
		Console.WriteLine("Commands: tap NAME, drag NAME DX DY, back, yes, no, wait SECONDS, quit");
		return false;
	}
	
	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}
	
	// Presses on the named object, moves the finger by dx, dy world units over ten frames, and lets go.
	static bool Touch(string name, float dx, float dy)
	{
		Vector3 point;
		if (!Find(name, out point))
		{
			Console.WriteLine("Nothing on screen has the name or text \"" + name + "\".");
			return true;
		}
		Input.Touch(ToScreen(point), true);
		Engine.Frame();
		for (int i = 1; i <= 10 && (dx != 0 || dy != 0); i++)
		{
			Input.Touch(ToScreen(point + new Vector3(dx * i / 10, dy * i / 10, 0)), true);
			Engine.Frame();
		}
		Input.Touch(ToScreen(point + new Vector3(dx, dy, 0)), false);
		Engine.Frame();
		return true;
	}
	
	// The point to touch: the centre of its collider where it has one, else a point inside its drawn text.
	static bool Find(string name, out Vector3 point)
	{
		point = Vector3.zero;
		bool found = false;
		foreach (GameObject go in Engine.Objects)
		{
			TextMesh mesh = go.GetComponent<TextMesh>();
			BoxCollider box = go.GetComponent<BoxCollider>();
			if (!Visible(go) || (go.name != name && (mesh == null || mesh.text != name)))
				continue;
			if (box != null && box.enabled)
			{
				point = go.transform.position + box.center;
				return true;
			}
			if (!found && mesh != null)
			{
				point = go.transform.position + new Vector3(mesh.characterSize, -3 * mesh.characterSize, 0);
				found = true;
			}
		}
		return found;
	}
	
	static bool Visible(GameObject go)
	{
		Vector3 p = go.transform.position;
		return go.activeInHierarchy && go.renderer != null && go.renderer.enabled
			&& Math.Abs(p.x) <= 5f * Screen.width / Screen.height && Math.Abs(p.y) <= 5f;
	}
	
	static Vector3 ToScreen(Vector3 world)
	{
		return new Vector3((world.x * Screen.height / (10f * Screen.width) + 0.5f) * Screen.width, (world.y / 10f + 0.5f) * Screen.height, 0);
	}
	
	// The scene's name, then every visible object: name, text and size, texture, position, and whether it can be tapped.
	static void PrintScreen()
	{
		Console.WriteLine("== " + Engine.sceneName + " ==");
		foreach (GameObject go in Engine.Objects)
		{
			if (!Visible(go))
				continue;
			string line = "  " + go.name;
			TextMesh mesh = go.GetComponent<TextMesh>();
			if (mesh != null && mesh.text != string.Empty)
				line += " \"" + mesh.text.Replace("\n", "\"\n      \"") + "\" size " + Format(mesh.characterSize);
			if (go.renderer.material.mainTexture != null)
				line += " texture " + go.renderer.material.mainTexture.name;
			Vector3 p = go.transform.position;
			line += " at (" + Format(p.x) + ", " + Format(p.y) + ", " + Format(p.z) + ")";
			if (go.collider != null && go.collider.enabled)
				line += " [tap]";
			Console.WriteLine(line);
		}
	}
	
	static string Format(float value)
	{
		return value.ToString("0.####", CultureInfo.InvariantCulture);
	}
}
