/*
 * Shows the player's level, money and experience points in a menu and wires its buttons: the
 * earn-money button requests a rewarded ad, and both shop buttons open the view named "ShopPanel".
 * Init must run first, because every handler reads the GameManager it stores. Init subscribes the
 * money label to money-change events and then calls Refresh to fill all three labels from the
 * current save.
 */
namespace Assets.Scripts.Game.UI
{
    using UnityEngine;

    [System.Obsolete("NOT USED")]
    public class UiMenuPlayerStats : MonoBehaviour
    {
        public GameObject EarnMoneyButton;

        public GameObject ShopButton;
        public GameObject PlusShopButton;

        public UiLanguageButton LanguageButton;

        public UILabel PlayerLevelLabel;
        public UILabel PlayerMoneyLabel;
        public UILabel PlayerXpPointsLabel;

        private GameManager _gameManager;

        /// <summary>
        /// Init is meant to be called once, because each call adds another set of click handlers.
        /// </summary>
        public void Init(GameManager gameManager)
        {
            _gameManager = gameManager;

            UIEventListener.Get(EarnMoneyButton).onClick += OnEarnMoneyClicked;
            UIEventListener.Get(ShopButton).onClick += OnShopClicked;
            UIEventListener.Get(PlusShopButton).onClick += OnPlusShopClicked;

            // Later money changes update only the money label; the level and XP labels change only
            // when Refresh is called again.
            _gameManager.PlayerProgressManager.OnMoneyChanged += () =>
            {
                PlayerMoneyLabel.text = _gameManager.PlayerProgressManager.GetRealMoney().ToString();
            };
            LanguageButton.Initialize(_gameManager);

            Refresh();
        }

        private void OnEarnMoneyClicked(GameObject go)
        {
            _gameManager.AdsManager.ShowRewardedAd(100, 0);
        }

        public void Refresh()
        {
            PlayerLevelLabel.text = Localization.Get("level") + " " + _gameManager.PlayerProgressManager.CurrentSave.XpLevel;
            PlayerMoneyLabel.text = _gameManager.PlayerProgressManager.CurrentSave.Money.ToString();
            PlayerXpPointsLabel.text = _gameManager.PlayerProgressManager.CurrentSave.XpPoints.ToString();
            Debug.LogWarning("Refresh");
        }

        private void OnShopClicked(GameObject go)
        {
            Debug.LogWarning("OnShopClicked");
            _gameManager.DisplayManager.ShowView("ShopPanel");
        }

        private void OnPlusShopClicked(GameObject go)
        {
            Debug.LogWarning("OnPlusShopClicked");
            _gameManager.DisplayManager.ShowView("ShopPanel");
        }
    }
}
