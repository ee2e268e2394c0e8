// Runs the console host in-process, in a load context of its own, so that each test starts the game
// fresh (its static state included), as a new start of the program does.
using System.Reflection;
using System.Runtime.Loader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Session
{
    sealed class Context : AssemblyLoadContext
    {
        protected override Assembly Load(AssemblyName name)
        {
            string file = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
            return name.Name is "Example" or "Game" or "Stubs" or "LitJson" && File.Exists(file) ? LoadFromAssemblyPath(file) : null;
        }
    }

    readonly Context context = new Context();
    readonly object host;
    readonly MethodInfo run;
    readonly StringWriter output = new StringWriter();
    public string Data { get; }
    public string Log => output.ToString();

    /// <summary>Starts the host on a scene with a save folder (a new empty one when none is given).</summary>
    public Session(string scene = "Main", string data = null)
    {
        Data = data ?? Directory.CreateTempSubdirectory("game-test").FullName;
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Data);
        var asm = context.LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
        var type = asm.GetType("Host");
        host = Activator.CreateInstance(type, output);
        run = type.GetMethod("Do");
        type.GetMethod("Start").Invoke(host, new object[] { scene });
    }

    /// <summary>A save folder holding the given PlayerPrefs (a JSON object), as a player's earlier runs left it.</summary>
    public static string Saved(string prefs)
    {
        string dir = Directory.CreateTempSubdirectory("game-test").FullName;
        File.WriteAllText(Path.Combine(dir, "PlayerPrefs.json"), prefs);
        return dir;
    }

    /// <summary>Runs host commands and returns what they printed.</summary>
    public string Do(params string[] commands)
    {
        int mark = output.GetStringBuilder().Length;
        foreach (var c in commands) run.Invoke(host, new object[] { c });
        return output.ToString().Substring(mark);
    }

    /// <summary>What the payment SDK does on a completed payment of store row ID, which the host never grants; then one frame.</summary>
    public void Paid(int id)
    {
        Type Of(string asm, string name) => context.Assemblies.First(a => a.GetName().Name == asm).GetType(name);
        var purchaser = Of("Stubs", "UnityEngine.Object").GetMethod("FindObjectOfType", new[] { typeof(Type) })
            .Invoke(null, new object[] { Of("Game", "CompleteProject.Purchaser") });
        purchaser.GetType().GetMethod("BuyCoinSuccess").Invoke(purchaser, new object[] { id });
        Do("frames 1");
    }

    /// <summary>The line that "show" prints for the object at path.</summary>
    public string Show(string path) => Do("show " + path).Split('\n')[0].Trim();

    public Dictionary<string, string> Prefs() => Do("prefs").Split('\n', StringSplitOptions.RemoveEmptyEntries)
        .Select(l => l.Split(" = ", 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1].TrimEnd('\r'));
}
