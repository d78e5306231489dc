/*
 * Drives the league screen: the player and alliance league tables, the current alliance battle,
 * and the reward popups that credit Crypto and Gold when a season or battle ends. The Open methods
 * ask League for data and hide the tab buttons. SetUI and SetDataBatlle rebuild one shared scroll
 * list from server JSON, and both first destroy the previous rows through RemovePanelPlayer. The
 * static jd holds the profile JSON that _Start and the OkAward flow read, so it must be assigned
 * before either runs. Each reward popup is a delayed coroutine that fills the shared award texts,
 * adds the amounts through EncriptValue, resets a profile flag and saves. PanelPlace fills the
 * award divider rows that sit between ranks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using UnityEngine.UI;
using UnityEngine.Analytics;
using NetworkAsync.Leaderboard;
using NetworkAsync.Alliance;

namespace NetworkAsync.League
{
    /// <summary>
    /// Awake stores the component in the static instance, so other screens can reach it without a
    /// reference.
    /// </summary>
    public class LeagueUI : MonoBehaviour
    {
        /// <summary>
        /// Holds whichever LeagueUI woke most recently; it stays null until Awake has run.
        /// </summary>
        public static LeagueUI instance = null;

        [SerializeField] private GameObject panelLeague;
        [SerializeField] private GameObject buttonsPanel;

        /// <summary>
        /// Scroll sets this back to the top one frame after each rebuild.
        /// </summary>
        [SerializeField] private ScrollRect scrollPanel;

        /// <summary>
        /// Each copy is one ranked entry and must carry a PanelRank; SetUI also needs an Image on
        /// it for highlighting.
        /// </summary>
        [SerializeField] private GameObject prefabPanel;
        /// <summary>
        /// Each copy is a divider between rank bands and must carry a PanelPlace.
        /// </summary>
        [SerializeField] private GameObject prefabAward;

        /// <summary>
        /// Rank rows and dividers share this parent in creation order, so a divider shows just
        /// above the row created after it.
        /// </summary>
        [SerializeField] private RectTransform parentList;

        /// <summary>
        /// Panel toggles this and imgLoad in opposite directions, so content and the loading image
        /// never show together.
        /// </summary>
        [SerializeField] private GameObject panel;

        [SerializeField] private GameObject imgLoad;

        [SerializeField] private GameObject panelBatlle;

        [SerializeField] private Text textSeason;

        /// <summary>
        /// Needs at least three entries: indexes 1 and 2 open alliance content and are enabled only
        /// while the player is in an alliance.
        /// </summary>
        [SerializeField] private Button[] buttons;

        [SerializeField] private Text textTime;

        [Space(20)]
        [Header("Award")]
        [SerializeField] private GameObject panelAward;

        [Space(20)]
        [Header("Award")]
        [SerializeField] private GameObject panelCoin;
        /// <summary>
        /// These three texts are shared by every reward popup, so a later popup overwrites what an
        /// earlier one wrote.
        /// </summary>
        [SerializeField] private Text labelAward;
        [SerializeField] private Text cryptoAward;
        [SerializeField] private Text goldAward;

        [Space(20)]
        [Header("Player league")]
        [SerializeField] private Text textNameLeaguePlayer;
        [SerializeField] private Text textPLDivison;
        [SerializeField] private AwardPlayer[] _awardPlayer;
        [SerializeField] private TypeLeague[] _typeLeague;

        [Space(20)]
        [Header("Alliance league")]
        [SerializeField] private GameObject[] imgAllianceLeague;
        [SerializeField] private Text textNameLeagueAlliance;
        [SerializeField] private AwardPlayer[] _awardAlliance;

        [System.Serializable]
        public class TypeLeague
        {
            public List<int> num = new List<int>();
        }

        [System.Serializable]
        public class AwardPlayer
        {
            [Header("First award")]
            public int crypto_1;
            public int gold_1;
            [Header("Second award")]
            public int crypto_2;
            public int gold_2;
            [Header("Three award")]
            public int crypto_3;
            public int gold_3;
        }

        public enum Type
        {
            Player,
            Alliance,
            Shadow
        }

        Type _type;

        /// <summary>
        /// Rank rows from the last SetUI or SetDataBatlle. Index i matches data row i, and SetUI's
        /// highlight pass relies on that.
        /// </summary>
        private List<GameObject> listPLayer = new List<GameObject>();
        /// <summary>
        /// Dividers are kept apart from the rank rows so they do not shift the rank row indexes.
        /// </summary>
        private List<GameObject> listAward = new List<GameObject>();
        private int leaguePlayer;
        private int leagueAlliance;
        /// <summary>
        /// Static step counter for OkAward when the player has an alliance: 0 shows the player
        /// league reward, 1 shows the alliance league reward, 2 shows nothing more.
        /// </summary>
        public static int awardAlliance;

        [Space(20)]
        [Header("Current batlle")]
        [SerializeField] private Text[] dataBatlle;
        [SerializeField] private Image[] iconAlliance;
        /// <summary>
        /// Saved by SetDataBatlle so OpenProfileAlliance can open the enemy profile later.
        /// </summary>
        private string idEnemy;
        [SerializeField] private Image infoFill;
        /// <summary>
        /// One slot per recent battle result. Each slot needs child objects named "Win" and "Lose".
        /// </summary>
        [SerializeField] private GameObject[] winLose;

        /// <summary>
        /// _Start overwrites both values from Improvement data, so inspector values count only
        /// until then.
        /// </summary>
        [SerializeField] int goldBattleStart;
        [SerializeField] int cryptoBattleStart;

        /// <summary>
        /// Base reward scaled by a percentage, in BatlleFinish and in SetDataBatlle.
        /// </summary>
        int goldBattle;
        int cryptoBattle;

        [SerializeField] private Text yourContribution;
        [SerializeField] private Text yourAwardCrypto;
        [SerializeField] private Text yourAwardGold;

        public Color colorYourRank;

        private void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// Profile JSON shared with other screens; _Start, the OkAward flow and PanelInvite index
        /// into it by key.
        /// </summary>
        public static JsonData jd;

        /// <summary>
        /// Loads the base battle rewards first, because BatlleFinish scales them. Unity will not
        /// start a coroutine on an inactive object, so the battle popup is skipped when the screen
        /// is hidden.
        /// </summary>
        public void _Start()
        {
            goldBattleStart = (int)Improvement.GetData("BattleAwardAlliance_Gold");
            cryptoBattleStart = (int)Improvement.GetData("BattleAwardAlliance_Crypto");

            if (gameObject.activeInHierarchy)
                StartCoroutine(BatlleFinish(jd["battle"].ToString(), jd["beginner"].ToString(), jd["percent_battle"].ToString()));

            textSeason.text = string.Empty;   
        }

        public void Open()
        {
            // An empty AllianceID means no alliance, so the alliance and battle tabs are disabled.
            buttons[1].interactable = NetworkAsync.Alliance.Alliance.AllianceID != string.Empty;
            buttons[2].interactable = NetworkAsync.Alliance.Alliance.AllianceID != string.Empty;

            League.GetPlayer();

            Analytics.CustomEvent("Open league player", new Dictionary<string, object>());
        }

        public void OpenAlliance()
        {
            League.GetAllianceLeague();
            _type = Type.Alliance;

            Analytics.CustomEvent("Open league alliance", new Dictionary<string, object>());

            buttonsPanel.SetActive(false);
        }

        public void OpenBatlle()
        {
            League.GetBatlle();

            buttonsPanel.SetActive(false);

            Analytics.CustomEvent("Open league batlle", new Dictionary<string, object>());
        }
        /// <summary>
        /// Enables every tab, applies the alliance gate again, then disables the chosen tab to mark
        /// it current. For example, with an alliance and _x = 0, tabs 1 and 2 become usable and tab
        /// 0 is greyed out.
        /// </summary>
        public void ButtonSelect(int _x)
        {
            for (int x = 0; x < buttons.Length; x++)
            {
                buttons[x].interactable = true;
            }
            buttons[1].interactable = buttons[2].interactable = NetworkAsync.Alliance.Alliance.AllianceID != string.Empty;

            buttons[_x].interactable = false;
        }

        /// <summary>
        /// true shows the content and hides the loading image; false does the reverse. The outer
        /// league panel is switched on either way.
        /// </summary>
        public void Panel(bool _open)
        {
            panelLeague.SetActive(true);

            panel.SetActive(_open);
            imgLoad.SetActive(!_open);
        }

        /// <summary>
        /// Rebuilds the ranking list from one league response. It clears the old rows, fills the
        /// header, creates a row per data entry with award dividers at the band edges, highlights
        /// the player's or alliance's own row, then scrolls to the top.
        /// </summary>
        public void SetUI(Type _typeLeader, JsonData jd)
        {
            RemovePanelPlayer();

            // Only the player table is gated by level. Below the level, the header shows the level
            // needed and the list stays empty because it was just cleared.
            if (_typeLeader == Type.Player && PlayerSave.GetInt("LevelPlayer") < LvlManager.instance.levelToOpenLeague)
            {
                textNameLeaguePlayer.text = string.Empty;
                textPLDivison.text = LocalizationManager.GetWord("NeedLevel") + " " + LvlManager.instance.levelToOpenLeague;

                return;
            }

            // The league id selects the award entry in Improvement.jd2 and the localisation keys.
            int id = int.Parse(jd["id_league"].ToString());

            // Every pass writes the same values, so the header looks as if it were set once
            // whenever jd has any entries.
            for (int a = 0; a < jd.Count; a++)
            {
                if (_typeLeader == Type.Player)
                {
                    leaguePlayer = id;

                    textNameLeaguePlayer.text = LocalizationManager.GetWord("LeaguePlayer_" + leaguePlayer);
                    textPLDivison.text = LocalizationManager.GetWord("Division") + " " + jd["p_division"].ToString();
                }
                else if(_typeLeader == Type.Alliance)
                {
                    leagueAlliance = id;

                    NumberLeagueAlliance(id);
                }
            }

            // Chooses the config keys for this table. Shadow uses the player keys, like Player.
            var awardName = _typeLeader == Type.Alliance ? "LeagueAlliance_Award" : "PL_win_Award";
            var winNmae = _typeLeader == Type.Alliance ? "LeagueAlliance_win" : "PL_win";
            var loseName = _typeLeader == Type.Alliance ? "LeagueAlliance_lose" : "PL_win2";

            // Dividers go before the row of the first place in each band. With a win key of 3 and
            // a lose key of 10: place 1 gets the winner divider, place 4 (4-1 = 3) gets the
            // regular reward divider, and place 11 gets the zero divider.
            for (int i = 0; i < jd["data"].Count; i++)
            {
                if (int.Parse(jd["data"][i]["place"].ToString()) == 1)
                {
                    // The cup image appears only on the alliance table's winner divider.
                    SetAwardPanel(
                        int.Parse(Improvement.jd2[awardName][id]["win_crypto"].ToString()),
                        int.Parse(Improvement.jd2[awardName][id]["win_gold"].ToString()), _typeLeader == Type.Alliance);
                }

                if (int.Parse(jd["data"][i]["place"].ToString()) - 1 == int.Parse(Improvement.jd2[winNmae].ToString()))
                {
                    SetAwardPanel(
                        int.Parse(Improvement.jd2[awardName][id]["crypto"].ToString()),
                        int.Parse(Improvement.jd2[awardName][id]["gold"].ToString()), false);
                }

                if (int.Parse(jd["data"][i]["place"].ToString()) - 1 == int.Parse(Improvement.jd2[loseName].ToString()))
                {
                    // With gold at 0, PanelPlace hides its gold part, so this divider marks places
                    // that get no reward.
                    SetAwardPanel(0, 0, false);
                }

                //Instatiate player
                GameObject go = Instantiate(prefabPanel, parentList);
                // Rows alternate colour: odd indexes use LeaderboardUI's colorNextPanel, even ones
                // use black. Alliance rows load their icon through AllianceUI, others through
                // RuntimeResources.
                go.GetComponent<PanelRank>().SetData(
                    jd["data"][i]["place"].ToString(), 
                    jd["data"][i]["name"].ToString(), 
                    jd["data"][i]["ls_info"].ToString(), 
                    jd["data"][i]["id"].ToString(),
                    _typeLeader == Type.Alliance ?
                        AllianceUI.IconAlliance(jd["data"][i]["icon"].ToString()) :
                        RuntimeResources.IconPlayer(jd["data"][i]["icon"].ToString()),
                        _typeLeader == Type.Alliance,
                        _typeLeader == Type.Shadow, "0",
                        i % 2 != 0 ? LeaderboardUI.instance.colorNextPanel : Color.black);
                listPLayer.Add(go);
            }

            // Highlights the current player's row in player and shadow tables, or the current
            // alliance's row in the alliance table, matching by id.
            for (int i = 0; i < jd["data"].Count; i++)
            {
                if (PlayerSave.GetString("PlayerID") == jd["data"][i]["id"].ToString() && _typeLeader != Type.Alliance)
                {
                    listPLayer[i].GetComponent<Image>().color = colorYourRank;
                }
                else if (NetworkAsync.Alliance.Alliance.AllianceID == jd["data"][i]["id"].ToString() && _typeLeader == Type.Alliance)
                {
                    listPLayer[i].GetComponent<Image>().color = colorYourRank;
                }
            }

            // Waits a frame so the layout includes the new rows before the scroll position is set.
            StartCoroutine(Scroll());
        }

        public void OkAward()
        {            
            CheckInternet.Connect();
            StartCoroutine(_connect());
        }

        /// <summary>
        /// Waits until CheckInternet finishes its check, then stops if there is no connection.
        /// </summary>
        IEnumerator _connect()
        {
            while (CheckInternet.load)
            {
                yield return null;
            }

            if (!CheckInternet.connect)
                yield break;

            // Reloads and redraws the Crypto and Gold shown in the menu.
            UIMenu.GetCrypto();
            UIMenu.GetGold();

            UIMenu.instance.SetCrypto();
            UIMenu.instance.SetGold();

            if (NetworkAsync.Alliance.Alliance.AllianceID != string.Empty)
            {
                // Checking 1 before 0 lets each call advance only one step. Otherwise the 0 branch
                // would set 1 and the first check would already be past. Calls after step 2 do
                // nothing.
                if (awardAlliance == 1)
                {
                    StartCoroutine(UpdateLeagueAlliance(int.Parse(jd["place_alliance"].ToString()), int.Parse(jd["alliance"]["finish_league"].ToString())));
                    awardAlliance = 2;
                }

                if (awardAlliance == 0)
                {
                    StartCoroutine(_UpdateLeague(
                        int.Parse(jd["pl_league"].ToString()),
                        int.Parse(jd["pl_division"].ToString()),
                        int.Parse(jd["pl_finish_league"].ToString())));
                    awardAlliance = 1;
                }
            }
            else
            {
                // Without an alliance, each call starts the player league reward, as long as the
                // player meets the league level.
                if (PlayerSave.GetInt("LevelPlayer") >= LvlManager.instance.levelToOpenLeague)
                {
                    StartCoroutine(_UpdateLeague(
                        int.Parse(jd["pl_league"].ToString()),
                        int.Parse(jd["pl_division"].ToString()),
                        int.Parse(jd["pl_finish_league"].ToString())));
                }
                    
            }
        }

        /// <summary>
        /// SetParent adds the divider as the last child of parentList, which places it just above
        /// the next rank row SetUI creates.
        /// </summary>
        private void SetAwardPanel(int _crypto, int _gold, bool cup)
        {
            GameObject go = Instantiate(prefabAward);
            go.transform.SetParent(parentList);
            go.GetComponent<PanelPlace>().Set(_crypto, _gold, cup);

            listAward.Add(go);
        }

        /// <summary>
        /// Destroy only takes effect at the end of the frame, but the lists are cleared at once so
        /// new rows start again at index 0.
        /// </summary>
        public void RemovePanelPlayer()
        {
            for (int a = 0; a < listPLayer.Count; a++)
            {
                Destroy(listPLayer[a]);
            }

            for (int a = 0; a < listAward.Count; a++)
            {
                Destroy(listAward[a]);
            }

            listPLayer.Clear();
            listAward.Clear();
        }

        IEnumerator Scroll()
        {
            // Waits until the end of the frame so the new content size is known; a normalised
            // position of 1 is the top.
            yield return new WaitForEndOfFrame();
            scrollPanel.verticalNormalizedPosition = 1;
        }

        /// <summary>
        /// Hides every league image, then shows the one at the league index.
        /// </summary>
        private void NumberLeagueAlliance(int league)
        {
            for (int x = 0; x < imgAllianceLeague.Length; x++)
            {
                imgAllianceLeague[x].SetActive(false);
            }

            imgAllianceLeague[league].SetActive(true);

            textNameLeagueAlliance.text = LocalizationManager.GetWord("LeagueAlliance_" + league);
        }

        public void OpenLeague()
        {
        }

        /// <summary>
        /// After two seconds, shows the season result for the player league. A place of 0 or less
        /// means there is nothing to show. The place picks the band: up to the win key gives the
        /// win rewards, up to the second key gives the regular rewards, and anything higher gives
        /// nothing.
        /// </summary>
        IEnumerator _UpdateLeague(int _idLeague, int division, int place)
        {
            yield return new WaitForSeconds(2);

            if (place <= 0)
                yield break;

            panelAward.SetActive(true);

            int cryptos = 0, golds = 0;

            int afterLeague = _idLeague;

            // If the league changed since the stored number, the reward belongs to the previous
            // league, clamped at 0. With a stored 2 and a new id of 3, the reward and label use
            // league 2; with no change they use 3.
            if (_idLeague != PlayerSave.GetInt("TypePLNumber"))
            {
                afterLeague = _idLeague - 1 < 0 ? 0 : _idLeague - 1;
            }

            // Example with a win key of 3 and a second key of 10: place 2 is a win, place 5
            // finishes with rewards, and place 12 loses.
            if (place <= int.Parse(Improvement.jd2["PL_win"].ToString()))
            {

                cryptos = int.Parse(Improvement.jd2["PL_win_Award"][afterLeague]["win_crypto"].ToString());
                cryptoAward.text = cryptos.ToString();

                golds = int.Parse(Improvement.jd2["PL_win_Award"][afterLeague]["win_gold"].ToString());
                goldAward.text = golds.ToString();

                labelAward.text = LocalizationManager.GetWord("YouWinLeague") + " " + LocalizationManager.GetWord("LeaguePlayer_" + afterLeague) + System.Environment.NewLine +
                    LocalizationManager.GetWord("YourPlace") + " " + place + System.Environment.NewLine;

                panelCoin.SetActive(true);

                
            }
            else if (place > int.Parse(Improvement.jd2["PL_win"].ToString()) && place <= int.Parse(Improvement.jd2["PL_win2"].ToString()))
            {
                cryptos = int.Parse(Improvement.jd2["PL_win_Award"][afterLeague]["crypto"].ToString());
                cryptoAward.text = cryptos.ToString();

                golds = int.Parse(Improvement.jd2["PL_win_Award"][afterLeague]["gold"].ToString());
                goldAward.text = golds.ToString();

                labelAward.text = LocalizationManager.GetWord("YouFinishLeague") + " " + LocalizationManager.GetWord("LeaguePlayer_" + afterLeague) + System.Environment.NewLine +
                    LocalizationManager.GetWord("YourPlace") + " " + place + System.Environment.NewLine;

                panelCoin.SetActive(true);

                
            }
            else if (place > int.Parse(Improvement.jd2["PL_win2"].ToString()))
            {
                cryptos = 0;
                cryptoAward.text = cryptos.ToString();

                golds = 0;
                goldAward.text = golds.ToString();

                labelAward.text = LocalizationManager.GetWord("YouLoseLeague") + " " + LocalizationManager.GetWord("LeaguePlayer_" + afterLeague) + System.Environment.NewLine +
                    LocalizationManager.GetWord("YourPlace") + " " + place;

                panelCoin.SetActive(false);

                
            }

            // Adds even when the amounts are 0, in the losing band.
            EncriptValue.AddInt("Crypto", cryptos);
            EncriptValue.AddInt("Gold", golds);

            // Resets the finish flag on the profile and stores the new league id, which the next
            // call compares against.
            NetworkAsync.Profile.ProfilePlayer.Set("p_finish_league", "0");
            PlayerSave.SetInt("TypePLNumber", _idLeague);
            PlayerSave.Save();
        }

        public void SetTimerLeague(string _time)
        {
            textTime.text = _time;
        }

        /// <summary>
        /// After two seconds, shows the alliance battle result: "1" is a win, "-1" a loss, and "0"
        /// shows nothing. The reward is the base scaled by the server percentage and truncated, so
        /// a gold base of 1000 at 37.5 gives 375. Any other value is logged and handled as a loss
        /// with no reward.
        /// </summary>
        IEnumerator BatlleFinish(string value, string beginner, string _percentWin)
        {
            yield return new WaitForSeconds(2);

            // Players without an alliance get no battle popup.
            if (NetworkAsync.Alliance.Alliance.AllianceID == string.Empty)
                yield break;

            if (value != "0")
            {
                // Parsed with the invariant culture, so a decimal point works under any device
                // locale.
                float percent = float.Parse(_percentWin, System.Globalization.CultureInfo.InvariantCulture);

                goldBattle = (int)(goldBattleStart * percent / 100);
                cryptoBattle = (int)(cryptoBattleStart * percent / 100);

                panelAward.SetActive(true);

                bool win = false;
                if (value == "1")
                {
                    win = true;
                }
                else if (value == "-1")
                {
                    win = false;
                }
                else
                {
                    Debug.LogError("Batlle alliance bad VALUE: " + value);
                }
                    

                labelAward.text = win ? LocalizationManager.GetWord("WinBatlleAlliance") : LocalizationManager.GetWord("LoseBatlleAlliance");
                panelCoin.SetActive(win);

                int cryptos = 0;
                int golds = 0;
                if (win)
                {
                    cryptos = cryptoBattle;
                    golds = goldBattle;

                    Quest.Set(TypeQuest.Type.WinAlliance, 1);
                }

                cryptoAward.text = cryptos.ToString();
                goldAward.text = golds.ToString();

                EncriptValue.AddInt("Crypto", cryptos);
                EncriptValue.AddInt("Gold", golds);

                UIMenu.GetCrypto();
                UIMenu.GetGold();

                UIMenu.instance.SetCrypto();
                UIMenu.instance.SetGold();

                // Resets the battle flag on the profile so the result is marked as handled.
                NetworkAsync.Profile.ProfilePlayer.Set("Batlle", "0");
                PlayerSave.Save();
            }
        }

        /// <summary>
        /// After two seconds, shows the alliance season result, with the same band logic as the
        /// player version but using the alliance keys. A place of 0 means nothing to show.
        /// </summary>
        IEnumerator UpdateLeagueAlliance(int place, int _idLeague)
        {
            yield return new WaitForSeconds(2);

            if (place == 0)
                yield break;

            panelAward.SetActive(true);

            // Unlike the player version, this always uses the previous league, clamped at 0: an id
            // of 2 gives 1, and 0 gives 0.
            var afterLeague = _idLeague > 0 ? _idLeague - 1 : 0;

            int cryptos = 0, golds = 0;
            if (place <= int.Parse(Improvement.jd2["LeagueAlliance_win"].ToString()))
            {
                cryptos = int.Parse(Improvement.jd2["LeagueAlliance_Award"][afterLeague]["win_crypto"].ToString());
                cryptoAward.text = cryptos.ToString();
                
                golds = int.Parse(Improvement.jd2["LeagueAlliance_Award"][afterLeague]["win_gold"].ToString());
                goldAward.text = golds.ToString();

                labelAward.text = LocalizationManager.GetWord("YouWinLeagueAlliance") + " " + LocalizationManager.GetWord("LeagueAlliance_" + afterLeague) + System.Environment.NewLine +
                                  LocalizationManager.GetWord("YourPlace") + " " + place + System.Environment.NewLine;

                panelCoin.SetActive(true);
            }
            else if (place > int.Parse(Improvement.jd2["LeagueAlliance_win"].ToString()) && place <= int.Parse(Improvement.jd2["LeagueAlliance_lose"].ToString()))
            {
                cryptos = int.Parse(Improvement.jd2["LeagueAlliance_Award"][afterLeague]["crypto"].ToString());
                cryptoAward.text = cryptos.ToString();

                golds = int.Parse(Improvement.jd2["LeagueAlliance_Award"][afterLeague]["gold"].ToString());
                goldAward.text = golds.ToString();

                labelAward.text = LocalizationManager.GetWord("YouFinishLeagueAlliance") + " " + LocalizationManager.GetWord("LeagueAlliance_" + afterLeague) + System.Environment.NewLine +
                                  LocalizationManager.GetWord("YourPlace") + " " + place + System.Environment.NewLine;

                panelCoin.SetActive(true);
            }
            else if (place > int.Parse(Improvement.jd2["LeagueAlliance_lose"].ToString()))
            {
                cryptos = 0;
                cryptoAward.text = cryptos.ToString();

                golds = 0;
                goldAward.text = golds.ToString();

                labelAward.text = LocalizationManager.GetWord("YouLoseLeagueAlliance") + " " + LocalizationManager.GetWord("LeagueAlliance_" + afterLeague) + System.Environment.NewLine +
                                  LocalizationManager.GetWord("YourPlace") + " " + place;

                panelCoin.SetActive(false);
            }

            EncriptValue.AddInt("Crypto", cryptos);
            EncriptValue.AddInt("Gold", golds);

            // Resets the alliance place flag and stores the league id.
            NetworkAsync.Profile.ProfilePlayer.Set("PlaceAlliance", "0");
            PlayerSave.SetInt("TypePLNumberAlliance", _idLeague);
            PlayerSave.Save();
        }

        /// <summary>
        /// Fills the current battle view: names, scores and icons, the score bar, the member list
        /// with each member's contribution, the player's share and expected reward, and recent
        /// win/loss markers.
        /// </summary>
        public void SetDataBatlle(JsonData jd)
        {
            dataBatlle[0].text = jd["my_name"].ToString();
            dataBatlle[1].text = jd["enemy_name"].ToString();
            dataBatlle[2].text = jd["my_info"].ToString();
            dataBatlle[3].text = jd["enemy_info"].ToString();

            iconAlliance[0].sprite = RuntimeResources.assets["alliance_icon"].LoadAsset<Sprite>(jd["my_icon"].ToString());
            iconAlliance[1].sprite = RuntimeResources.assets["alliance_icon"].LoadAsset<Sprite>(jd["enemy_icon"].ToString());

            idEnemy = jd["enemy_id"].ToString();

            // An enemy id of "0" means no current opponent, so the battle panel stays hidden.
            panelBatlle.SetActive(idEnemy != "0");

            int myInfo = int.Parse(jd["my_info"].ToString());
            int enemyInfo = int.Parse(jd["enemy_info"].ToString());

            // Own score divided by the total. With 30 against 10 the bar is 0.75; with both at 0
            // it sits at 0.5 instead of dividing by zero.
            infoFill.fillAmount = myInfo + enemyInfo == 0 ? 0.5f : (float)myInfo / ((float)myInfo + (float)enemyInfo);

            float procent = 0;
            float infoAll = 0;

            RemovePanelPlayer();

            int yourContributionNum = 0;

            // Adds up every member's score in infoAll and records the current player's index. If
            // the player is not found, the index stays 0 and the first member's share is used.
            for (int i = 0; i < jd["my_players"].Count; i++)
            {
                //Instatiate player
                GameObject go = Instantiate(prefabPanel, parentList);
                go.GetComponent<PanelRank>().SetData(
                    jd["my_players"][i]["place"].ToString(),
                    jd["my_players"][i]["name"].ToString(),
                    " +" + jd["my_players"][i]["info"].ToString(),
                    jd["my_players"][i]["id"].ToString(),
                    RuntimeResources.IconPlayer(jd["my_players"][i]["icon_player"].ToString()),
                    false, false, jd["my_players"][i]["status_alliance"].ToString(),
                     i % 2 != 0 ? LeaderboardUI.instance.colorNextPanel : Color.black);
                listPLayer.Add(go);

                infoAll += float.Parse(jd["my_players"][i]["info"].ToString());

                if (PlayerSave.GetString("PlayerID") == jd["my_players"][i]["id"].ToString())
                {
                    yourContributionNum = i;
                }
            }

            // The player's score as a percentage of the total, or 0 when the player scored
            // nothing; this also avoids 0/0 when the total is 0. With 20 out of 80 the share is
            // 25.
            procent = float.Parse(jd["my_players"][yourContributionNum]["info"].ToString(), System.Globalization.CultureInfo.InvariantCulture) != 0 ?
            float.Parse(jd["my_players"][yourContributionNum]["info"].ToString(), System.Globalization.CultureInfo.InvariantCulture) / infoAll * 100 : 0;

            yourContribution.text = procent.ToString("F1") + " %";

            // Uses the same formula as BatlleFinish, so this shows what a win would pay at the
            // current share.
            goldBattle = (int)(goldBattleStart * procent / 100);
            cryptoBattle = (int)(cryptoBattleStart * procent / 100);

            yourAwardGold.text = goldBattle.ToString();
            yourAwardCrypto.text = cryptoBattle.ToString();

            // Hides every slot, then shows one per result. list_battle must not have more entries
            // than winLose has slots.
            for (int i = 0; i < winLose.Length; i++)
            {
                winLose[i].SetActive(false);
            }
            for (int i = 0; i < jd["list_battle"].Count; i++)
            {
                winLose[i].SetActive(true);
                // Values other than "1" or "-1" leave both markers hidden in that slot.
                winLose[i].transform.Find("Win").gameObject.SetActive(jd["list_battle"][i].ToString() == "1");
                winLose[i].transform.Find("Lose").gameObject.SetActive(jd["list_battle"][i].ToString() == "-1");
            }
        }

        /// <summary>
        /// true opens the player's own alliance; false opens the enemy saved by the last
        /// SetDataBatlle.
        /// </summary>
        public void OpenProfileAlliance(bool myAlliance)
        {
            AllianceControll.instance.MoreAlliance(!myAlliance ? idEnemy : NetworkAsync.Alliance.Alliance.AllianceID);
            AllianceUI.instatnce.panelAlliance.SetActive(true);

            Analytics.CustomEvent("Open profile alliance from batlle", new Dictionary<string, object>());
        }
    }
}

/// <summary>
/// Fills one award divider: a localised label, the crypto and gold amounts, a cup when asked, and a
/// gold part that is hidden when gold is 0.
/// </summary>
public class PanelPlace : MonoBehaviour
{
    [SerializeField] private GameObject cupImg;
    [SerializeField] private GameObject panelGold;
    [SerializeField] private Text crypto;
    [SerializeField] private Text gold;
    [SerializeField] private Text lang;

    public void Set(int _crypto, int _gold, bool cup)
    {
        lang.text = LocalizationManager.GetWord("Award");
        crypto.text = _crypto.ToString();
        gold.text = _gold.ToString();

        cupImg.SetActive(cup);
        panelGold.SetActive(_gold != 0);
    }
}
