using UnityEngine;

/// <summary>
/// Places new furniture in the base editor through a ghost object.
/// </summary>
public class CreateFurniture : MonoBehaviour
{
    public static CreateFurniture instance;

    /// <summary>
    /// Set when a mining building was placed, so closing the editor asks the server again.
    /// </summary>
    [HideInInspector]
    public bool openMinig;

    [SerializeField]
    private ObjectImgPosition ghost;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The ghost being placed, or null when none is shown.
    /// </summary>
    public ObjectImgPosition ImgGhost()
    {
        if (ghost != null && ghost.gameObject.activeInHierarchy)
        {
            return ghost;
        }
        return null;
    }
}
