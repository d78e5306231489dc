using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades a loading canvas out and hides it.
/// </summary>
public class SmothCanvas : MonoBehaviour
{
    [SerializeField]
    private float time = 0.5f;

    /// <summary>
    /// true fades the canvas out over time seconds and then hides it; false shows it at once.
    /// </summary>
    public void SetActive(bool value)
    {
        gameObject.SetActive(true);
        StopAllCoroutines();
        if (value)
        {
            StartCoroutine(Smoth());
        }
        else
        {
            SetAlpha(1);
        }
    }

    IEnumerator Smoth()
    {
        float t = 0;
        while (t < time)
        {
            t += Time.deltaTime;
            SetAlpha(1 - t / time);
            yield return null;
        }
        gameObject.SetActive(false);
    }

    void SetAlpha(float alpha)
    {
        Graphic[] graphics = GetComponentsInChildren<Graphic>();
        for (int i = 0; i < graphics.Length; i++)
        {
            Color color = graphics[i].color;
            color.a = alpha;
            graphics[i].color = color;
        }
    }
}
