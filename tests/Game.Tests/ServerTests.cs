/*
 * Exercises the game client's networked features end to end against a test server whose state
 * lives in this process, started in a separate temp folder for each test. Each test calls Launch
 * to start the server and menu scene. It then seeds or edits server players and alliances through
 * Seed or by changing State directly under its lock. Next it drives UI components and pumps
 * PlayerLoop until the expected state appears, or the timeout fails the assertion. Reload fetches
 * the player's data again after server edits, Value reads server values back, and Dispose stops
 * the scene and deletes the folder.
 */
using System;
using System.IO;
using System.Linq;
using NetworkAsync.Alliance;
using NetworkAsync.Leaderboard;
using NetworkAsync.League;
using NetworkAsync.Profile;
using NetworkAsync.ServerTime;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Alliance = NetworkAsync.Alliance.Alliance;
using Player = GameServer.Player;
using static Example.Scene;
using Scene = Example.Scene;

/// <summary>
/// xUnit builds a new instance for each test, so every test gets its own folder name and its own
/// Dispose call.
/// </summary>
public class ServerTests : IDisposable
{
    /// <summary>
    /// The GUID in format "N" gives 32 hex digits without hyphens, so repeated runs get distinct
    /// data folders.
    /// </summary>
    readonly string folder = Path.Combine(Path.GetTempPath(), "server-tests-" + Guid.NewGuid().ToString("N"));

