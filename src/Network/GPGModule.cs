/*
 * Reports achievement progress through Unity's Social API and logs whether it succeeded.
 */
using UnityEngine;

public static class GPGModule
{
    public static void SetAchivement(string id, int value)
    {
        Social.ReportProgress(id, value, (bool success) =>
        {
            Debug.Log("Achievement " + id + ": " + success);
        });
    }
}
