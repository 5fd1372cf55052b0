/*
 * Displays one race entry and decides whether it is opened. Initialize stores the race data and
 * the manager, sets the name and icon, then runs CheckIfBought, which Refresh repeats after a
 * purchase. The panel reads IsOpened, RaceData and SelectedColor to handle selection.
 */
namespace Assets.Scripts.Game.UI
{
    using Levels;
    using UnityEngine;

    public class UiRaceView : MonoBehaviour
    {
        #region Prefab variables

        public UILabel NameLabel;
        public UISprite IconSprite;

        public UISprite BackgroundOutline;
        public GameObject LockWidget;

        public UILabel LevelRequirementLabel;

        public GameObject BuyButton;
        public UILabel BuyButtonLabel;

        public UIButton SelectButton;

        #endregion

        public Color SelectedColor;

        private GameManager _gameManager;

        public void Initialize(RaceData raceData, GameManager gameManager)
        {
            _gameManager = gameManager;
            RaceData = raceData;
            NameLabel.text = Localization.Get(RaceData.RaceName);
            IconSprite.spriteName = RaceData.PictureName;
            CheckIfBought();
            // This runs after the inspector value is loaded, so any SelectedColor set on the
            // prefab is replaced by RGB (1, 164/255, 0).
            SelectedColor = new Color(1, ((float) 0xA4)/255, 0);
        }

        public void Refresh()
        {
            CheckIfBought();
        }

        private void CheckIfBought()
        {
            // A race counts as opened when its name is in the saved list, or when it is free and
            // the player's level meets the requirement, even if it was never added to the list.
            // For example, a race with Price 0 and required level 2 is opened for a level-2
            // player.
            if (_gameManager.PlayerProgressManager.CurrentSave.Races.Contains(RaceData.RaceName) ||
                (RaceData.Price == 0 &&
                 RaceData.LevelXpRequirement <= _gameManager.PlayerProgressManager.CurrentSave.XpLevel))
            {
                LockWidget.SetActive(false);
                IconSprite.color = Color.white;

                IsOpened = true;
            }
            else
            {
                IconSprite.color = Color.gray;

                // Below the required level the buy label shows EarlyAccessPrice, which is the
                // amount the panel charges in that case; otherwise it shows Price.
                if (RaceData.LevelXpRequirement > _gameManager.PlayerProgressManager.CurrentSave.XpLevel)
                {
                    LockWidget.SetActive(true);
                    LevelRequirementLabel.text = Localization.Get("need_level") + " " + RaceData.LevelXpRequirement;
                    BuyButtonLabel.text = Localization.Get("buy_now") + " " + RaceData.EarlyAccessPrice + "$";
                }
                else
                {
                    LockWidget.SetActive(true);
                    LevelRequirementLabel.enabled = false;
                    BuyButtonLabel.text = Localization.Get("buy") + " " + RaceData.Price + "$";
                }

                IsOpened = false;
            }
        }

        public RaceData RaceData { get; private set; }
        public bool IsOpened { get; private set; }
    }
}
