using System;

/// <summary>
/// The engine's part: builds the scene named on the command line, then runs frames on the commands
/// typed on standard input, printing after each one what a player would see.
/// </summary>
static class Program
{
    static int Main(string[] args)
    {
        Scene scene = args.Length == 1 ? Scene.Load(args[0]) : null;
        if (scene == null)
        {
            Console.Error.WriteLine("usage: dotnet run --project example -- web|room|draw");
            return 2;
        }
        Console.WriteLine(scene.Describe());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Console.WriteLine(scene.Run(line));
        }
        return 0;
    }
}
