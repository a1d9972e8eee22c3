using System;

namespace Play
{
    /// <summary>dotnet run --project example/Play -- SCENE: loads SCENE, then runs the commands read from standard input.</summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Host host = new Host(Console.Out);
            host.Load(args.Length > 0 ? args[0] : "Title");
            string line;
            while ((line = Console.ReadLine()) != null) host.Run(line);
        }
    }
}
