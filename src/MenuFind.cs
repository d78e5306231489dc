/*
 * Drives a find panel whose buttons move the camera to base objects. Start caches each group's
 * Button and its child Text. Open shows the panel and calls Active, which dims and disables every
 * button, then re-enables those whose target exists in ControlGame. Click moves the camera to the
 * matching object, and the server button picks the server nearest the main camera.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuFind : MonoBehaviour
{
    public static MenuFind instance;

    public GameObject panelFind;

    [SerializeField]
    private AlphaGroup[] groupButtons;

    private Button[] buttons;

    private Text[] nameButton;

    /// <summary>
    /// Localization keys, one per button group at the same index; an empty key gives an empty
    /// label.
    /// </summary>
    [SerializeField]
    private string[] nameKey;

    private void Awake()
    {
        MenuFind.instance = this;
    }

    private void Start()
    {
        // Active and SetActive index these arrays, so Start must have run before Open is called.
        this.buttons = new Button[this.groupButtons.Length];
        this.nameButton = new Text[this.groupButtons.Length];
        for (int i = 0; i < this.groupButtons.Length; i++)
        {
            this.buttons[i] = this.groupButtons[i].GetComponent<Button>();
            this.nameButton[i] = this.groupButtons[i].transform.Find("Text").GetComponent<Text>();
        }
    }

    public static void Open()
    {
        MenuFind.instance.panelFind.SetActive(true);
        MenuFind.instance.Active();
    }

    public void Active()
    {
        for (int i = 0; i < this.groupButtons.Length; i++)
        {
            this.buttons[i].interactable = false;
            this.groupButtons[i].SetAlpha(0.4f);
            this.nameButton[i].text = (this.nameKey[i] != string.Empty) ? LocalizationManager.GetWord(this.nameKey[i]) : string.Empty;
        }
        // Indexes match Click: 0 console, 1 laboratory, 3 servers, 4 drone base; 5 is enabled
        // whenever this runs, and no check here enables 2.
        if (ControlGame.instance.controlConsole != null)
        {
            this.SetActive(0);
        }
        if (ControlGame.instance.laboratory != null)
        {
            this.SetActive(1);
        }
        if (ControlGame.instance.server.Count > 0)
        {
            this.SetActive(3);
        }
        if (ControlGame.instance.baseDrones != null)
        {
            this.SetActive(4);
        }
        this.SetActive(5);
        // During the tutorial, until TutorialMenuBuyEnemy is set, every button is disabled again,
        // overriding the checks above.
        if (TutorialMainMenu.instance.startTutorial && PlayerSave.GetInt("TutorialMenuBuyEnemy", false) == 0)
        {
            for (int j = 0; j < this.groupButtons.Length; j++)
            {
                this.buttons[j].interactable = false;
                this.groupButtons[j].SetAlpha(0.4f);
            }
        }
        if (TutorialMainMenu.instance.editorStart)
        {
            TutorialMainMenu.instance.OpenFindPanel();
        }
    }

    public void SetActive(int value)
    {
        this.buttons[value].interactable = true;
        this.groupButtons[value].SetAlpha(1f);
    }

    public void Click(int value)
    {
        AudioManager.Play("Button");
        // Indexes other than 0, 1, 3 and 4 only play the sound.
        if (value == 0)
        {
            FallowCamera.instance.SetMoveCamera(ControlGame.instance.controlConsole.transform.position);
        }
        if (value == 1)
        {
            FallowCamera.instance.SetMoveCamera(ControlGame.instance.laboratory.transform.position);
        }
        if (value == 3)
        {
            FallowCamera.instance.SetMoveCamera(this.GetClosest(ControlGame.instance.server).position);
        }
        if (value == 4)
        {
            FallowCamera.instance.SetMoveCamera(ControlGame.instance.baseDrones.transform.position);
        }
    }

    public Transform GetClosest(List<ServerEnemy> joing)
    {
        // Returns null when the list is empty or every entry is null; otherwise the nearest
        // non-null server to the main camera, the earlier one on a tie since the comparison is
        // strict.
        Transform result = null;
        float closestDistance = float.PositiveInfinity;
        float distance = 0f;
        Vector3 position = Camera.main.transform.position;
        for (int i = 0; i < joing.Count; i++)
        {
            if (joing[i] != null)
            {
                distance = Vector3.Distance(joing[i].transform.position, position);
                if (distance < closestDistance)
                {
                    result = joing[i].transform;
                    closestDistance = distance;
                }
            }
        }
        return result;
    }
}
