/*
 * Keeps UI markers on screen over world objects: one fill image per followed transform, plus a
 * single marker with a text child for one tracked target. The create methods build a marker under
 * this object on first use and only update its fill on later calls. LateUpdate projects every
 * target through the main camera each frame and lifts its marker by a pixel offset. Callers reach
 * the component through instance, which is set in Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen markers that follow objects of the level: the alarm meter over each guard and the
/// invisibility timer over the player.
/// </summary>
public class CanvasFallow : MonoBehaviour
{
    /// <summary>
    /// The last component to run Awake is the one callers reach.
    /// </summary>
    public static CanvasFallow instance;

    [SerializeField]
    private Sprite spriteArrow;

    [SerializeField]
    private Sprite spriteInvisible;

    [SerializeField]
    private int offsetArrow = 40;

    /// <summary>
    /// Keyed by the followed transform. An entry stays after its target is destroyed, until
    /// DestroyArrowAlarm or ClearCanvas removes it.
    /// </summary>
    private Dictionary<Transform, Image> arrows = new Dictionary<Transform, Image>();

    private Transform targetInvisible;

    private Image imgInvisible;

    private Text textInvisible;

    private int offsetInvisible;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Makes the target's marker on first call; every call sets its fill to value / max.
    /// </summary>
    public void CreateArrowAlarm(Transform target, float value, float max)
    {
        Image img;
        if (!arrows.TryGetValue(target, out img))
        {
            img = CreateMarker("ArrowAlarm", spriteArrow);
            arrows.Add(target, img);
        }
        // For example, value 3 and max 10 give a fill of 0.3.
        img.fillAmount = value / max;
    }

    public void DestroyArrowAlarm(Transform target)
    {
        Image img;
        if (arrows.TryGetValue(target, out img))
        {
            Destroy(img.gameObject);
            arrows.Remove(target);
        }
    }

    /// <summary>
    /// offset moves the marker up (or down when negative) on the screen; hide keeps it hidden.
    /// </summary>
    public void CreateInvisible(Transform target, float max, float value, string text, int offset, bool hide)
    {
        // The image and its child Text are made once. Later calls only retarget, refill and
        // relabel them.
        if (imgInvisible == null)
        {
            imgInvisible = CreateMarker("Invisible", spriteInvisible);
            GameObject objText = new GameObject("Text");
            objText.transform.SetParent(imgInvisible.transform);
            textInvisible = objText.AddComponent<Text>();
        }
        targetInvisible = target;
        offsetInvisible = offset;
        imgInvisible.fillAmount = value / max;
        // F0 rounds the value to a whole number, so a text of "Time" with value 4.6 shows "Time
        // 5".
        textInvisible.text = text + " " + value.ToString("F0");
        // A hidden marker keeps its target, and LateUpdate still moves it.
        imgInvisible.gameObject.SetActive(!hide);
    }

    public void DestroyInvisible()
    {
        if (imgInvisible != null)
        {
            Destroy(imgInvisible.gameObject);
        }
        // These are cleared even when the image was already gone, so the next CreateInvisible
        // builds a fresh marker.
        imgInvisible = null;
        textInvisible = null;
        targetInvisible = null;
    }

    public void ClearCanvas()
    {
        foreach (Image img in arrows.Values)
        {
            // Skips images that were destroyed elsewhere; Unity compares destroyed objects equal
            // to null.
            if (img != null)
            {
                Destroy(img.gameObject);
            }
        }
        // The dictionary is cleared after the loop because changing it during the foreach would
        // throw.
        arrows.Clear();
        DestroyInvisible();
    }

    void LateUpdate()
    {
        Camera cam = Camera.main;
        if (cam == null)
        {
            // With no main camera, every marker stays where it was last placed.
            return;
        }

        foreach (KeyValuePair<Transform, Image> arrow in arrows)
        {
            // A destroyed target is skipped, so its marker freezes at its last position.
            if (arrow.Key != null)
            {
                // If the target projects to (200, 300), the marker goes to (200, 340) with the
                // default offset of 40.
                arrow.Value.transform.position = cam.WorldToScreenPoint(arrow.Key.position) + new Vector3(0, offsetArrow, 0);
            }
        }

        if (imgInvisible != null && targetInvisible != null)
        {
            imgInvisible.transform.position = cam.WorldToScreenPoint(targetInvisible.position) + new Vector3(0, offsetInvisible, 0);
        }
    }

    Image CreateMarker(string name, Sprite sprite)
    {
        GameObject obj = new GameObject(name);
        // Parenting to this object puts the marker on this canvas and destroys it along with this
        // object.
        obj.transform.SetParent(transform);
        Image img = obj.AddComponent<Image>();
        img.sprite = sprite;
        return img;
    }
}
