/*
 * Drives a slider that resizes a chosen UI element. SetObjScale picks the target and shows the
 * slider's images. Dragging copies the slider value into the target's x and y scale. Releasing the
 * pointer calls SetPosition on the target's ButtonPosition.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class ScaleButton : MonoBehaviour, IPointerUpHandler, IDragHandler {
    public static ScaleButton instance;
    private RectTransform objScale;
    private Slider _slider;
    private Image[] img;
    
    private void Awake() {
        instance = this;
        _slider = GetComponent<Slider>();
    }
    private void Start() {
        // Hides every child Image until a target is assigned; img is only filled here, and
        // SetObjScale later turns the same images back on.
        if (objScale == null) {
            img = GetComponentsInChildren<Image>();
            for (int i = 0; i < img.Length; i++) {
                img[i].enabled = false;
            }
        }
    }
    public void OnPointerUp(PointerEventData eventData) {
        objScale.gameObject.GetComponent<ButtonPosition>().SetPosition();
    }
    public void OnDrag(PointerEventData eventData) {
        if (objScale != null) {
            // Z stays 1, so a slider value of 1.5 gives a scale of (1.5, 1.5, 1).
            objScale.localScale = new Vector3(_slider.value, _slider.value, 1);
        }
    }
    public void SetObjScale(RectTransform _obj, float _value) {
        objScale = _obj;
        _slider.value = _value;
        for (int i = 0; i < img.Length; i++) {
            img[i].enabled = true;
        }
    }
}
