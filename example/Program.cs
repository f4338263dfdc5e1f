using System;
using UnityEngine;

/// <summary>
/// Starts the game at build index 0 and takes one command a line: click NAME, key escape, wait S,
/// load N, show. "ai" or "multi" stands in for the mode-selection screen; --seed N repeats a run.
/// </summary>
public static class Program {

    public static int Main(string[] args) {
        if (args.Length == 0 || (args[0] != "ai" && args[0] != "multi")) {
            Console.Error.WriteLine("usage: Example ai|multi [--seed N]");
            return 2;
        }
        AppController_BackGammon.gamePlayMode = args[0] == "ai" ? AppController_BackGammon.PlayMode.AI : AppController_BackGammon.PlayMode.MULTI_PLAYER;
        int seedIndex = Array.IndexOf(args, "--seed");
        if (seedIndex > 0 && seedIndex + 1 < args.Length) {
            UnityEngine.Random.InitState(int.Parse(args[seedIndex + 1]));
        }

        bool quit = false;
        Application.quitting += () => quit = true;
        Scenes.Register();
        EngineHost.Load(0);

        string line;
        while (!quit && (line = Console.ReadLine()) != null) {
            Console.Write(Scenes.Command(line));
        }
        return 0;
    }
}
