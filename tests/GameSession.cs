using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// One run of the game, as the host runs it: a fresh copy of the game's assemblies (so no static
/// survives from another test), its own save folder, and the host's commands.
/// </summary>
public sealed class GameSession
{
	sealed class Context : AssemblyLoadContext
	{
		public Context () : base (true) { }
		protected override Assembly Load (AssemblyName name)
		{
			string path = Path.Combine (AppContext.BaseDirectory, name.Name + ".dll");
			return name.Name == "Game" || name.Name == "Host" ? LoadFromAssemblyPath (path) : null;
		}
	}

	readonly Assembly game;
	readonly MethodInfo execute;
	public readonly string DataDir;

	public GameSession (string scene = "TopScene", string dataDir = null)
	{
		DataDir = dataDir ?? Directory.CreateTempSubdirectory ("game").FullName;
		Environment.SetEnvironmentVariable ("GAME_DATA_DIR", DataDir);
		Context context = new Context ();
		Assembly host = context.LoadFromAssemblyName (new AssemblyName ("Host"));
		game = context.LoadFromAssemblyName (new AssemblyName ("Game"));
		execute = host.GetType ("Program").GetMethod ("Execute");
		host.GetType ("Program").GetMethod ("Start").Invoke (null, new object[] { scene });
		AssertNoErrors ();
	}

	/// <summary>Runs host commands and returns what they print; fails on anything the game threw.</summary>
	public string Run (params string[] commands)
	{
		StringBuilder output = new StringBuilder ();
		foreach (string command in commands) {
			output.Append ((string)execute.Invoke (null, new object[] { command }));
		}
		AssertNoErrors ();
		return output.ToString ();
	}

	/// <summary>What the object at the path shows, or null when it shows nothing or is hidden.</summary>
	public string Shown (string path)
	{
		string line = Run ("show " + path).Split ('\n').FirstOrDefault (l => l.StartsWith (path + ": "));
		return line == null ? null : line.Substring (path.Length + 2).TrimEnd ('\r');
	}

	public bool Showing (string path) { return Run ("show " + path).Contains (path); }

	/// <summary>Whether the object is active in the hierarchy, for overlays with no art here (they print nothing on show).</summary>
	public bool Active (string path)
	{
		object go = Call ("UnityEngine.GameObject", "Find", path);
		return (bool)go.GetType ().GetProperty ("activeInHierarchy").GetValue (go);
	}

	/// <summary>The number in a label such as "[4c2401]　1,234/秒".</summary>
	public static long Number (string shown)
	{
		return long.Parse (shown.Substring (shown.IndexOf (']') + 1).Trim ('　').Replace (",", "").Replace ("/秒", ""));
	}

	public object Get (string type, string member)
	{
		Type t = game.GetType (type);
		BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
		FieldInfo f = t.GetField (member, flags);
		return f != null ? f.GetValue (null) : t.GetProperty (member, flags).GetValue (null);
	}

	public void Set (string type, string field, object value)
	{
		game.GetType (type).GetField (field, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).SetValue (null, value);
	}

	/// <summary>Calls one of the game's own static methods, e.g. to set up a save the way the game writes it.</summary>
	public object Call (string type, string method, params object[] args)
	{
		Type[] types = args.Select (a => a.GetType ()).ToArray ();
		return game.GetType (type).GetMethod (method, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, types, null).Invoke (null, args);
	}

	/// <summary>A number of the game's own BigInteger type.</summary>
	public object Big (string value)
	{
		return Activator.CreateInstance (game.GetType ("ScottGarland.BigInteger"), value);
	}

	void AssertNoErrors ()
	{
		IList errors = (IList)Get ("UnityEngine.SceneRunner", "errors");
		Assert.True (errors.Count == 0, string.Join ("\n", errors.Cast<object> ()));
	}
}
