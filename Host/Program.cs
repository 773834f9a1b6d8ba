using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    // The console host: does Unity's part. Loads a scene, runs its first frame,
    // then runs one command a line from standard input until "quit" or the end of input.
    public static class Program
    {
        public static int Main(string[] args)
        {
            string sceneName = args.Length > 0 ? args[0] : "GamePlay";
            SceneManager.Register("GamePlay", GamePlay_Scene.Load);
            SceneManager.Register("SoftMask", SoftMaskScene.Load);
            if (sceneName != "GamePlay" && sceneName != "SoftMask")
            {
                Console.WriteLine("unknown scene " + sceneName + " (scenes: GamePlay, SoftMask)");
                return 1;
            }

            Commands commands = new Commands();
            Console.WriteLine("loading scene " + sceneName);
            commands.Guard(() =>
            {
                SceneManager.LoadScene(sceneName);
                Player.Frame();
            });

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0)
                {
                    continue;
                }

                Console.WriteLine("> " + line);
                if (line == "quit")
                {
                    break;
                }

                commands.Guard(() => commands.Run(line));
            }

            return 0;
        }
    }
}
