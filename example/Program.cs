// Starts the game at the Main scene and runs the commands read from standard input.
using System;

public static class Program
{
    public static void Main()
    {
        var host = new Host();
        host.Start();
        string line;
        while ((line = Console.ReadLine()) != null && host.Execute(line))
        {
        }
    }
}
