/*
 * Fills one leaderboard row with its place, name, score and icon, and tints the row's own Image
 * with the given color.
 */
using UnityEngine;
using UnityEngine.UI;

namespace NetworkAsync.Leaderboard
{
    public class PanelRank : MonoBehaviour
    {
        [SerializeField] Text place;
        [SerializeField] Text namePlayer;
        [SerializeField] Text score;
        [SerializeField] Image icon;

        public void SetData(string _place, string _name, string _score, string _id, Sprite _icon, bool _alliance, bool _shadow, string statusAlliance, Color color)
        {
            place.text = _place;
            namePlayer.text = _name;
            score.text = _score;
            icon.sprite = _icon;

            // Needs an Image component on this same object; the color argument becomes its tint.
            GetComponent<Image>().color = color;
        }
    }
}
