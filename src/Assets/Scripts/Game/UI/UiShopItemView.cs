/*
 * Shows one in-app coin pack and starts its purchase. The label shows the coins the pack adds, the
 * price comes from the store product whose ID is the model's InnerName, and a click on this object
 * asks the game's in-app controller to buy that consumable.
 */
namespace Assets.Scripts.Game.UI
{
    using Assets.Scripts.Game.Shop;
    using UnityEngine;
    using UnityEngine.Purchasing;

    public class UiShopItemView : MonoBehaviour
    {
        #region Prefab variables

        public UILabel PriceLabel;
        public UILabel CoinsToAddLabel;

        public GameObject BestMark;
        public GameObject DiscountMark;

        #endregion

        private ShopItemMoneyModel _itemModel;

        private GameManager _gameManager;
        private UIButton _buyButton;

        public void Initialize(ShopItemMoneyModel shopSlotModel, GameManager gameManager)
        {
            _gameManager = gameManager;
            _itemModel = shopSlotModel;

            UIEventListener.Get(gameObject).onClick += BuyClicked;

            CoinsToAddLabel.text = "+" + _itemModel.MoneyToAdd.Value;

            GetPrice();

            BestMark.SetActive(shopSlotModel.BestMark);
            DiscountMark.SetActive(shopSlotModel.DiscountMark);
        }

        private void BuyClicked(GameObject go)
        {
            _gameManager.GameInAppController.BuyConsumable(_itemModel.InnerName);
        }

        /// <summary>
        /// Reads the static store controller, so the store must be initialized and must know
        /// InnerName as a product ID before Initialize runs.
        /// </summary>
        private void GetPrice()
        {
            Product product = GameInAppController.StoreController.products.WithID(_itemModel.InnerName);

            PriceLabel.text = product.metadata.localizedPriceString;
        }
    }
}
