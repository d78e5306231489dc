using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A control of the attack screen that the player may move and scale in the button settings.
/// Its place is saved in PlayerSave under its name.
/// </summary>
public class ButtonPosition : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    /// <summary>
    /// While set, a drag moves the button and a press hands it to the scale slider.
    /// </summary>
    [HideInInspector]
    public bool setting;

    private Vector3 defaultPosition;

    private Vector3 defaultScale;

    void Awake()
    {
        defaultPosition = transform.localPosition;
        defaultScale = transform.localScale;

        // A saved scale is never zero, so a zero scale means nothing was saved yet.
        Vector3 scale = PlayerSave.GetPosition("ButtonScale_" + gameObject.name);
        if (scale != Vector3.zero)
        {
            transform.localPosition = PlayerSave.GetPosition("ButtonPosition_" + gameObject.name);
            transform.localScale = scale;
        }
    }

    public void SetPosition()
    {
        PlayerSave.SetPosition("ButtonPosition_" + gameObject.name, transform.localPosition);
        PlayerSave.SetPosition("ButtonScale_" + gameObject.name, transform.localScale);
    }

    public void GetPositionDefault()
    {
        transform.localPosition = defaultPosition;
        transform.localScale = defaultScale;
        SetPosition();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (setting)
        {
            ScaleButton.instance.SetObjScale(GetComponent<RectTransform>(), transform.localScale.x);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (setting)
        {
            transform.position = transform.position + new Vector3(eventData.delta.x, eventData.delta.y, 0);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (setting)
        {
            SetPosition();
        }
    }
}
