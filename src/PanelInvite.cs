/*
 * One row in the list of alliance invites: it shows the alliance icon and name and sets the button
 * labels. Accept waits for a connection check. It refuses if the player created an alliance that
 * has other members, joins at once when the player has no alliance, and otherwise opens a confirm
 * panel through ProfilePlayerUI. Reject removes the invite and the row. More opens the alliance
 * profile and closes the surrounding menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NetworkAsync.Alliance;
using NetworkAsync.League;
using NetworkAsync.Profile;
using System.Globalization;


public class PanelInvite : MonoBehaviour {

    [SerializeField] private Image icon;
    [SerializeField] private Text nameAlliance;

    [SerializeField] private Text[] lang;

    private string idAlliance;

    public void Set(string _idAlliance, string _icon, string _name)
    {
        idAlliance = _idAlliance;

        icon.sprite = Icon(_icon);
        nameAlliance.text = _name;

        lang[0].text = LocalizationManager.GetWord("Accept");
        lang[1].text = LocalizationManager.GetWord("Reject");
    }

    Sprite Icon(string code)
    {
        // Resources.Load returns null when no sprite exists at that path, which leaves the icon
        // empty.
        return Resources.Load<Sprite>("UI/Alliance/" + code);
    }

    public void More()
    {
        AudioManager.Play("Button");
        AllianceUI.instatnce.panelAlliance.SetActive(true);
        AllianceControll.instance.MoreAlliance(idAlliance);

        // The AnimationMenu must sit on the object exactly four parents above this row.
        transform.parent.transform.parent.transform.parent.transform.parent.GetComponent<AnimationMenu>().Close();
    }

    public void Accept()
    {
        AudioManager.Play("Button");

        CheckInternet.Connect();
        StartCoroutine(_connect());
        
    }

    IEnumerator _connect()
    {
        while (CheckInternet.load)
        {
            yield return null;
        }

        if (!CheckInternet.connect)
            yield break;

        // The count comes from the shared LeagueUI.jd and is parsed with the invariant culture. A
        // creator whose alliance has more than one member gets a message instead of switching.
        if (Alliance.AllianceID != string.Empty && PlayerSave.GetString("PlayerID") == Alliance.AllianceIDCreator &&
            int.Parse(LeagueUI.jd["alliance"]["count_player"].ToString(), CultureInfo.InvariantCulture) > 1)
        {
            PanelOk.Open(LocalizationManager.GetWord("CreatorAllianceLeave"));

            yield break;
        }

        if (Alliance.AllianceID == string.Empty)
        {
            Alliance.JoinAlliance(idAlliance, PlayerSave.GetString("PlayerID"));
            Alliance.SetListInviteRemove(idAlliance);
            RemovePanel();
        }
        else
        {
            // The player is already in an alliance, so the switch goes through ProfilePlayerUI's
            // confirm panel, which receives this row.
            ProfilePlayerUI.instance.PanelSureOpen(idAlliance, this);
            
        }
    }

    public void Reject()
    {
        AudioManager.Play("Button");
        NetworkAsync.Alliance.Alliance.SetListInviteRemove(idAlliance);
        RemovePanel();
    }

    public void RemovePanel()
    {
        // The short delay lets the button's own handling finish before the row is removed.
        Destroy(gameObject, 0.1f);
    }

}
