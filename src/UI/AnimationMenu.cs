using UnityEngine;

/// <summary>
/// A menu panel that closes itself.
/// </summary>
public class AnimationMenu : MonoBehaviour
{
    public void Close()
    {
        gameObject.SetActive(false);
    }
}
