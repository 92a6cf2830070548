using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Newtonsoft.Json;

/// <summary>
/// Runs the game as the README starts it, types console commands into it and returns all it printed.
/// Each game keeps its save under its own data folder.
/// </summary>
public static class GameProcess
{
    public static string NewDataPath()
    {
        // The "N" format is 32 hex digits with no dashes, so every game gets a folder of its own.
        // The folders are left behind after the run.
        string path = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(path);
        return path;
    }

    public static string Play(string dataPath, params string[] commands)
    {
        // Without GAME_SERVER_URL the game is pointed at a loopback address on port 9.
        return PlayOn(Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:9", dataPath, commands);
    }

    /// <summary>Plays with the game's server at this address.</summary>
    public static string PlayOn(string serverUrl, string dataPath, params string[] commands)
    {
        var psi = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = AppContext.BaseDirectory
        };
        psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Game.dll"));
        psi.Environment["GAME_DATA_PATH"] = dataPath;
        psi.Environment["GAME_SERVER_URL"] = serverUrl;
        // A fixed seed repeats the random rolls each run, which the exact drop and damage asserts
        // rely on.
        psi.Environment["GAME_RANDOM_SEED"] = "7";
        using (Process p = Process.Start(psi))
        {
            // Stderr is drained while stdout is read, so a full stderr pipe cannot stall the game
            // and hang ReadToEnd.
            var errors = p.StandardError.ReadToEndAsync();
            foreach (string command in commands) p.StandardInput.WriteLine(command);
            // quit and then closing stdin end the game, so ReadToEnd returns.
            p.StandardInput.WriteLine("quit");
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            // Errors are appended after the whole output, so LastShow and Shows still see any
            // error text.
            return output + errors.Result;
        }
    }

    /// <summary>A new game for a player with this name; then the commands, in the main scene.</summary>
    public static string NewGame(string dataPath, params string[] commands)
    {
        // The short wait lets the main scene load before the test's own commands.
        var all = new List<string> { "click StartBtn", "type NameInput 小明", "click NextBtn", "wait 0.2" };
        all.AddRange(commands);
        return Play(dataPath, all.ToArray());
    }

    /// <summary>Continues the saved game; then the commands, in the main scene.</summary>
    public static string Continue(string dataPath, params string[] commands)
    {
        var all = new List<string> { "click StartBtn", "wait 0.2" };
        all.AddRange(commands);
        return Play(dataPath, all.ToArray());
    }

    /// <summary>A saved file of the game, decrypted and read as T.</summary>
    public static T Read<T>(string dataPath, string file)
    {
        string text = File.ReadAllText(Path.Combine(dataPath, file));
        return JsonConvert.DeserializeObject<T>(SecurityHelper.AESDecrypt(text, Content.KEY));
    }

    /// <summary>Changes a saved file of the game, as a later start reads it.</summary>
    public static void Edit<T>(string dataPath, string file, Action<T> change)
    {
        T value = Read<T>(dataPath, file);
        change(value);
        File.WriteAllText(Path.Combine(dataPath, file), SecurityHelper.AESEncrypt(JsonConvert.SerializeObject(value), Content.KEY));
    }

    /// <summary>A saved game of a new player, changed as the test needs.</summary>
    public static string SavedPlayer(Action<PlayerDataEntity> change)
    {
        string dataPath = NewDataPath();
        // A new game with no commands only creates the save files that Edit changes.
        NewGame(dataPath);
        Edit(dataPath, "Player/Player.json", change);
        return dataPath;
    }

    /// <summary>What the last `show` before the end printed.</summary>
    public static string LastShow(string output)
    {
        int at = output.LastIndexOf("> show", StringComparison.Ordinal);
        // The text starts at the "> show" line itself; with no show at all it is empty.
        return at < 0 ? "" : output.Substring(at);
    }
}
