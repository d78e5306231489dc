// Stand-in for Unity's UnityEngine.UI.Slider: a value kept between minValue and maxValue.
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        float current;

        private float minValue { get; set; } = 0f;

        public float maxValue { get; set; } = 1f;

        public virtual float value
        {
            get { return current; }
            set { current = Mathf.Clamp(value, minValue, maxValue); }
        }
    }
}
