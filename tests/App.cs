using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the player as a new process would, in a load context of its own (so the app's statics start
/// fresh), with its own PlayerPrefs file, and types commands into it, returning what each prints.
/// </summary>
sealed class App : TextReader
{
	public readonly string Prefs;
	public readonly Assembly Scripts;
	private readonly Assembly engine;
	private readonly Assembly player;
	private readonly BlockingCollection<string> commands = new BlockingCollection<string>();
	private readonly SemaphoreSlim ready = new SemaphoreSlim(0);
	private readonly StringWriter output = new StringWriter();
	private readonly Thread thread;
	private Exception failure;
	public string Screen;
	public string Output { get { return output.ToString(); } }
	
	class Fresh : AssemblyLoadContext
	{
		protected override Assembly Load(AssemblyName name)
		{
			string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
			return name.Name == "Player" || name.Name == "Assembly-CSharp" || name.Name == "UnityEngine" ? LoadFromAssemblyPath(path) : null;
		}
	}
	
	public App(string prefs = null, bool paid = false)
	{
		Prefs = prefs ?? NewPrefs();
		Fresh context = new Fresh();
		player = context.LoadFromAssemblyName(new AssemblyName("Player"));
		Scripts = context.LoadFromAssemblyName(new AssemblyName("Assembly-CSharp"));
		engine = context.LoadFromAssemblyName(new AssemblyName("UnityEngine"));
		if (paid)
			Scripts.GetType("IAP").GetMethod("Answer", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { true, null });
		Console.SetIn(this);
		Console.SetOut(output);
		thread = new Thread(() =>
		{
			try
			{
				player.GetType("Program").GetMethod("Main").Invoke(null, new object[] { new[] { "--prefs", Prefs } });
			}
			catch (Exception e)
			{
				failure = e;
			}
			ready.Release();
		});
		thread.IsBackground = true;
		thread.Start();
		Screen = Wait(0);
	}
	
	public static string NewPrefs()
	{
		string path = Path.GetTempFileName();
		File.Delete(path);
		return path;
	}
	
	public override string ReadLine()
	{
		ready.Release();
		string line;
		return commands.TryTake(out line, Timeout.Infinite) ? line : null;
	}
	
	private string Wait(int from)
	{
		Assert.True(ready.Wait(60000), "the player did not answer");
		if (failure != null)
			throw failure;
		string text = output.ToString();
		return text.Substring(from);
	}
	
	/// <summary>Types one command; returns what it printed, and keeps its screen.</summary>
	public string Do(string command)
	{
		int from = output.ToString().Length;
		commands.Add(command);
		Screen = Wait(from);
		return Screen;
	}
	
	/// <summary>Ends the input, as the end of a piped file does.</summary>
	public void Quit()
	{
		commands.CompleteAdding();
		Assert.True(thread.Join(60000));
		if (failure != null)
			throw failure;
	}
	
	/// <summary>Presses and releases at a world point, as a finger the player's commands can't aim.</summary>
	public string TouchAt(float x, float y)
	{
		Type input = engine.GetType("UnityEngine.Input");
		Type vector = engine.GetType("UnityEngine.Vector3");
		object point = Activator.CreateInstance(vector, (x / 5.625f + 0.5f) * 720, (y / 10f + 0.5f) * 1280, 0f);
		MethodInfo frame = engine.GetType("UnityEngine.Engine").GetMethod("Frame");
		input.GetMethod("Touch").Invoke(null, new object[] { point, true });
		frame.Invoke(null, null);
		input.GetMethod("Touch").Invoke(null, new object[] { point, false });
		for (int i = 0; i < 60; i++)
			frame.Invoke(null, null);
		return Do("wait 0");
	}
	
	/// <summary>A field of an object of the app, or a static one when target is a type name.</summary>
	public object Field(object target, string name)
	{
		Type type = target as Type ?? (target is string ? Scripts.GetType((string)target) : target.GetType());
		object instance = target is string ? null : target;
		return type.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance).GetValue(instance);
	}
	
	/// <summary>The screen line of the first visible object with this name, or null.</summary>
	public static string Line(string screen, string name)
	{
		Match m = Regex.Match(screen, "^  " + Regex.Escape(name) + " .*$", RegexOptions.Multiline);
		return m.Success ? m.Value : null;
	}
}
