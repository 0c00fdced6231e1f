using System;

/// <summary>
/// The start of the program, in the Unity player's place: loads the main menu, then reads input
/// lines from standard input between frames until the input ends.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host host = new Host(Console.Out);
        host.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
            if (!host.Execute(line))
                break;
    }
}
