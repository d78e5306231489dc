using System.Globalization;
using UnityEngine;

namespace Reference
{
    /// <summary>
    /// Keeps the value an item icon refers to, as text.
    /// </summary>
    public class CallReference : MonoBehaviour
    {
        public string value2 = string.Empty;

        public void SetItem(float value)
        {
            value2 = value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
