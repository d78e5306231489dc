using System.Globalization;
using UnityEngine;

/// <summary>
/// The player's gun: held at defaultPosition, moved to firePosition and shown in gun mode.
/// </summary>
public class PlayerGun : MonoBehaviour
{
    private Transform defaultPosition;

    private Transform firePosition;

    public int value;

    /// <summary>
    /// The gun number is the digits of the item name: "Item24" gives 24.
    /// </summary>
    public static int ConvertItemToGun(string item)
    {
        string digits = string.Empty;
        for (int i = 0; i < item.Length; i++)
        {
            if (char.IsDigit(item[i]))
            {
                digits += item[i];
            }
        }
        return digits == string.Empty ? 0 : int.Parse(digits, CultureInfo.InvariantCulture);
    }

    public void Set(Transform _defaultPosition, Transform _firePosition, int _value)
    {
        defaultPosition = _defaultPosition;
        firePosition = _firePosition;
        value = _value;
        Place(defaultPosition);
    }

    public void Active(bool active)
    {
        Place(active ? firePosition : defaultPosition);
        gameObject.SetActive(active);
    }

    private void Place(Transform parent)
    {
        transform.SetParent(parent);
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
    }
}
