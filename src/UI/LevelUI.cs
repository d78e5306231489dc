using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Player controls of the attack screen: health, stamina, walk mode and the action buttons.
/// </summary>
public class LevelUI : MonoBehaviour
{
    public static LevelUI instance;

    public GameObject butGunMode;

    public GameObject butStealth;

    public GameObject buttonAttack;

    public Image imgWalk;

    /// <summary>
    /// 0 while running, 1 while walking.
    /// </summary>
    public Sprite[] spriteWalk;

    public Text numberInvisible;

    public Image playerLiveImg;

    [SerializeField]
    private Image imgFilledWalk;

    void Awake()
    {
        instance = this;
    }

    public void _Start()
    {
        playerLiveImg.fillAmount = 1;
        buttonAttack.SetActive(false);
        imgFilledWalk.fillAmount = 1;
    }

    public void SetFilledWalk(float max, float current)
    {
        imgFilledWalk.fillAmount = current / max;
    }
}
