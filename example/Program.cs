// The start: the menu scene "Scene_0" loads on the data folder (args[0], default ./example-data), the player loop
// runs a few seconds, and what the game did is printed.
using System;
using System.Collections.Generic;
using System.IO;
using BaseSaveSystem;
using BaseSaveSystem.Class;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            TextWriter console = Console.Out;
            Console.SetOut(TextWriter.Null);

            Scene.Start(args.Length > 0 ? args[0] : "example-data");
            bool later = PlayerSave.GetInt("LoadBaseStart", false) == 1;
            Scene.BuildMenuScene();
            PlayerLoop.Run(5f);

            List<string> lines = new List<string>();
            lines.Add("data folder: " + Application.persistentDataPath);
            lines.Add(later ? "later launch: LoadBaseStart 1, the base loaded through LoadAsync from ProfileBase.cloudData" : "first launch: LoadBaseStart 0, the base saved and loaded back from the file");
            lines.Add("saveBase.dat: " + (File.Exists(BaseSaveFile.saveFile) ? new FileInfo(BaseSaveFile.saveFile).Length + " bytes" : "missing"));
            foreach (ObjBase obj in BaseSaveControl.instance.objsBase)
            {
                lines.Add("object: " + obj.name + ", id " + obj.id + ", at " + obj.transform.position);
            }
            lines.Add("room scenes loaded: " + string.Join(", ", SceneManager.loadedScenes));
            lines.Add("Rooms(): " + ControlGame.instance.Rooms());
            lines.Add("AboutBase(): " + ControlGame.instance.AboutBase());
            lines.Add("crypto: " + Scene.Get<Text>(UIMenu.instance, "cryptoText").text);
            lines.Add("gold: " + Scene.Get<Text>(UIMenu.instance, "goldText").text);
            lines.Add("level: " + UIMenu.instance.lvlPlayerText.text + " (" + UIMenu.instance.poitnLvlPlayerText.text + ")");
            lock (Scene.server.state)
            {
                foreach (GameServer.Player player in Scene.server.state.players.Values)
                {
                    if (player.baseData != string.Empty)
                    {
                        lines.Add("base of player " + player.id + " on the server stand-in: rooms " + player.rooms + ", about " + player.about);
                    }
                }
            }
            lines.Add("menu screen on: " + ControlGame.menu.activeSelf);
            lines.Add("loading canvas hidden: " + !ControlGame.canvasLoadLevel.activeSelf);
            foreach (string log in Debug.logs)
            {
                if (log.Contains("Exception"))
                {
                    lines.Add("error: " + log);
                }
            }
            Scene.Stop();

            Console.SetOut(console);
            foreach (string line in lines)
            {
                Console.WriteLine(line);
            }
        }
    }
}
