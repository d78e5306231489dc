/*
 * Holds the level's decal objects, which stay as they are until LoadDecals switches each one on;
 * null slots are skipped.
 */
using UnityEngine;

public class DecalController : MonoBehaviour
{
    public static DecalController instance;

    [SerializeField] GameObject[] decals = new GameObject[0];

    void Awake()
    {
        instance = this;
    }

    public void LoadDecals()
    {
        for (int i = 0; i < decals.Length; i++)
        {
            if (decals[i] != null)
            {
                decals[i].SetActive(true);
            }
        }
    }
}
