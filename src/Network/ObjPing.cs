/*
 * Fetches a server list from url and falls back to secondUrl when the first gives no host. It
 * passes the first non-blank line, or Error, to ServerData.ReturnValuePing, then destroys its own
 * object.
 */
using System.Collections;
using UnityEngine;

public class ObjPing : MonoBehaviour
{
    public void Set(string url, string secondUrl)
    {
        StartCoroutine(_Set(url, secondUrl));
    }

    IEnumerator _Set(string url, string secondUrl)
    {
        WWW www = new WWW(url);
        yield return www;

        string host = FirstHost(www);
        if (host == string.Empty)
        {
            Debug.Log("There was an error get servers list: " + www.error);

            www = new WWW(secondUrl);
            yield return www;

            host = FirstHost(www);
        }

        ServerData.ReturnValuePing(host != string.Empty ? host : "Error");

        Destroy(gameObject);
    }

    /// <summary>
    /// Returns empty on a request error or an all-blank body; for example, a body of "\n a \n"
    /// yields "a".
    /// </summary>
    string FirstHost(WWW www)
    {
        if (www.error != null)
            return string.Empty;

        string[] lines = www.text.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            if (lines[i].Trim() != string.Empty)
                return lines[i].Trim();
        }
        return string.Empty;
    }
}
