/*
 * Turns the saved score into a player level on a square-root curve and keeps the saved level, the
 * award panel, the league unlock and the menu progress bar in step with it. _Start runs the _s
 * coroutine, which calls CurrentLevel first; that call sets m, nextLevel and the award amounts
 * that GetLevel, the fill bar and OpenAward then read. A level gain sets the PanelAwardNewLevel
 * flag, and only _connect clears it after paying out, so an award skipped for lack of connection
 * is offered again on a later _Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LvlManager : MonoBehaviour
{
    public static LvlManager instance;

    private int cryptoCoin;
    private int goldCoin;
    [HideInInspector]
    public int nextLevel;
    [HideInInspector]
    public int m;
    [SerializeField]
    GameObject panel;
    [SerializeField]
    private Text text;
    [SerializeField]
    Text crypto;
    [SerializeField]
    Text gold;
    [SerializeField]
    private int index = 49;
    [SerializeField]
    private int indexCrypto = 3500000;
    [SerializeField]
    private int indexGold = 300;
    [SerializeField]
    GameObject buttonLeague;
    [Tooltip("Open league, join alliance")]
    public int levelToOpenLeague = 5;

    void Awake()
    {
        instance = this;
    }

    public void _Start()
    {
        // StartCoroutine fails on an inactive GameObject in Unity, so the call is skipped then.
        if (gameObject.activeSelf)
        {
            StartCoroutine(_s());
        }
    }

    IEnumerator _s()
    {
        int score = PlayerSave.GetInt("LvlPlayerScore");
        int lvl = PlayerSave.GetInt("LevelPlayer");
        int x = CurrentLevel(score);

        if (lvl < x)
        {
            PlayerSave.SetInt("PanelAwardNewLevel", 1);
            yield return new WaitForSecondsRealtime(1);
            NetworkAsync.Profile.ProfilePlayer.Set("Level", x.ToString(), "");
            PlayerSave.SetInt("LevelPlayer", x);
            PlayerSave.Save();
        }

        // Checked apart from the level-gain branch, so a flag left at 1 by an earlier run still
        // opens the award; the amounts come from the current level x, e.g. level 2 pays 2645
        // crypto and 24 gold.
        if (PlayerSave.GetInt("PanelAwardNewLevel") == 1)
        {
            OpenAward(cryptoCoin, goldCoin);
        }

        GetLevel(x, score);

        // Fraction of the way through the current level: with index 49 and score 10000, m is 9604
        // and nextLevel 12005, so the bar is 396/12005.
        UIMenu.instance.imgLevel.fillAmount = ((float)score - m) / nextLevel;

        // LevelSetToLeague makes this happen once; it triggers at levelToOpenLeague or above, so a
        // gain past that level still registers the player.
        if (PlayerSave.GetInt("LevelPlayer") >= levelToOpenLeague && PlayerSave.GetInt("LevelSetToLeague") == 0)
        {
            yield return new WaitForSecondsRealtime(0.2f);
            NetworkAsync.League.League.SetPlayerToLeague();
            PlayerSave.SetInt("LevelSetToLeague", 1);
            PlayerSave.Save();
            PanelOk.Open(LocalizationManager.GetWord("OpenLeague"));
        }

        buttonLeague.GetComponent<Button>().interactable = PlayerSave.GetInt("LevelPlayer") >= levelToOpenLeague;

        if (PlayerSave.GetInt("LvlTut2")==0 && PlayerSave.GetInt("LevelPlayer")>=1)
        {
            NetworkAsync.Profile.ProfilePlayer.Set("Tutorial", "2", "");
            PlayerSave.SetInt("LvlTut2", 1,true);
        }
    }

    /// <summary>
    /// Reads m and nextLevel, so CurrentLevel must have run for the same score first.
    /// </summary>
    public void GetLevel(int _lvl, int _score)
    {
        UIMenu.instance.lvlPlayerText.text = _lvl.ToString();
        UIMenu.instance.poitnLvlPlayerText.text = ((float)_score - m) + "/" + nextLevel.ToString();
        Statistic.instance.SetLvl(UIMenu.instance.poitnLvlPlayerText.text, ((float)_score - m) / nextLevel);
    }

    void OpenAward(int _crypto, int _gold)
    {
        CheckInternet.Connect(true);
        StartCoroutine(_connect(_crypto, _gold));
    }

    IEnumerator _connect(int _crypto, int _gold)
    {

        while (CheckInternet.load)
        {
            yield return null;
        }

        if (!CheckInternet.connect)
        {
            yield break;
        }

        panel.SetActive(true);

        crypto.text = _crypto.ToString();
        gold.text = _gold.ToString();

        EncriptValue.AddInt("Crypto", _crypto);
        EncriptValue.AddInt("Gold", _gold);

        UIMenu.GetCrypto();
        UIMenu.GetGold();
        UIMenu.instance.SetCrypto();
        UIMenu.instance.SetGold();

        PlayerSave.SetInt("PanelAwardNewLevel", 0);
        PlayerSave.Save();
    }

    public int GetLvl()
    {
        return PlayerSave.GetInt("LevelPlayer");
    }

    public int CurrentLevel(int value)
    {
        int y = 0;
        // Level is floor(sqrt(score)/index): score 10000 gives 100/49, so level 2; score 0 gives
        // level 0.
        y = (int)Mathf.Floor(Mathf.Sqrt(value) / index);

        Award(y);
        // m is the score where level y starts, (y*index)^2, and nextLevel is that level's width:
        // 9604 and 12005 for level 2.
        m = (int)Mathf.Pow(y * index, 2);
        nextLevel = (int)Mathf.Pow((y + 1) * index, 2) - m;

        return y;
    }

    public int Level(int value)
    {
        int y = 0;
        y = (int)Mathf.Floor(Mathf.Sqrt(value) / index);

        return y;
    }

    /// <summary>
    /// Same start score as m in CurrentLevel, without touching any field; NeedScore(2) is 9604.
    /// </summary>
    public int NeedScore(int value)
    {
        int y = 0;
        y = (int)Mathf.Floor(Mathf.Pow(value * index, 2));

        return y;
    }

    void Award(int value)
    {
        // Amounts grow with the square root of the level: level 2 gives sqrt(7000000)=2645 crypto
        // and sqrt(600)=24 gold; level 0 gives nothing.
        cryptoCoin = (int)Mathf.Sqrt(value * indexCrypto);
        goldCoin = (int)Mathf.Sqrt(value * indexGold);
    }
}
