/*
 * Drives a panel that shows a player's profile, and a second panel that lists the alliance invites
 * sent to the local player. OpenProfilePlayer stores the viewed id, requests data through
 * ProfilePlayer.GetMore and hides the base buttons. Profile then fills the text fields and decides
 * whether the invite button, the level note and the watch and test base buttons are shown, using
 * the viewed id, its level and Alliance.listIdAlliance. OpenPanelInvite clears old invite rows and
 * requests invites, while SetList either builds rows or only turns on the update markers.
 * WatchBase and TestBase store the id and start the profile's scene after a short delay.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using NetworkAsync.Alliance;

namespace NetworkAsync.Profile
{
    using Alliance = NetworkAsync.Alliance.Alliance;

    public class ProfilePlayerUI : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so it points to the most recently awakened component.
        /// </summary>
        public static ProfilePlayerUI instance;
        [Space(15)]
        [Header("Profile player")]
        [SerializeField] GameObject panelProfile;
        /// <summary>
        /// Indexes 0 to 5 hold name, level, sum_info, alliance name, place_info and place_shadow,
        /// so the array needs at least six entries.
        /// </summary>
        [SerializeField] Text[] dataPlayer;
        [SerializeField] Text statusNetwork;
        [SerializeField] Image imgFlag;
        [SerializeField] Image iconAlliance;
        [SerializeField] Image imgRang;
        [SerializeField] Image iconPlayer;
        [SerializeField] Color statusColor;
        /// <summary>
        /// Alliance id of the viewed player, taken from the last Profile call and used by
        /// MoreAlliance.
        /// </summary>
        string idAlliance = "";
        [SerializeField] GameObject panel;
        [SerializeField] GameObject imgLoad;
        [SerializeField] GameObject buttonInvite;
        /// <summary>
        /// Alliance name from the last Profile call. The value "not_all" stops MoreAlliance from
        /// opening anything.
        /// </summary>
        string _nameData;
        /// <summary>
        /// Id of the viewed player. OpenProfilePlayer sets it, and Profile, Invite, WatchBase and
        /// TestBase read it.
        /// </summary>
        string id;
        int lvl;
        [SerializeField]
        Text needLvl;

        [Space(20)]
        [SerializeField] GameObject panelInvite;
        [SerializeField] GameObject imgLoadInvite;
        [SerializeField] GameObject panelInviteLoad;
        [SerializeField] GameObject prefabInvite;
        [SerializeField] GameObject panelSure;
        [SerializeField] Transform parentInvite;
        string idAllianceInvite;
        [SerializeField] GameObject[] imgUpdate;

        [SerializeField] Transform mapParent;
        GameObject planBase;

        [SerializeField] GameObject buttonWatch;
        [SerializeField] GameObject buttonTest;
        /// <summary>
        /// Suffix appended to "Scene_" when WatchBase or TestBase starts a scene.
        /// </summary>
        string sceneProfile = "";

        /// <summary>
        /// Invite rows created by SetList. OpenPanelInvite destroys them so a reopened panel starts
        /// empty.
        /// </summary>
        List<GameObject> objList = new List<GameObject>();

        void Awake()
        {
            instance = this;
        }

        public void OpenProfilePlayer(string _id)
        {
            // The id list is requested only when the local player belongs to an alliance. Profile
            // later searches Alliance.listIdAlliance for the viewed id.
            if (Alliance.AllianceID != String.Empty)
                Alliance.GetListIdAlliance(Alliance.AllianceID);

            Analytics.CustomEvent("Open profile player", new Dictionary<string, object>());

            id = _id;
            ProfilePlayer.GetMore(_id, ProfilePlayer.Type.Profile);
            // Hides the level note and the base buttons until Profile has data to decide them.
            CheckButtonInvite();
        }

        public void CheckButtonInvite()
        {
            needLvl.gameObject.SetActive(false);
            SetButtonBase(false);
        }

        public void Profile(JsonData _data)
        {
            // int.Parse throws if the level field is not integer text.
            lvl = int.Parse(_data["level"].ToString());

            dataPlayer[3].transform.parent.gameObject.SetActive(_data["name_alliance"].ToString() != "not_all");
            _nameData = _data["name_alliance"].ToString();
            dataPlayer[0].text = _data["name"].ToString();
            dataPlayer[1].text = lvl.ToString();
            dataPlayer[2].text = _data["sum_info"].ToString();
            dataPlayer[3].text = _data["name_alliance"].ToString();
            dataPlayer[4].text = _data["place_info"].ToString();
            dataPlayer[5].text = _data["place_shadow"].ToString();

            // Only the text "0" counts as offline. Any other value counts as online.
            bool status = _data["status"].ToString() != "0";
            if (status)
            {
                statusNetwork.text = LocalizationManager.GetWord("AllianceUI_Online");
                statusNetwork.color = Color.green;
            }
            else
            {
                statusNetwork.text = LocalizationManager.GetWord("AllianceUI_Offline");
                statusNetwork.color = statusColor;
            }

            imgFlag.sprite = RuntimeResources.Flag(_data["country"].ToString());
            idAlliance = _data["id_alliance"].ToString();
            iconAlliance.sprite = AllianceUI.IconAlliance(_data["icon_alliance"].ToString());

            sceneProfile = _data["scene"].ToString();

            imgRang.sprite = RangController.RangPlayer(_data["rang"].ToString());
            iconPlayer.sprite = RuntimeResources.IconPlayer(_data["icon"].ToString());

            // Becomes true when the viewed id appears in the alliance id list. The loop does not
            // stop at a match, so duplicate entries give the same result.
            bool checkInviteList = false;
            for (int i = 0; i < Alliance.listIdAlliance.Count; i++)
            {
                if (Alliance.listIdAlliance[i] == id)
                {
                    checkInviteList = true;
                }
            }

            // The invite button shows only if all of these hold: the local player created the
            // alliance, the alliance type is "invite", the local player is in an alliance, the
            // viewed player is someone else, that player is not already listed, and that player's
            // level is at least levelToOpenLeague + 1. For example, with levelToOpenLeague 4,
            // level 5 qualifies and level 4 does not.
            buttonInvite.SetActive(PlayerSave.GetString("PlayerID") == Alliance.AllianceIDCreator 
                                   && Alliance.AllianceType == "invite"
                                   && Alliance.AllianceID != String.Empty
                                   && PlayerSave.GetString("PlayerID") != id
                                   && !checkInviteList
                                   && lvl >= LvlManager.instance.levelToOpenLeague + 1);

            needLvl.text = LocalizationManager.GetWord("NeedLevel") + " " + (LvlManager.instance.levelToOpenLeague + 1);
            // For the same example, a level 4 player in an "invite" alliance gets the note with
            // the required level 5 instead of the button.
            needLvl.gameObject.SetActive(Alliance.AllianceType == "invite" 
                                         && lvl < LvlManager.instance.levelToOpenLeague + 1);

            // Watch and test buttons appear only for a listed member of the local player's
            // alliance who is not the local player.
            SetButtonBase(checkInviteList 
                          && Alliance.AllianceID != String.Empty
                          && PlayerSave.GetString("PlayerID") != id);
        }

        public void MoreAlliance()
        {
            if (_nameData != "not_all")
            {
                AllianceUI.instatnce.panelAlliance.SetActive(true);
                AllianceControll.instance.MoreAlliance(idAlliance, string.Empty);
                panelProfile.GetComponent<AnimationMenu>().Close();
            }
        }

        /// <summary>
        /// Panel(true) shows the content and hides the loader, and Panel(false) does the reverse.
        /// In both cases the profile panel itself is activated.
        /// </summary>
        public void Panel(bool _open)
        {
            panelProfile.SetActive(true);
            panel.SetActive(_open);
            imgLoad.SetActive(!_open);
        }

        public void Invite()
        {
            Alliance.SetInvite(Alliance.AllianceID, id);

            Analytics.CustomEvent("Invite player from profile", new Dictionary<string, object>());
        }

        public void OpenPanelInvite()
        {
            // Shows the loading state and destroys rows from a previous opening, so the reply can
            // refill parentInvite without duplicates.
            Alliance.GetMyInvite(true);
            panelInvite.SetActive(true);
            imgLoadInvite.SetActive(true);
            panelInviteLoad.SetActive(false);

            for (int i = 0; i < objList.Count; i++)
            {
                Destroy(objList[i]);
            }
            objList.Clear();
        }

        /// <summary>
        /// With createPanel true, a row is built for each invite whose id differs from the current
        /// alliance, and the last entry's id is saved under "AlInviteIcon". With createPanel false,
        /// only the last entry is compared with that saved id, and the markers turn on when it
        /// differs. An empty list builds nothing and leaves the markers off.
        /// </summary>
        public void SetList(JsonData  jd, bool createPanel)
        {
            // CloseLoad already turns the markers off, so the later HaveInvite(true) is the only
            // way they end up lit.
            CloseLoad();
            for (int i = 0; i < jd.Count; i++)
            {
                if (createPanel)
                {
                    if (Alliance.AllianceID != jd[i]["id"].ToString())
                    {
                        GameObject _panel = Instantiate(prefabInvite, parentInvite);
                        _panel.GetComponent<PanelInvite>().Set(jd[i]["id"].ToString(), jd[i]["icon"].ToString(), jd[i]["name"].ToString());
                        objList.Add(_panel);
                    }

                    if (i == jd.Count - 1)
                    {
                        PlayerSave.SetString("AlInviteIcon", jd[i]["id"].ToString(), true);
                        HaveInvite(false);
                    }
                }
                else
                {
                    if (i == jd.Count - 1 && PlayerSave.GetString("AlInviteIcon") != jd[i]["id"].ToString())
                        HaveInvite(true);
                }
            }
        }

        public void CloseLoad()
        {
            panelInviteLoad.SetActive(true);
            imgLoadInvite.SetActive(false);
            HaveInvite(false);
        }

        /// <summary>
        /// Row chosen in PanelSureOpen and removed by Accept, so PanelSureOpen must run before
        /// Accept.
        /// </summary>
        PanelInvite s_panelInvite;
        public void PanelSureOpen(string _id, PanelInvite _panel)
        {
            panelSure.SetActive(true);
            idAllianceInvite = _id;
            s_panelInvite = _panel;
        }

        void SetButtonBase(bool value)
        {
            buttonWatch.SetActive(value);
            buttonTest.SetActive(value);
        }

        /// <summary>
        /// Leaves the current alliance, joins the chosen one, drops that alliance from the invite
        /// list and removes its row.
        /// </summary>
        public void Accept()
        {
            Alliance.LeaveAlliance(Alliance.AllianceID, PlayerSave.GetString("PlayerID"));
            Alliance.JoinAlliance(idAllianceInvite, PlayerSave.GetString("PlayerID"));
            Alliance.SetListInviteRemove(idAllianceInvite);

            s_panelInvite.RemovePanel();
        }

    	public void WatchBase()
    	{
            UIMenu.instance.panelLoadAnswer.SetActive(true);
    	    ProfileBase.idWatchBase = id;	        	    
    	    StartCoroutine(_watch());
    	}

        IEnumerator _watch()
        {
            // The loading panel stays up for 1.3 seconds before the scene starts. The id stored in
            // ProfileBase is what the new scene receives.
            yield return new WaitForSeconds(1.3f);
            MainMenu.instance.StartScene("Scene_" + sceneProfile, ControlGame.TypeGame.WatchBase);       
        }

        public void TestBase()
        {
            UIMenu.instance.panelLoadAnswer.SetActive(true);
            ProfileBase.idTestBase = id;
            StartCoroutine(_test());
        }

        IEnumerator _test()
        {
            yield return new WaitForSeconds(1.3f);
            MainMenu.instance.StartScene("Scene_" + sceneProfile, ControlGame.TypeGame.TestBase);          
        }

        /// <summary>
        /// Turns every update marker on or off together.
        /// </summary>
        public void HaveInvite(bool value)
        {
            for (int i = 0; i < imgUpdate.Length; i++)
            {
                imgUpdate[i].SetActive(value);
            }
        }
    }
}
