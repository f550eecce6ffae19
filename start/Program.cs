// The start program: builds the scene and runs the engine stand-in's host loop on the commands of standard input,
// or of the file given as the argument (see README).
using System;
using System.IO;

public static class Program
{
    public static void Main(string[] args)
    {
        StandIn.Host.Reset();
        StartScene.Build();
        using (TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In)
            StandIn.Host.Run(input, Console.Out);
    }
}
