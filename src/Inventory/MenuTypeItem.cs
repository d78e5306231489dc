/*
 * Keeps a static handle to the level screen's item buttons, so other code can show or hide one
 * button by its index in items.
 */
using UnityEngine;

/// <summary>
/// Item buttons of the level screen.
/// </summary>
public class MenuTypeItem : MonoBehaviour
{
    public static MenuTypeItem instance;

    [SerializeField]
    private GameObject[] items;

    private void Awake()
    {
        instance = this;
    }

    public void SetActive(int i)
    {
        items[i].SetActive(true);
    }

    public void SetDeactive(int i)
    {
        items[i].SetActive(false);
    }
}
