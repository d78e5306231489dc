/*
 * Static handle to the alliance bank panel: Open stores the caller's Inventary and shows the
 * panel, while SetPanel only toggles it.
 */
using UnityEngine;

public class AllianceBank : MonoBehaviour
{
    public static AllianceBank instance;

    [SerializeField] GameObject panelBank;

    Inventary inventary;

    void Awake()
    {
        instance = this;
    }

    public void Open(Inventary _inventary)
    {
        inventary = _inventary;
        panelBank.SetActive(true);
    }

    public void SetPanel(bool value)
    {
        panelBank.SetActive(value);
    }
}
