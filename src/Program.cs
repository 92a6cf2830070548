using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: Unity would load the game's scenes from its build; here they are built in code, in build order,
/// and the console player runs the game.
/// </summary>
public static class Program
{
    public static void Main()
    {
        SceneManager.AddToBuild("StartScene", StartScene.Build);
        SceneManager.AddToBuild("MainScene", MainScene.Build);
        SceneManager.LoadScene(0);
        ConsolePlayer.Run();
    }
}
