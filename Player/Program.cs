using System;

namespace Player
{
    /// <summary>
    /// dotnet run --project Player -- [scene] [lessonID] [bundlePath], then one command a line.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Host.Start(args.Length > 0 ? args[0] : "LessonMenu", args.Length > 1 ? args[1] : "L1", args.Length > 2 ? args[2] : "Lesson1/lesson1");
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                string output = Host.Run(line);
                if (output.Length > 0) Console.WriteLine(output);
            }
            Host.Quit();
        }
    }
}
