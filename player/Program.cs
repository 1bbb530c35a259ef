// The host: registers the scenes, loads "LOGO" (or the scene named as the first argument) and runs typed commands until end of input, quit or Application.Quit.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Console.OutputEncoding = new UTF8Encoding(false);
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            var input = new StreamReader(Console.OpenStandardInput(), Encoding.UTF8);
            Scenes.Register();
            Engine.LoadScene(args.Length > 0 ? args[0] : "LOGO");
            Engine.Frame();
            string line;
            while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                Console.WriteLine(Shell.Execute(line));
                if (line == "quit") break;
            }
        }
    }
}
