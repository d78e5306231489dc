/*
 * Fills one row of an attack list with a player's name, alliance, crypto and info, and opens that
 * player's profile. Attack checks the connection, then opens the enemy finder in revenge mode for
 * the stored id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class PanelAttack : MonoBehaviour
{
    [SerializeField] private GameObject buttonAttack;
    [SerializeField] private Text nameText;
    [SerializeField] private Text nameAlliance;
    [SerializeField] private Text crypto;
    [SerializeField] private Text info;
    [SerializeField] private Text lang;
    private string id;

    public void Set(string _id, string _name, string _nameAlliance, string _info, string _crytpo, string _status, string attack)
    {
        lang.text = LocalizationManager.GetWord("Attack");
        id = _id;
        // "-1" marks a missing value: an unknown name shows the localized "NotData" text, and an
        // unknown alliance hides its label.
        nameText.text = (_name != "-1") ? _name : LocalizationManager.GetWord("NotData");
        nameAlliance.text = _nameAlliance;
        crypto.text = _crytpo;
        info.text = _info;
        nameAlliance.enabled = _nameAlliance != "-1";
        // Shown only for a known player whose status and attack values are both "0".
        buttonAttack.SetActive(_name != "-1" && _status == "0" && attack == "0");
    }

    public void OpenProfile()
    {
        // The analytics event below is sent even when the id is "-1" and no profile opens.
        if(id != "-1")
            NetworkAsync.Alliance.AllianceControll.instance.OpenProfilePlayer(id);
        Analytics.CustomEvent("Open profile player from list attack", new Dictionary<string, object>());
    }

    public void Attack()
    {
        AudioManager.Play("Button");
        CheckInternet.Connect(true);
        StartCoroutine(_connect());
    }

    IEnumerator _connect()
    {
        // Waits one frame at a time until the connection check started in Attack finishes, and
        // stops if it failed.
        while (CheckInternet.load)
        {
            yield return null;
        }

        if (!CheckInternet.connect) yield break;

        // The revenge and list flags are set before the finder panel opens and the id's data
        // loads.
        FindEnemy.instance.takeRevenge = true;
        GameControllInLevel.afterListAttack = true;

        FindEnemy.instance.OpenPanelFind();
        ProfileBase.LoadData(id);
        Analytics.CustomEvent("Attack from list attack", new Dictionary<string, object>());
    }
}
