/*
 * Sends a complaint message as a form post to the server's chat script, then removes itself.
 * DontDestroyOnLoad keeps the object alive through scene loads so the coroutine can finish. The
 * callback runs only when the post succeeds, and the object is destroyed 0.2 seconds after either
 * outcome.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class SetMail : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void Set(string from, string theme, string message, UnityAction _event)
    {
        StartCoroutine(_setMail(from, theme, message, _event));
    }

    IEnumerator _setMail(string from, string theme, string message, UnityAction clickEvent)
    {
        WWWForm form = new WWWForm();
        form.AddField("From", from);
        form.AddField("Theme", theme);
        form.AddField("Message", message);

        WWW hs_post = new WWW(ServerData.hosts[ServerData.valueHost] + "/Replica/Chat/setComplaint.php?", form);
        yield return hs_post;
        if (hs_post.error != null)
        {
            Debug.Log("There was an error send mail: " + hs_post.error);
        }
        else
        {
            Debug.Log("Send mail!: " + hs_post.text);
            Debug.Log("Theme: " + theme + ", Message: " + message);
            // A null callback is allowed and is skipped.
            if (clickEvent != null)
                clickEvent();
        }

        yield return new WaitForSeconds(0.2f);
        Destroy(gameObject);
    }
}
