using System;
using UnityEngine;

/// <summary>Starts the game at the Main scene and runs one typed command a line, a frame after each.</summary>
static class Program
{
    static void Main()
    {
        Engine.sceneLoaded += name => Console.WriteLine("Scene " + name);
        Commands.Start();
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
            Commands.Run(line);
    }
}
