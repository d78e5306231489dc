using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Dims or shows a button together with its child graphics.
/// </summary>
public class AlphaGroup : MonoBehaviour
{
    public void SetAlpha(float alpha)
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
