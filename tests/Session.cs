using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example's host afresh, with saved files in a folder of its own.
public abstract class Session : IDisposable
{
    protected readonly string saves = Directory.CreateTempSubdirectory().FullName;

    protected Session()
    {
        Application.persistentDataPath = saves;
        UnityEngine.Random.InitState(3);
        Host.Start();
    }

    public void Dispose() => Directory.Delete(saves, true);

    // Runs the commands as the example does and returns what the last one printed.
    protected static string Do(params string[] commands)
    {
        string output = "";
        foreach (string command in commands)
            output = Host.Command(command);
        return output;
    }

    protected static T One<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>().Single();

    protected static T Get<T>(string name) => Host.Find(name).GetComponent<T>();

    protected static void StartGame(string mode, params (string name, bool human)[] players)
    {
        for (int i = 1; i < players.Length; i++)
            Do("click AddPlayer");
        for (int i = 0; i < players.Length; i++)
            Do($"type Name#{i + 1} {players[i].name}", players[i].human ? "wait 1" : $"choose Type#{i + 1} 1");
        Do("click " + mode, "wait 2");
    }
}
