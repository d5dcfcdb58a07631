// The example plays the host's part of the game: it starts at IntroScene, then reads commands, one
// a line, from standard input (see README.md).
using System;

public static class Program
{
    public static void Main()
    {
        Host host = new Host(Console.Out);
        host.Load("IntroScene");
        string line;
        while (!host.Quit && (line = Console.ReadLine()) != null)
            host.Execute(line);
    }
}
