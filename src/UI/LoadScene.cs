using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Script of the "load" scene: shows the loading canvas, downloads the base of the profile chosen for a
/// watch or a test, and opens the scene named in nameLoad.
/// </summary>
public class LoadScene : MonoBehaviour
{
    public static string nameLoad;

    IEnumerator Start()
    {
        LoadCanvas load = new LoadCanvas();
        load.Create();
        LoadGame.load = true;
        string id = ControlGame._typeGame == ControlGame.TypeGame.WatchBase ? ProfileBase.idWatchBase : ControlGame._typeGame == ControlGame.TypeGame.TestBase ? ProfileBase.idTestBase : string.Empty;
        if (id != string.Empty)
        {
            ProfileBase.LoadData(id);
            while (ProfileBase.load)
            {
                yield return null;
            }
            // No enemy is chosen: the menu after this scene loads the player's own base again.
            ProfileBase.idEnemy = string.Empty;
        }
        SceneManager.LoadSceneAsync(nameLoad);
    }
}
