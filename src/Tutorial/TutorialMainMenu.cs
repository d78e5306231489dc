/*
 * _Start shows the tutorial panel only when startTutorial is set and TutorialMenuBuyEnemy is still
 * 0, which a missing key also reads as. OpenFindPanel shows the find panel.
 */
using UnityEngine;

public class TutorialMainMenu : MonoBehaviour
{
    public static TutorialMainMenu instance;

    public bool startTutorial;
    public bool editorStart;

    [SerializeField] GameObject panelTutorial;
    [SerializeField] GameObject panelFind;

    void Awake()
    {
        instance = this;
    }

    public void _Start()
    {
        if (panelTutorial != null)
        {
            panelTutorial.SetActive(startTutorial && PlayerSave.GetInt("TutorialMenuBuyEnemy", false) == 0);
        }
    }

    public void OpenFindPanel()
    {
        if (panelFind != null)
        {
            panelFind.SetActive(true);
        }
    }
}
