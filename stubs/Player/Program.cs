// The start: plays the part of the Unity player (not Unity). It registers the build-settings scene list,
// opens the first scene, runs frames in real time, and reads typed commands on standard input that stand in
// for the touch screen; `screen` prints a text dump standing in for the renderer.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--data") Application.dataPath = args[i + 1];
                else if (args[i] == "--persistent") Application.persistentDataPath = args[i + 1];
            }
            var commands = new BlockingCollection<string>();
            var reader = new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null) commands.Add(line);
                commands.Add("quit");
            }) { IsBackground = true };
            reader.Start();

            Scenes.Register();
            Scenes.Open(Scenes.First);

            var clock = Stopwatch.StartNew();
            double last = 0, waitUntil = 0;
            while (true)
            {
                double now = clock.Elapsed.TotalSeconds;
                Host.Step((float)Math.Min(now - last, 0.1));
                last = now;
                if (now >= waitUntil && commands.TryTake(out var command))
                {
                    Console.WriteLine("> " + command);
                    var wait = Commands.Run(command);
                    if (wait < 0) break;
                    waitUntil = clock.Elapsed.TotalSeconds + wait;
                }
                Thread.Sleep(1000 / 30);
            }
            Application.Quit();
            return 0;
        }
    }
}
