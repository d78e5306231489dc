using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Script of the "load" scene: shows the loading canvas and opens the scene named in nameLoad.
/// </summary>
public class LoadScene : MonoBehaviour
{
    public static string nameLoad;

    void Start()
    {
        LoadCanvas load = new LoadCanvas();
        load.Create();
        LoadGame.load = true;
        SceneManager.LoadSceneAsync(nameLoad);
    }
}
