// The start: plays the host's part for the game's scripts, reading one command a line.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Game.Start(args.Contains("fighters"));
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Game.Command(line);
        }
    }
}
