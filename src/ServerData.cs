/*
 * Holds the server hosts and picks the game host through a helper object. CheckPing with a
 * callback stores the callback and, unless a ping object already exists, creates one named
 * ToMasterServer with ObjPing, given a primary and a backup address. ReturnValuePing finishes the
 * round: it writes the reported host into hosts[0], sets error for "Error" and invokes the stored
 * callback.
 */
using BaseSaveSystem;
using BaseSaveSystem.Class;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class ServerData : MonoBehaviour
{
    public static bool debug = false;

    public static int valueHost;

    public static string[] hosts = new string[] { "eu.game-server.example" };

    public static string hostLeaderboard = "leaderboard.game-server.example";

    // This key has to have the same value in the web service
    public static string secretKey = string.Empty;

    public static bool error = false;

    public static bool localhost = false;

    private static UnityAction eventFinish;
    private static List<Ping> pingToServers = new List<Ping>();

    private static int countHost;

    public static int attempt = 0;

    /// <summary>
    /// Set server host and leaderboard host
    /// </summary>

    public static void SetHost(string _host, string _leaderbord)
    {
        // Only the first host slot is replaced.
        hosts[0] = _host;
        hostLeaderboard = _leaderbord;
    }

    /// <summary>
    /// Check ping for master server
    /// </summary>
    public static void CheckPing(UnityAction _event)
    {
        if (debug)
        {
            Debug.Log("Start connect to master server");
        }

        eventFinish = _event;

        PingStart("https://master.game-server.example/MasterServer/servers.txt",
                                "https://backup.game-server.example/Server/servers.txt");
    }

    static GameObject obj;
    public static void CheckPing()
    {
        if (debug)
        {
            Debug.Log("Repeat connect to master server");
        }

        // Clearing obj lets PingStart create a fresh object; the callback from the earlier
        // CheckPing call is reused.
        obj = null;
        PingStart("https://master.game-server.example/MasterServer/servers.txt",
                                "https://backup.game-server.example/Server/servers.txt");
    }

    private static void PingStart(string url, string secondUrl)
    {
        // While obj is set, any further request is ignored.
        if (obj != null)
        {
            return;
        }

        obj = new GameObject("ToMasterServer");
        ObjPing objPing = obj.AddComponent<ObjPing>();

        objPing.Set(url, secondUrl);
    }

    public static void ReturnValuePing(string host)
    {
        if (debug)
        {
            Debug.Log("Finish server: " + host);
        }
        // After the flag is set, "Error" is still stored as the host.
        if (host == "Error") { error = true; }

        SetHost(host, hostLeaderboard);
        // eventFinish must have been set by CheckPing(UnityAction) before this runs.
        eventFinish.Invoke();
    }
}
