// Stand-in for the game's HTTP server: answers the /Replica/...php? requests the game sends, from the state it keeps
// in memory, on 127.0.0.1 only. Not the real server.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using LitJson;

namespace GameServer
{
    public class Server
    {
        public ServerState state = new ServerState();
        int port;
        string secretKey;
        HttpListener listener;

        public Server(string secretKey = "")
        {
            this.secretKey = secretKey;
        }

        public string Address
        {
            get { return "127.0.0.1:" + port; }
        }

        public void Start()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            state.servers.Add(Address);
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        void Loop()
        {
            while (listener.IsListening)
            {
                try
                {
                    Serve(listener.GetContext());
                }
                catch (Exception)
                {
                }
            }
        }

        void Serve(HttpListenerContext context)
        {
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = pair.Split('=', 2);
                form[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : string.Empty;
            }
            string answer;
            int status = 200;
            lock (state)
            {
                try
                {
                    answer = Answer(context.Request.Url.AbsolutePath, form);
                }
                catch (Exception e)
                {
                    answer = e.Message;
                    status = e is KeyNotFoundException ? 404 : 500;
                }
            }
            if (answer == null)
            {
                answer = "Not found";
                status = 404;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.StatusCode = status;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        static string F(Dictionary<string, string> form, string key)
        {
            return form.TryGetValue(key, out string v) ? v : string.Empty;
        }

        static string Md5(string s)
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(s))).ToLowerInvariant();
        }

        static string Num(double d)
        {
            return d.ToString(CultureInfo.InvariantCulture);
        }

        static JsonData Check(bool ok)
        {
            JsonData jd = new JsonData();
            jd["check"] = ok ? "true" : "false";
            return jd;
        }

        bool HashOk(Dictionary<string, string> form)
        {
            return F(form, "Hash") == Md5(F(form, "Data") + secretKey);
        }

        string Answer(string path, Dictionary<string, string> form)
        {
            if (path.EndsWith("/servers.txt"))
            {
                return string.Join("\n", state.servers);
            }
            if (path == "/Replica/Profile/getAllData.php" && F(form, "idPlayer") == string.Empty)
            {
                return AllData(state.NewPlayer());
            }
            Player p = form.ContainsKey("idPlayer") ? state.Get(F(form, "idPlayer")) : null;
            switch (path)
            {
                case "/Replica/Check/checkInternet.php":
                    return "ok";
                case "/Replica/Value/setValue.php":
                case "/Replica/Value/addValue.php":
                    return SetValues(p, form, path.EndsWith("addValue.php"));
                case "/Replica/Mining/getMining.php":
                case "/Replica/Mining/setMining.php":
                    return Mining(p, form, path.EndsWith("setMining.php"));
                case "/Replica/ServerTime/setTime.php":
                    return Timer(p, form);
                case "/Replica/Chat/setComplaint.php":
                    state.complaints.Add(new Complaint { from = F(form, "From"), theme = F(form, "Theme"), message = F(form, "Message") });
                    return "ok";
                case "/Replica/Base/setBase.php":
                    if (!HashOk(form))
                    {
                        return "Error hash";
                    }
                    p.baseData = F(form, "Data");
                    p.rooms = F(form, "Rooms");
                    p.about = F(form, "About");
                    return "ok";
                case "/Replica/Base/getBase.php":
                    Player owner = state.Get(F(form, "id"));
                    if (owner.baseData == string.Empty)
                    {
                        throw new KeyNotFoundException("No base: " + owner.id);
                    }
                    return owner.baseData;
                case "/Replica/Player/setSave.php":
                    if (!HashOk(form))
                    {
                        return "Error hash";
                    }
                    p.saveData = F(form, "Data");
                    return "ok";
                case "/Replica/Player/getSave.php":
                    return p.saveData;
                case "/Replica/Find/getEnemy.php":
                    return FindEnemy(p, form);
                case "/Replica/Profile/getAllData.php":
                    return AllData(p);
                case "/Replica/Profile/getMore.php":
                    return More(p);
            }
            return AllianceAnswer(path, p, form) ?? LeagueAnswer(path, p, form);
        }

