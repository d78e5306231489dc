/*
 * Shows and collects mined crypto and info through two server requests. Open fetches the current
 * amounts from getMining; Take waits for CheckInternet and then posts setMining, whose answer is
 * stored as the player's crypto and info totals and empties the bars. Both requests run through
 * _Open, which swaps the take button for a loading image and refreshes the menu totals on success.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class MiningCrypto : MonoBehaviour
{
    public static MiningCrypto instance;

    [SerializeField]
    private Text _text;

    [SerializeField]
    private Text _textInfo;

    /// <summary>
    /// Info amount from the last SetImage, recorded as a statistic by Take.
    /// </summary>
    private float mining;

    private float miningInfo;

    [SerializeField]
    private GameObject panelMining;

    [SerializeField]
    private GameObject imgLoad;

    [SerializeField]
    private GameObject buttonTake;

    [SerializeField]
    private Image imgMining;

    [SerializeField]
    private Image infoMining;

    [SerializeField]
    private float cryptoFromSec = 0.08f;

    [SerializeField]
    private float infoFromSec = 0.08f;

    private void Awake()
    {
        MiningCrypto.instance = this;
    }

    public void Open()
    {
        this.Active(true);
        this.panelMining.SetActive(false);
        // The panel stays hidden until the server answers. On a request error it stays hidden and
        // the take button comes back.
        base.StartCoroutine(this._Open("/Replica/Mining/getMining.php?"));
    }

    private IEnumerator _Open(string url)
    {
        WWWForm form = new WWWForm();
        form.AddField("idPlayer", PlayerSave.GetString("PlayerID", false));
        // The level sent is the third base parameter of the console object.
        form.AddField("Level", BaseSaveSystem.BaseSaveControl.GetParam(ControlConsole.instance.gameObject.GetComponent<BaseSaveSystem.ObjBase>().id)[2].ToString());
        WWW www = new WWW(ServerData.hosts[ServerData.valueHost] + url, form);
        yield return www;
        if (www.error != null)
        {
            Debug.Log("There was an error get the mining crypto: " + www.error);
            this.Active(true);
        }
        else
        {
            // The URL decides how the same crypto and info answer is used; invariant culture keeps
            // a decimal point parsing the same on any device locale.
            JsonData response = JsonMapper.ToObject(www.text);
            if (url == "/Replica/Mining/setMining.php?")
            {
                EncriptValue.SetInt("Crypto", int.Parse(response["crypto"].ToString(), CultureInfo.InvariantCulture));
                EncriptValue.SetDouble("InfoEncripted", double.Parse(response["info"].ToString(), CultureInfo.InvariantCulture));
                this.SetImage(0f, 0f);
            }
            else
            {
                this.SetImage(float.Parse(response["crypto"].ToString(), CultureInfo.InvariantCulture), float.Parse(response["info"].ToString(), CultureInfo.InvariantCulture));
            }
            this.panelMining.SetActive(true);
            this.Active(true);
            UIMenu.GetCrypto();
            TranscriptInfo.instance.GetInfo(0);
        }
    }

    public void Take()
    {
        CheckInternet.Connect(true);
        base.StartCoroutine(this._connect());
    }

    private IEnumerator _connect()
    {
        while (CheckInternet.load)
        {
            yield return null;
        }
        if (!CheckInternet.connect)
        {
            yield break;
        }
        this.Active(false);
        base.StartCoroutine(this._Open("/Replica/Mining/setMining.php?"));
        // This runs before the setMining answer arrives, since _Open pauses at its request, so the
        // statistic holds the info shown before taking, truncated: 12.7 records 12.
        Statistic.Set(Statistic.ListStat.MinedInfo, (int)this.mining, false);
        Analytics.CustomEvent("Take mining crypto and info", new Dictionary<string, object>());
    }

    public void SetImage(float crypto, float info)
    {
        // Without a console nothing is updated, mining included.
        if (ControlConsole.instance != null)
        {
            this.mining = info;
            // The info bar is scaled to half the console capacity: with spaceCrypto 100, crypto 40
            // and info 25 the bars fill 0.4 and 0.5 and read 40 / 100 and 25 / 50.
            this.imgMining.fillAmount = crypto / ControlConsole.instance.spaceCrypto;
            this.infoMining.fillAmount = info / (ControlConsole.instance.spaceCrypto / 2f);
            this._text.text = crypto + " / " + ControlConsole.instance.spaceCrypto;
            this._textInfo.text = info + " / " + (ControlConsole.instance.spaceCrypto / 2f).ToString("F0");
        }
    }

    private void Active(bool value)
    {
        // True shows the take button and hides the loading image; false does the reverse.
        this.buttonTake.SetActive(value);
        this.imgLoad.SetActive(!value);
    }
}
