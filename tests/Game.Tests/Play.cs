using System;
using System.IO;
using System.Reflection;

/// <summary>
/// A game started as a player starts it: the host loads the main menu, a map button is clicked and
/// frames run until Main_Game is up. Console output (Debug.Log and the host's look) is captured.
/// </summary>
public class Play
{
    public readonly Host host;
    private readonly StringWriter output = new StringWriter();

    public Play(string mapButton = "Lake")
    {
        Console.SetOut(output);
        // Each game is a fresh run of the program: singletons an earlier game left are dropped.
        foreach (Type t in typeof(GameManager).Assembly.GetTypes())
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (f.FieldType == t && !f.IsInitOnly && !f.IsLiteral && !t.IsValueType)
                    f.SetValue(null, null);
        host = new Host(output);
        host.Start();
        Run("click " + mapButton, "frames 240");
    }

    /// <summary>Runs input lines and returns what they printed.</summary>
    public string Run(params string[] lines)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string line in lines)
            host.Execute(line);
        return output.ToString().Substring(from);
    }

    public string Output
    {
        get { return output.ToString(); }
    }
}
