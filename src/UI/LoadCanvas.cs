using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Makes the loading canvas that covers the screen until the level is ready.
/// </summary>
public class LoadCanvas
{
    /// <summary>
    /// A canvas kept from an earlier load is shown again instead of making a second one.
    /// </summary>
    public void Create()
    {
        if (ControlGame.canvasLoadLevel != null)
        {
            ControlGame.canvasLoadLevel.GetComponent<SmothCanvas>().SetActive(false);
            return;
        }

        GameObject canvas = new GameObject("LoadCanvas");
        GameObject background = new GameObject("Background");
        background.transform.SetParent(canvas.transform);
        background.AddComponent<Image>().color = Color.black;
        canvas.AddComponent<SmothCanvas>();
        Object.DontDestroyOnLoad(canvas);

        ControlGame.canvasLoadLevel = canvas;
    }
}
