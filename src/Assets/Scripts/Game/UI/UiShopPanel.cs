/*
 * A shop view that lists coin packs and keeps a money label current. Initialize pairs each item
 * view with the in-app controller's money item at the same index, wires the back and rewarded-ad
 * buttons, and subscribes to money changes. Closing through Hide destroys the object, and
 * OnDestroy then removes the subscription.
 */
namespace Assets.Scripts.Game.UI
{
    using System.Collections.Generic;
    using UnityEngine;

    public class UiShopPanel : UiView
    {
        #region Prefab variables

        public UILabel MoneyLabel;

        public GameObject BackButton;

        public GameObject WatchVideoButton;
        public GameObject ProgressiveVideoAdModeButton;

        public List<UiShopItemView> ShopItemViews;

        #endregion

        private GameManager _gameManager;

        public override void Initialize(GameManager gameManager, string viewName)
        {
            base.Initialize(gameManager, viewName);

            _gameManager = gameManager;

            UIEventListener.Get(BackButton).onClick += BackButtonClicked;
            UIEventListener.Get(WatchVideoButton).onClick += WatchVideoButtonClicked;
            UIEventListener.Get(ProgressiveVideoAdModeButton).onClick += ProgressiveVideoAdModeButtonClicked;

            MoneyLabel.text = GameManager.PlayerProgressManager.GetRealMoney().ToString();
            GameManager.PlayerProgressManager.OnMoneyChanged += MoneyChanged;

            var items = gameManager.GameInAppController.MoneyItems;

            // MoneyItems must have at least as many entries as ShopItemViews; any items beyond the
            // view count are not shown.
            for (var i = 0; i < ShopItemViews.Count; i++)
            {
                ShopItemViews[i].Initialize(items[i], gameManager);
            }
        }

        private void MoneyChanged()
        {
            MoneyLabel.text = GameManager.PlayerProgressManager.GetRealMoney().ToString();
        }

        private void ProgressiveVideoAdModeButtonClicked(GameObject go)
        {
        }

        private void WatchVideoButtonClicked(GameObject go)
        {
            _gameManager.AdsManager.ShowRewardedAd(400, 0);
        }

        private void BackButtonClicked(GameObject go)
        {
            Hide();
        }

        /// <summary>
        /// Unsubscribing here stops the progress manager from calling MoneyChanged on the label of
        /// a destroyed panel.
        /// </summary>
        private void OnDestroy()
        {
            GameManager.PlayerProgressManager.OnMoneyChanged -= MoneyChanged;
        }
    }
}