    public void Dispose()
    {
        // Stop runs before the delete so the folder is no longer in use when it is removed
        // recursively with everything in it.
        Scene.Stop();
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// Live server-side data; Seed, Value and the direct edits below all lock this object while
    /// touching it.
    /// </summary>
    static GameServer.ServerState State
    {
        get { return Scene.server.state; }
    }

    /// <summary>
    /// The local player's ID as saved by the client, used as the key of that player's server
    /// record.
    /// </summary>
    static string Me
    {
        get { return PlayerSave.GetString("PlayerID", false); }
    }

    /// <summary>
    /// Starts the server and menu scene and resets static alliance state kept from earlier tests:
    /// the invited ID list and the alliance award. It fails unless the first server load finishes
    /// and the loading canvas hides within 10 seconds.
    /// </summary>
    void Launch()
    {
        Scene.Start(folder);
        Alliance.listIdAlliance.Clear();
        LeagueUI.awardAlliance = 0;
        Scene.BuildMenuScene();
        Assert.True(PlayerLoop.RunUntil(() => ControlGame.instance.loadServer && !ControlGame.canvasLoadLevel.activeSelf, 10f));
    }

    /// <summary>
    /// Creates or updates a server player; an existing record keeps its other values. Values are
    /// read as key, value pairs, so "info", "40" sets info to 40, and an odd count throws on the
    /// missing value.
    /// </summary>
    static Player Seed(string id, string name, string allianceId = "", params string[] values)
    {
        lock (State)
        {
            // Returns the held player, or stores a new one under the ID and uses that.
            Player p = State.players.TryGetValue(id, out Player held) ? held : State.players[id] = new Player { id = id };
            p.name = name;
            p.allianceId = allianceId;
            for (int i = 0; i < values.Length; i += 2)
            {
                p.values[values[i]] = values[i + 1];
            }
            if (allianceId != string.Empty)
            {
                // TryAdd leaves an existing alliance untouched, so only the first player seeded
                // into it becomes creator, named "Alliance" plus the ID; later seeds only add
                // members.
                State.alliances.TryAdd(allianceId, new GameServer.Alliance { id = allianceId, name = "Alliance" + allianceId, creator = id });
                State.alliances[allianceId].members.Add(id);
            }
            return p;
        }
    }

    /// <summary>
    /// Reads a server value for a player, giving an empty string when the key is absent.
    /// </summary>
    static string Value(string id, string key)
    {
        lock (State)
        {
            return State.Get(id).Value(key, string.Empty);
        }
    }

    /// <summary>
    /// Clearing loadServer first makes the wait below pass only when the new GetAllData request
    /// completes, not on the flag left by an earlier load.
    /// </summary>
    static void Reload()
    {
        ControlGame.instance.loadServer = false;
        ProfilePlayer.GetAllData();
        Assert.True(PlayerLoop.RunUntil(() => ControlGame.instance.loadServer, 10f));
    }

    [Fact]
    public void Mining()
    {
        Launch();
        // Base level from the save system; the backdated mining time below is divided by level +
        // 1.
        int level = (int)BaseSaveSystem.BaseSaveControl.GetParam("0")[2];
        lock (State)
        {
            // At level 0 this is 3125.5 seconds ago, at level 4 it is 625.1 seconds ago. The bars
            // then expect a quarter of the 1000 crypto cap and a fifth of the 500 info cap.
            State.Get(Me).lastMining = DateTime.UtcNow.AddSeconds(-3125.5 / (level + 1));
        }
        MiningCrypto.instance.Open();
        GameObject panel = Get<GameObject>(MiningCrypto.instance, "panelMining");
        Assert.True(PlayerLoop.RunUntil(() => panel.activeSelf, 10f));

        Assert.Equal(0.25f, Get<Image>(MiningCrypto.instance, "imgMining").fillAmount, 3);
        Assert.Equal(0.2f, Get<Image>(MiningCrypto.instance, "infoMining").fillAmount, 3);
        Assert.Equal("250 / 1000", Get<Text>(MiningCrypto.instance, "_text").text);
        Assert.Equal("100 / 500", Get<Text>(MiningCrypto.instance, "_textInfo").text);

        // Collecting moves the mined amounts into local encrypted storage and statistics, and
        // writes the crypto total to the server record.
        MiningCrypto.instance.Take();
        Assert.True(PlayerLoop.RunUntil(() => EncriptValue.GetInt("Crypto") == 250, 10f));
        Assert.Equal(100, EncriptValue.GetDouble("InfoEncripted"));
        Assert.Equal(100, PlayerSave.GetInt("Statistic_MinedInfo"));
        Assert.Equal("250", Value(Me, "crypto"));

        GameObject take = Get<GameObject>(MiningCrypto.instance, "buttonTake");
        // Puts non-numeric text in the server crypto value so the next collection takes the
        // failing path.
        Seed(Me, "Me", "", "crypto", "broken");
        MiningCrypto.instance.Take();
        // The take button hides while the request runs and must return afterwards with the loading
        // image off.
        Assert.True(PlayerLoop.RunUntil(() => !take.activeSelf, 10f));
        Assert.True(PlayerLoop.RunUntil(() => take.activeSelf, 10f));
        Assert.False(Get<GameObject>(MiningCrypto.instance, "imgLoad").activeSelf);
    }

    /// <summary>
    /// Collects list rows under parentList, inactive ones included, skipping entries that compare
    /// equal to null.
    /// </summary>
    static T[] Rows<T>(LeagueUI league) where T : Component
    {
        return Get<RectTransform>(league, "parentList").GetComponentsInChildren<T>(true).Where(r => r != null).ToArray();
    }

    [Fact]
    public void League()
    {
        Launch();
        // Level 5 is enough to see the player league; later it drops to 4 to check the gate.
        PlayerSave.SetInt("LevelPlayer", 5);
        for (int i = 1; i <= 4; i++)
        {
            // Rivals get info 100, 200, 300 and 400, all in the same league.
            Seed("p" + i, "Rival" + i, "", "InLeague", "1", "info", (100 * i).ToString());
        }
        Seed(Me, "Me", "", "InLeague", "1", "info", "250");
        LeagueUI league = LeagueUI.instance;

        league.Open();
        Assert.True(PlayerLoop.RunUntil(() => Get<GameObject>(league, "panel").activeSelf, 10f));

        PanelRank[] rows = Rows<PanelRank>(league);
        // Rows sort by info, highest first: 400, 300, Me with 250, 200, 100.
        Assert.Equal(new[] { "Rival4", "Rival3", "Me", "Rival2", "Rival1" }, rows.Select(r => Get<Text>(r, "namePlayer").text));
        // The local player's row, third here, is highlighted green.
        Assert.Equal(Color.green, rows[2].GetComponent<Image>().color);
        PanelPlace[] awards = Rows<PanelPlace>(league);
        Assert.Equal(new[] { "2000", "1000" }, awards.Select(a => Get<Text>(a, "crypto").text));

        PlayerSave.SetInt("LevelPlayer", 4);
        league.Open();
        Assert.True(PlayerLoop.RunUntil(() => Get<GameObject>(league, "panel").activeSelf, 10f));
        // Below level 5 the division label shows the needed level instead.
        Assert.Equal(LocalizationManager.GetWord("NeedLevel") + " 5", Get<Text>(league, "textPLDivison").text);
    }

    [Fact]
    public void LeagueAllianceAndBattle()
    {
        Launch();
        // A1 totals 30 + 90 = 120 info, against 50 for A2.
        Seed(Me, "Me", "A1", "info", "30");
        Seed("p1", "Mate", "A1", "info", "90");
        Seed("p2", "Enemy", "A2", "info", "50");
        lock (State)
        {
            State.alliances["A1"].league = 4;
            // Battle history for A1: "1" and "-1" appear below as a win, then a loss.
            State.alliances["A1"].battles.AddRange(new[] { "1", "-1" });
        }
        Reload();
        LeagueUI league = LeagueUI.instance;

        league.OpenAlliance();
        Assert.True(PlayerLoop.RunUntil(() => Get<GameObject>(league, "panel").activeSelf, 10f));
        PanelRank[] rows = Rows<PanelRank>(league);
        Assert.Equal(new[] { "AllianceA1", "AllianceA2" }, rows.Select(r => Get<Text>(r, "namePlayer").text));
        Assert.Equal(Color.green, rows[0].GetComponent<Image>().color);
        // imgAllianceLeague is indexed by league number, so index 4 matches league = 4.
        Assert.True(Get<GameObject[]>(league, "imgAllianceLeague")[4].activeSelf);

        league.OpenBatlle();
        Assert.True(PlayerLoop.RunUntil(() => Get<GameObject>(league, "panel").activeSelf, 10f));
        Assert.True(Get<GameObject>(league, "panelBatlle").activeSelf);
        // Battle header: both alliance names, then their summed info.
        Assert.Equal(new[] { "AllianceA1", "AllianceA2", "120", "50" }, Get<Text[]>(league, "dataBatlle").Select(t => t.text));
        Assert.Equal(new[] { "Mate", "Me" }, Rows<PanelRank>(league).Select(r => Get<Text>(r, "namePlayer").text));
        // Me's share of the alliance total is 30 / 120 = 25 %, formatted with the current culture
        // as the UI does.
        Assert.Equal(25.ToString("F1") + " %", Get<Text>(league, "yourContribution").text);
        Assert.Equal("1250", Get<Text>(league, "yourAwardCrypto").text);
        GameObject[] winLose = Get<GameObject[]>(league, "winLose");
        // Each visible result slot gives W or L from whichever child is active, in history order.
        Assert.Equal(new[] { "W", "L" }, winLose.Where(w => w.activeSelf).Select(w => (w.transform.Find("Win").gameObject.activeSelf ? "W" : "") + (w.transform.Find("Lose").gameObject.activeSelf ? "L" : "")));
    }

    [Fact]
    public void LeagueAndBattleAwardsPaidOnce()
    {
        Launch();
        Seed(Me, "Me", "A1", "Batlle", "1", "percent_battle", "50", "p_finish_league", "2", "league", "1");
        PlayerSave.SetInt("TypePLNumber", 1);
        Reload();
        // The reload alone brings crypto to 2500; OkAward then adds 4000 more crypto and 90 gold.
        Assert.True(PlayerLoop.RunUntil(() => EncriptValue.GetInt("Crypto") == 2500, 5f));
        LeagueUI.instance.OkAward();
        Assert.True(PlayerLoop.RunUntil(() => EncriptValue.GetInt("Crypto") == 6500, 5f));
        Assert.Equal(90, EncriptValue.GetInt("Gold"));
        // After payout the server flags read "0" again.
        Assert.True(PlayerLoop.RunUntil(() => Value(Me, "Batlle") == "0" && Value(Me, "p_finish_league") == "0", 5f));

        // Reloading with the flags cleared and the static award reset must pay nothing, so both
        // balances stay at zero after three seconds.
        Reload();
        LeagueUI.awardAlliance = 0;
        LeagueUI.instance.OkAward();
        PlayerLoop.Run(3f);
        Assert.Equal(0, EncriptValue.GetInt("Crypto"));
        Assert.Equal(0, EncriptValue.GetInt("Gold"));
    }

    /// <summary>
    /// Opens another player's profile the way an attack list row does; the row is labelled "Bob"
    /// whatever the ID.
    /// </summary>
    void OpenProfile(string id)
    {
        PanelAttack row = new GameObject("Row").AddComponent<PanelAttack>();
        Fill(row);
        row.Set(id, "Bob", "-1", "0", "0", "0", "0");
        row.OpenProfile();
        Assert.True(PlayerLoop.RunUntil(() => Get<GameObject>(ProfilePlayerUI.instance, "panel").activeSelf, 10f));
    }

    [Fact]
    public void Profile()
    {
        Launch();
        Seed(Me, "Me", "A1");
        // Level 6 and info 40 fill the profile fields; WatchBase later loads Scene_2, matching
        // scene 2.
        Seed("50", "Bob", "A2", "Level", "6", "scene", "2", "info", "40");
        Reload();
        ProfilePlayerUI ui = ProfilePlayerUI.instance;

        // An unknown ID gets a 404 that is only logged, and the profile panel stays closed.
        AllianceControll.instance.OpenProfilePlayer("999");
        Assert.True(PlayerLoop.RunUntil(() => Debug.logs.Exists(l => l.Contains("error get more profile: 404")), 10f));
        Assert.False(Get<GameObject>(ui, "panel").activeSelf);
        OpenProfile("50");
        Assert.Equal(new[] { "Bob", "6", "40", "AllianceA2", "1", "1" }, Get<Text[]>(ui, "dataPlayer").Select(t => t.text));
        Assert.Equal(LocalizationManager.GetWord("AllianceUI_Online"), Get<Text>(ui, "statusNetwork").text);
        // Invite is offered here: Bob is level 6 and A1 has not invited him.
        Assert.True(Get<GameObject>(ui, "buttonInvite").activeSelf);

        ui.Invite();
        // Inviting records the ID locally in listIdAlliance and in A1's invited list on the
        // server.
        Assert.True(PlayerLoop.RunUntil(() => Alliance.listIdAlliance.Contains("50"), 10f));
        Assert.Contains("50", State.alliances["A1"].invited);

        ui.MoreAlliance();
        Assert.True(PlayerLoop.RunUntil(() => Get<Text>(AllianceControll.instance, "nameAlliance").text == "AllianceA2", 10f));
        Assert.False(Get<GameObject>(ui, "panelProfile").activeSelf);

        // The watched ID is stored at once but the scene loads with a delay: not loaded after 1
        // second, loaded after 1.5.
        ui.WatchBase();
        PlayerLoop.Run(1f);
        Assert.Equal("50", ProfileBase.idWatchBase);
        Assert.DoesNotContain("load", UnityEngine.SceneManagement.SceneManager.loadedScenes);
        PlayerLoop.Run(0.5f);
        Assert.Contains("load", UnityEngine.SceneManagement.SceneManager.loadedScenes);
        Assert.Equal("Scene_2", LoadScene.nameLoad);
        Assert.Equal(ControlGame.TypeGame.WatchBase, ControlGame._typeGame);
    }

    [Fact]
    public void ProfileInviteRules()
    {
        Launch();
        Seed(Me, "Me", "A1");
        // Level 5 is one below the threshold of 6 that needLvl shows.
        Seed("51", "Low", "", "Level", "5");
        Seed("52", "Invited", "", "Level", "9");
        lock (State)
        {
            // Already invited, so the invite button must stay hidden despite level 9.
            State.alliances["A1"].invited.Add("52");
        }
        Reload();
        ProfilePlayerUI ui = ProfilePlayerUI.instance;

        OpenProfile("51");
        Assert.False(Get<GameObject>(ui, "buttonInvite").activeSelf);
        Assert.Equal(LocalizationManager.GetWord("NeedLevel") + " 6", Get<Text>(ui, "needLvl").text);
        Assert.True(Get<Text>(ui, "needLvl").gameObject.activeSelf);
        // Entry 3 of dataPlayer holds the alliance name; with no alliance, its line is hidden.
        Assert.False(Get<Text[]>(ui, "dataPlayer")[3].transform.parent.gameObject.activeSelf);

        OpenProfile("52");
        Assert.False(Get<GameObject>(ui, "buttonInvite").activeSelf);
        Assert.True(Get<GameObject>(ui, "buttonTest").activeSelf);

    }

    /// <summary>
    /// Opens the invite list, waits for it to load and returns the active invite rows.
    /// </summary>
    static PanelInvite[] OpenInvites()
    {
        ProfilePlayerUI ui = ProfilePlayerUI.instance;
        ui.OpenPanelInvite();
        Assert.True(PlayerLoop.RunUntil(() => Get<GameObject>(ui, "panelInviteLoad").activeSelf, 10f));
        return Get<Transform>(ui, "parentInvite").GetComponentsInChildren<PanelInvite>();
    }

    [Fact]
    public void Invites()
    {
        Launch();
        // Each boss creates the alliance seeded with them; both alliances invite the local player.
        Seed("900", "Boss", "A1");
        Seed("901", "Boss2", "A2");
        lock (State)
        {
            State.alliances["A1"].invited.Add(Me);
            State.alliances["A2"].invited.Add(Me);
        }
        MainMenu.instance.ChangeBase();
        ControlGame.instance.CloseChange();
        GameObject[] dots = Get<GameObject[]>(ProfilePlayerUI.instance, "imgUpdate");
        // After the base change closes, the pending invites light the first update dot.
        Assert.True(PlayerLoop.RunUntil(() => dots[0].activeSelf, 10f));

        PanelInvite[] rows = OpenInvites();
        // Opening the invite list clears the dot.
        Assert.False(dots[0].activeSelf);
        Assert.Equal(new[] { "AllianceA1", "AllianceA2" }, rows.Select(r => Get<Text>(r, "nameAlliance").text));

        rows[0].Accept();
        // An accepted row destroys itself, so its array slot compares equal to null.
        Assert.True(PlayerLoop.RunUntil(() => Alliance.AllianceID == "A1" && rows[0] == null, 10f));
        Assert.Contains(Me, State.alliances["A1"].members);

        rows[1].More();
        Assert.True(PlayerLoop.RunUntil(() => Get<Text>(AllianceControll.instance, "nameAlliance").text == "AllianceA2", 10f));
        Assert.False(Get<GameObject>(ProfilePlayerUI.instance, "panelInvite").activeSelf);
        // Rejecting removes Me from A2's invited list on the server without changing the alliance
        // just joined.
        rows[1].Reject();
        Assert.True(PlayerLoop.RunUntil(() => rows[1] == null && !State.alliances["A2"].invited.Contains(Me), 10f));
        Assert.Equal("A1", Alliance.AllianceID);
    }

    [Fact]
    public void InviteAcceptWhenInAnAlliance()
    {
        Launch();
        // Me is seeded first into A1 and so is its creator; while Mate is still a member, leaving
        // is refused.
        Seed(Me, "Me", "A1");
        Seed("900", "Mate", "A1");
        Seed("901", "Boss", "A2");
        Seed("902", "Boss3", "A3");
        lock (State)
        {
            State.alliances["A2"].invited.Add(Me);
            State.alliances["A3"].invited.Add(Me);
        }
        Reload();
        PanelInvite[] rows = OpenInvites();

        rows[0].Accept();
        PlayerLoop.Run(1f);
        // The refusal shows the creator-leave message and the alliance stays A1.
        Assert.Equal(LocalizationManager.GetWord("CreatorAllianceLeave"), Get<Text>(PanelOk.instance, "text").text);
        Assert.Equal("A1", Alliance.AllianceID);

        lock (State)
        {
            // With Mate gone, Me is A1's only member, so accepting after the reload asks for
            // confirmation instead.
            State.alliances["A1"].members.Remove("900");
        }
        Reload();
        rows[1].Accept();
        Assert.True(PlayerLoop.RunUntil(() => Get<GameObject>(ProfilePlayerUI.instance, "panelSure").activeSelf, 10f));
        ProfilePlayerUI.instance.Accept();
        Assert.True(PlayerLoop.RunUntil(() => Alliance.AllianceID == "A3" && rows[1] == null, 10f));
        Assert.Equal("A3", State.players[Me].allianceId);
        // Joining A3 removed Me from A1, leaving A1 with no members.
        Assert.Empty(State.alliances["A1"].members);
    }

    [Fact]
    public void AttackList()
    {
        Launch();
        byte[] enemyBase = { 1, 2, 3, 4 };
        // The enemy base is stored as Base64 and must come back as the same four bytes.
        Seed("7", "Eve").baseData = Convert.ToBase64String(enemyBase);
        GameControllInLevel.afterListAttack = false;
        FindEnemy.instance._Start();
        PanelAttack row = new GameObject("Row").AddComponent<PanelAttack>();
        Fill(row);

        // A name of "-1" marks missing data: the row shows NotData and hides attack.
        row.Set("7", "-1", "-1", "10", "20", "0", "0");
        Assert.Equal(LocalizationManager.GetWord("NotData"), Get<Text>(row, "nameText").text);
        Assert.False(Get<GameObject>(row, "buttonAttack").activeSelf);
        // With alliance "Friends" and last argument "1", attack stays hidden as well.
        row.Set("7", "Eve", "Friends", "10", "20", "0", "1");
        Assert.False(Get<GameObject>(row, "buttonAttack").activeSelf);
        row.Set("7", "Eve", "-1", "10", "20", "0", "0");
        Assert.Equal("Eve", Get<Text>(row, "nameText").text);
        // Alliance "-1" disables the alliance label while keeping attack available.
        Assert.False(Get<Text>(row, "nameAlliance").enabled);
        Assert.True(Get<GameObject>(row, "buttonAttack").activeSelf);

        // Attacking an unknown ID logs a 404, and the following attack starts no scene load.
        row.Set("999", "Ghost", "-1", "10", "20", "0", "0");
        row.Attack();
        Assert.True(PlayerLoop.RunUntil(() => Debug.logs.Exists(l => l.Contains("error getting the base: 404")), 10f));
        FindEnemy.instance.Attack();
        Assert.DoesNotContain("load", UnityEngine.SceneManagement.SceneManager.loadedScenes);

        row.Set("7", "Eve", "-1", "10", "20", "0", "0");
        row.Attack();
        // Attacking right after the load flag is set still loads no scene; cloudData must then
        // match the stored bytes within the wait.
        Assert.True(PlayerLoop.RunUntil(() => ProfileBase.load, 10f));
        FindEnemy.instance.Attack();
        Assert.DoesNotContain("load", UnityEngine.SceneManagement.SceneManager.loadedScenes);
        Assert.True(PlayerLoop.RunUntil(() => ProfileBase.cloudData != null && ProfileBase.cloudData.SequenceEqual(enemyBase), 10f));
        Assert.True(FindEnemy.instance.takeRevenge);
        Assert.True(GameControllInLevel.afterListAttack);
        Assert.True(FindEnemy.instance.Active());
        FindEnemy.instance.Attack();
        // With the data in place the attack loads the "load" scene for Scene_0 in Game mode.
        Assert.Equal("load Scene_0 Game", UnityEngine.SceneManagement.SceneManager.loadedScenes.Last() + " " + LoadScene.nameLoad + " " + ControlGame._typeGame);
    }

    [Fact]
    public void ValuesUpload()
    {
        Launch();
        // Lets start-up traffic finish so only the two changes below are pending.
        PlayerLoop.Run(3f);
        ProfilePlayer.Set("country", "de");
        PlayerLoop.Run(1f);
        ProfilePlayer.Set("icon", "3");
        // Exactly one GetData object exists while both changes are pending.
        Assert.Single(Resources.FindObjectsOfTypeAll(typeof(GetData)));
        PlayerLoop.Run(0.9f);
        // 1.9 seconds after the first change nothing has reached the server yet.
        Assert.Equal(string.Empty, Value(Me, "country"));
        Assert.True(PlayerLoop.RunUntil(() => Value(Me, "country") == "de" && Value(Me, "icon") == "3", 10f));

        Seed(Me, "Me", "", "score", "10");
        // With the final argument true, the 5 is added to the stored 10 rather than replacing it,
        // giving 15.
        new GameObject("AddValue").AddComponent<GetData>().Set("score", "5", string.Empty, new ProfilePlayer(), true);
        Assert.True(PlayerLoop.RunUntil(() => Value(Me, "score") == "15", 10f));
    }

    /// <summary>
    /// Starts a server timer of the given type for the local player; minutes is text and may be
    /// fractional.
    /// </summary>
    static void Timer(ServerTimer.Type type, string minutes, bool ownShield = false)
    {
        new GameObject("ServerTime").AddComponent<ServerTime>().Set(Me, minutes, type, 0, ownShield);
    }

    /// <summary>
    /// Seconds left on a saved timer: the stored UTC timestamp, parsed with the invariant culture,
    /// minus now.
    /// </summary>
    static double Saved(string key)
    {
        return double.Parse(PlayerSave.GetString(key, false), System.Globalization.CultureInfo.InvariantCulture) - UtcToTime.Timestamp(DateTime.UtcNow);
    }

    [Fact]
    public void Timers()
    {
        Launch();
        DrawningCard.openPanelFinish = false;
        Timer(ServerTimer.Type.VipBuy, "60");
        Timer(ServerTimer.Type.Shield, "30");
        Timer(ServerTimer.Type.OpenRoom, "90.5");
        Timer(ServerTimer.Type.LearnCard, "45.5");
        Timer(ServerTimer.Type.Improve, "120.5");
        Timer(ServerTimer.Type.SlotAds, "10");
        Timer(ServerTimer.Type.EnergyAds, "20");
        // Waits for the last values to arrive, then half a second more for the UI to update.
        Assert.True(PlayerLoop.RunUntil(() => ServerTimer.instance.utcEnergy != 0 && PlayerSave.GetString("UtcTimeTimeImprove", false) != string.Empty && PlayerSave.GetString("UtcTimeVipTime", false) != string.Empty, 10f));
        PlayerLoop.Run(0.5f);
        // 60 minutes is 3600 seconds; the lower bound leaves ten seconds for elapsed time, and the
        // pattern allows one second to have passed.
        Assert.InRange(Saved("UtcTimeVipTime"), 3590, 3600);
        Assert.Matches("^(0:59:5\\d|1:00:00)$", Get<Text>(Vip.instance, "textTime").text);
        // A shield timer without ownShield saves nothing and shows no icon.
        Assert.Equal(string.Empty, PlayerSave.GetString("UtcTimeShieldTime", false));
        Assert.False(Get<GameObject>(Shield.instance, "iconShield").activeSelf);
        Assert.Equal(new[] { false, true, false }, Get<GameObject[]>(BaseEditor.instance, "buttons").Select(b => b.activeSelf));
        // Fractional minutes show as hours and minutes: 90.5 as 1:30, 120.5 as 2:00, 45.5 as 0:45.
        Assert.Equal("1:30", Get<Text>(BaseEditor.instance, "textTimer").text);
        Assert.Equal("0:45", Get<Text>(DrawningCard.instance, "textTime").text);
        Assert.True(DrawningCard.openPanelFinish);
        Assert.Equal("2:00", Get<Text>(Improvement.instance, "textTimer").text);
        // Ad timers are kept in seconds: 10 minutes gives 600 and 20 minutes gives 1200.
        Assert.Equal(600, ServerTimer.instance.utcGatcha);
        Assert.Equal(1200, ServerTimer.instance.utcEnergy);

        Timer(ServerTimer.Type.Shield, "240", true);
        Assert.True(PlayerLoop.RunUntil(() => PlayerSave.GetString("UtcTimeShieldTime", false) != string.Empty, 10f));
        // 240 minutes is 14400 seconds.
        Assert.InRange(Saved("UtcTimeShieldTime"), 14390, 14400);
        PlayerLoop.Step();
        Assert.Matches("^(3:59:5\\d|4:00:00)$", Get<Text>(Shield.instance, "textTime").text);
        // A stored expiry of 0 lies in the past, so the next frame hides the shield icon.
        PlayerSave.SetString("UtcTimeShieldTime", "0", false);
        PlayerLoop.Step();
        Assert.False(Get<GameObject>(Shield.instance, "iconShield").activeSelf);
    }

    [Fact]
    public void Complaint()
    {
        Launch();
        bool done = false;
        SetMail mail = new GameObject("SetMail").AddComponent<SetMail>();
        mail.Set("Me", "Bug", "The door is stuck", () => done = true);
        Assert.True(PlayerLoop.RunUntil(() => done, 10f));
        lock (State)
        {
            // The joined text equals one entry, so exactly one complaint with these fields was
            // stored.
            Assert.Equal("Me|Bug|The door is stuck", string.Join("|", State.complaints.Select(c => c.from + "|" + c.theme + "|" + c.message)));
        }
        // The mail component outlives its callback and destroys itself within the next quarter
        // second.
        Assert.False(mail == null);
        PlayerLoop.Run(0.25f);
        Assert.True(mail == null);
    }

    [Fact]
    public void ServerChoice()
    {
        Launch();
        ServerData.error = false;
        // A stale host must be replaced by the test server's address once the ping succeeds.
        ServerData.hosts[0] = "old.host";
        bool done = false;
        ServerData.CheckPing(() => done = true);
        Assert.True(PlayerLoop.RunUntil(() => done, 10f));
        Assert.Equal(Scene.server.Address, ServerData.hosts[0]);

        lock (State)
        {
            // With no servers listed, the check puts "Error" in the first host slot and sets the
            // error flag.
            State.servers.Clear();
        }
        done = false;
        ServerData.CheckPing(() => done = true);
        Assert.True(PlayerLoop.RunUntil(() => done, 10f));
        Assert.Equal("Error", ServerData.hosts[0]);
        Assert.True(ServerData.error);
    }
}