        string SetValues(Player p, Dictionary<string, string> form, bool add)
        {
            if (!HashOk(form))
            {
                return "Error hash";
            }
            foreach (string pair in F(form, "Data").Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] nv = pair.Split(',', 2);
                string value = nv.Length > 1 ? nv[1] : string.Empty;
                if (add)
                {
                    value = Num(p.Number(nv[0]) + double.Parse(value, CultureInfo.InvariantCulture));
                }
                p.values[nv[0]] = value;
            }
            return "ok";
        }

        string Mining(Player p, Dictionary<string, string> form, bool take)
        {
            int level = int.Parse(F(form, "Level") == string.Empty ? "0" : F(form, "Level"), CultureInfo.InvariantCulture);
            double seconds = (DateTime.UtcNow - p.lastMining).TotalSeconds;
            double crypto = Math.Floor(seconds * 0.08 * (level + 1));
            double info = Math.Floor(seconds * 0.032 * (level + 1));
            JsonData jd = new JsonData();
            if (take)
            {
                p.values["crypto"] = Num(p.Number("crypto") + crypto);
                p.values["info"] = Num(p.Number("info") + info);
                p.lastMining = DateTime.UtcNow;
                jd["crypto"] = p.Value("crypto");
                jd["info"] = p.Value("info");
            }
            else
            {
                jd["crypto"] = Num(crypto);
                jd["info"] = Num(info);
            }
            return jd.ToJson();
        }

        string Timer(Player p, Dictionary<string, string> form)
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            long finish = now + (long)(double.Parse(F(form, "Minutes"), CultureInfo.InvariantCulture) * 60);
            p.values[F(form, "Type")] = finish.ToString(CultureInfo.InvariantCulture);
            JsonData jd = new JsonData();
            jd["check"] = finish.ToString(CultureInfo.InvariantCulture);
            return jd.ToJson();
        }

        string FindEnemy(Player p, Dictionary<string, string> form)
        {
            double level = double.Parse(F(form, "Level") == string.Empty ? "0" : F(form, "Level"), CultureInfo.InvariantCulture);
            Player enemy = state.players.Values.Where(o => o != p && o.baseData != string.Empty)
                .OrderBy(o => Math.Abs(o.Number("Level") - level)).FirstOrDefault();
            JsonData jd = new JsonData();
            jd["id"] = enemy == null ? string.Empty : enemy.id;
            jd["scene"] = enemy == null ? "0" : enemy.Value("scene");
            return jd.ToJson();
        }

        string AllData(Player p)
        {
            Alliance a = state.AllianceOf(p);
            p.lastSeen = DateTime.UtcNow;
            JsonData jd = new JsonData();
            jd["id"] = p.id;
            jd["name"] = p.name;
            jd["score"] = p.Value("score");
            jd["crypto"] = p.Value("crypto");
            jd["gold"] = p.Value("gold");
            jd["info"] = p.Value("info");
            jd["id_alliance"] = p.allianceId;
            jd["type_alliance"] = a == null ? string.Empty : a.type;
            jd["creator_alliance"] = a == null ? string.Empty : a.creator;
            jd["battle"] = p.Value("Batlle");
            jd["beginner"] = p.Value("beginner");
            jd["percent_battle"] = p.Value("percent_battle");
            jd["place_alliance"] = p.Value("PlaceAlliance");
            jd["pl_league"] = p.Value("league");
            jd["pl_division"] = p.Value("division", "1");
            jd["pl_finish_league"] = p.Value("p_finish_league");
            jd["alliance"] = new JsonData();
            jd["alliance"]["finish_league"] = a == null ? 0 : a.finishLeague;
            jd["alliance"]["count_player"] = a == null ? 0 : a.members.Count;
            return jd.ToJson();
        }

        int Place(Player p, string key)
        {
            return state.players.Values.Count(o => o.Number(key) > p.Number(key)) + 1;
        }

        string More(Player p)
        {
            Alliance a = state.AllianceOf(p);
            JsonData jd = new JsonData();
            jd["level"] = p.Value("Level");
            jd["name"] = p.name;
            jd["sum_info"] = p.Value("info");
            jd["place_info"] = Place(p, "info").ToString();
            jd["place_shadow"] = Place(p, "score").ToString();
            jd["name_alliance"] = a == null ? "not_all" : a.name;
            jd["id_alliance"] = p.allianceId;
            jd["icon_alliance"] = a == null ? "0" : a.icon;
            jd["status"] = (DateTime.UtcNow - p.lastSeen).TotalMinutes < 5 ? "1" : "0";
            jd["country"] = p.Value("country", "en");
            jd["scene"] = p.Value("scene");
            jd["rang"] = p.Value("league");
            jd["icon"] = p.Value("icon");
            return jd.ToJson();
        }

        string AllianceAnswer(string path, Player p, Dictionary<string, string> form)
        {
            state.alliances.TryGetValue(F(form, "idAlliance"), out Alliance a);
            JsonData jd = new JsonData();
            jd.SetJsonType(JsonType.Array);
            switch (path)
            {
                case "/Replica/Alliance/getMyInvite.php":
                    foreach (Alliance invite in state.alliances.Values.Where(o => o.invited.Contains(p.id)))
                    {
                        JsonData row = new JsonData();
                        row["id"] = invite.id;
                        row["icon"] = invite.icon;
                        row["name"] = invite.name;
                        jd.Add(row);
                    }
                    return jd.ToJson();
                case "/Replica/Alliance/getListIdAlliance.php":
                    foreach (string id in a == null ? new List<string>() : a.invited)
                    {
                        jd.Add(id);
                    }
                    return jd.ToJson();
                case "/Replica/Alliance/setInvite.php":
                    if (a == null || a.invited.Contains(p.id) || a.members.Contains(p.id))
                    {
                        return Check(false).ToJson();
                    }
                    a.invited.Add(p.id);
                    return Check(true).ToJson();
                case "/Replica/Alliance/removeInvite.php":
                    return a != null && a.invited.Remove(p.id) ? "ok" : "no invite";
                case "/Replica/Alliance/joinAlliance.php":
                    if (a == null || p.allianceId == a.id)
                    {
                        return Check(false).ToJson();
                    }
                    state.AllianceOf(p)?.members.Remove(p.id);
                    a.invited.Remove(p.id);
                    a.members.Add(p.id);
                    p.allianceId = a.id;
                    jd = Check(true);
                    jd["id_alliance"] = a.id;
                    jd["type_alliance"] = a.type;
                    jd["creator_alliance"] = a.creator;
                    return jd.ToJson();
                case "/Replica/Alliance/leaveAlliance.php":
                    if (a == null || p.allianceId != a.id)
                    {
                        return Check(false).ToJson();
                    }
                    a.members.Remove(p.id);
                    p.allianceId = string.Empty;
                    return Check(true).ToJson();
                case "/Replica/Alliance/getMoreAlliance.php":
                    if (a == null)
                    {
                        return Check(false).ToJson();
                    }
                    jd = new JsonData();
                    jd["name"] = a.name;
                    jd["count_player"] = a.members.Count;
                    jd["icon"] = a.icon;
                    return jd.ToJson();
            }
            return null;
        }

        static JsonData Row(int place, string name, string info, string id, string icon)
        {
            JsonData row = new JsonData();
            row["place"] = place;
            row["name"] = name;
            row["ls_info"] = info;
            row["id"] = id;
            row["icon"] = icon;
            return row;
        }

        string LeagueAnswer(string path, Player p, Dictionary<string, string> form)
        {
            JsonData jd = new JsonData();
            JsonData data = new JsonData();
            data.SetJsonType(JsonType.Array);
            switch (path)
            {
                case "/Replica/League/setPlayerToLeague.php":
                    p.values["InLeague"] = "1";
                    return "ok";
                case "/Replica/League/getPlayerLeague.php":
                    int place = 1;
                    foreach (Player o in state.players.Values.Where(o => o.Value("InLeague") == "1").OrderByDescending(o => o.Number("info")))
                    {
                        data.Add(Row(place++, o.name, o.Value("info"), o.id, o.Value("icon")));
                    }
                    jd["id_league"] = (int)p.Number("league");
                    jd["p_division"] = p.Value("division", "1");
                    jd["data"] = data;
                    return jd.ToJson();
                case "/Replica/League/getAllianceLeague.php":
                    state.alliances.TryGetValue(F(form, "idAlliance"), out Alliance mine);
                    int rank = 1;
                    foreach (Alliance a in state.alliances.Values.OrderByDescending(o => state.AllianceInfo(o)))
                    {
                        data.Add(Row(rank++, a.name, Num(state.AllianceInfo(a)), a.id, a.icon));
                    }
                    jd["id_league"] = mine == null ? 0 : mine.league;
                    jd["data"] = data;
                    return jd.ToJson();
                case "/Replica/League/getBatlle.php":
                    return Battle(p, form);
            }
            return null;
        }

        string Battle(Player p, Dictionary<string, string> form)
        {
            state.alliances.TryGetValue(F(form, "idAlliance"), out Alliance mine);
            Alliance enemy = state.alliances.Values.FirstOrDefault(o => o != mine);
            JsonData jd = new JsonData();
            jd["my_name"] = mine == null ? string.Empty : mine.name;
            jd["enemy_name"] = enemy == null ? string.Empty : enemy.name;
            jd["my_info"] = mine == null ? 0 : (int)state.AllianceInfo(mine);
            jd["enemy_info"] = enemy == null ? 0 : (int)state.AllianceInfo(enemy);
            jd["my_icon"] = mine == null ? "0" : mine.icon;
            jd["enemy_icon"] = enemy == null ? "0" : enemy.icon;
            jd["enemy_id"] = enemy == null ? "0" : enemy.id;
            JsonData players = new JsonData();
            players.SetJsonType(JsonType.Array);
            int place = 1;
            foreach (Player m in (mine == null ? new List<string> { p.id } : mine.members).Select(id => state.Get(id)).OrderByDescending(o => o.Number("info")))
            {
                JsonData row = new JsonData();
                row["place"] = place++;
                row["name"] = m.name;
                row["info"] = m.Value("info");
                row["id"] = m.id;
                row["icon_player"] = m.Value("icon");
                row["status_alliance"] = mine != null && mine.creator == m.id ? "creator" : "member";
                players.Add(row);
            }
            jd["my_players"] = players;
            JsonData list = new JsonData();
            list.SetJsonType(JsonType.Array);
            foreach (string b in mine == null ? new List<string>() : mine.battles)
            {
                list.Add(b);
            }
            jd["list_battle"] = list;
            return jd.ToJson();
        }
    }
}
