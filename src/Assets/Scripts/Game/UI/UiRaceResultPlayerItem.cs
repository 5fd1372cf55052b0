/*
 * Fills one row of a race results list, writing the place and the points as plain numbers and the
 * player name unchanged into three labels.
 */
namespace Assets.Scripts.Game.UI
{
    using UnityEngine;

    public class UiRaceResultPlayerItem : MonoBehaviour
    {
        #region Prefab variables

        public UILabel PlaceLabel;
        public UILabel NameLabel;
        public UILabel PointsLabel;

        #endregion

        public void Initialize(int place, string playerName, int points)
        {
            PlaceLabel.text = place.ToString();

            NameLabel.text = playerName;

            PointsLabel.text = points.ToString();
        }
    }
}
