/*
 * Runs the text console for the game: it prints the first screen, then executes one command per
 * non-blank input line, echoing each with a > prefix, until the host quits or input ends.
 */
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        GameHost.Start();
        Console.WriteLine(GameHost.Look());
        string line;
        while (!GameHost.Quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0)
            {
                continue;
            }
            Console.WriteLine();
            Console.WriteLine("> " + line.Trim());
            string output = GameHost.Execute(line);
            if (output.Length > 0)
            {
                Console.WriteLine(output);
            }
        }
        return 0;
    }
}
