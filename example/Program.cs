// The host example: does Unity's part around the game's scripts. It opens a scene (default 0), then reads
// the player's commands, one a line, until `quit`, the end of the input, or the game quitting.
using System;
using StandIn;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        Host.Open(args.Length > 0 ? int.Parse(args[0]) : 0);
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try { Commands.Execute(line); }
            catch (Exception e) { Console.WriteLine("cannot do \"" + line + "\": " + e.Message); }
        }
    }
}
