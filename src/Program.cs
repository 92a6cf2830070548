using UnityEngine;

/// <summary>The start: Unity would load the game's scenes; here the console player runs them.</summary>
public static class Program
{
    public static void Main()
    {
        ConsolePlayer.Run();
    }
}
