// Stand-in for the game's server: the players, bases and alliances it keeps, in memory only.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public class Player
    {
        public string id;
        public string name;
        public Dictionary<string, string> values = new Dictionary<string, string>();
        public string baseData = string.Empty;
        public string rooms = string.Empty;
        public string about = string.Empty;
        public string saveData = string.Empty;
        public string allianceId = string.Empty;
        public DateTime lastSeen = DateTime.UtcNow;
        public DateTime lastMining = DateTime.UtcNow;

        public string Value(string key, string missing = "0")
        {
            return values.TryGetValue(key, out string v) ? v : missing;
        }

        public double Number(string key)
        {
            return double.Parse(Value(key), System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public class Alliance
    {
        public string id;
        public string name;
        public string icon = "0";
        public string type = "invite";
        public string creator;
        public int league;
        public int finishLeague;
        public List<string> members = new List<string>();
        public List<string> invited = new List<string>();
        public List<string> battles = new List<string>();
    }

    public class Complaint
    {
        public string from;
        public string theme;
        public string message;
    }

    public class ServerState
    {
        public Dictionary<string, Player> players = new Dictionary<string, Player>();
        public Dictionary<string, Alliance> alliances = new Dictionary<string, Alliance>();
        public List<Complaint> complaints = new List<Complaint>();
        public List<string> servers = new List<string>();
        int nextPlayer = 1;

        public Player NewPlayer()
        {
            while (players.ContainsKey(nextPlayer.ToString()))
            {
                nextPlayer++;
            }
            Player p = new Player { id = (nextPlayer++).ToString() };
            p.name = "Player" + p.id;
            players[p.id] = p;
            return p;
        }

        public Player Get(string id)
        {
            if (!players.TryGetValue(id, out Player p))
            {
                throw new KeyNotFoundException("Unknown player: " + id);
            }
            return p;
        }

        public Alliance AllianceOf(Player p)
        {
            return alliances.TryGetValue(p.allianceId, out Alliance a) ? a : null;
        }

        public double AllianceInfo(Alliance a)
        {
            double sum = 0;
            foreach (string m in a.members)
            {
                sum += Get(m).Number("info");
            }
            return sum;
        }
    }
}
