/*
 * Defines four coin packs, registers them with Unity IAP for Google Play and the App Store, and
 * credits coins when the store reports a purchase to process. Init must run before BuyConsumable:
 * it passes this object to UnityPurchasing.Initialize, and only the OnInitialized callback sets
 * the static StoreController that purchases go through. A processed purchase is matched back to
 * its pack by product id. The pack's coins then go to PlayerProgressManager.AddMoney, which saves
 * and raises the money event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Assets.Scripts.Game.Shop
{
    /// <summary>
    /// The coin packs and the store that sells them. A paid pack adds its coins to the save.
    /// </summary>
    public class GameInAppController : MonoBehaviour, IStoreListener
    {
        /// <summary>
        /// This field is static, so every instance shares it. It stays null until OnInitialized
        /// runs, and a BuyConsumable call before then throws.
        /// </summary>
        public static IStoreController StoreController;

        public List<ShopItemMoneyModel> MoneyItems;

        private GameManager _gameManager;

        public void Init(GameManager gameManager)
        {
            _gameManager = gameManager;

            MoneyItems = new List<ShopItemMoneyModel>
            {
                CreateMoneyItem("coins_pack_1", 1000, "$0.99", false, false),
                CreateMoneyItem("coins_pack_2", 5000, "$3.99", true, false),
                CreateMoneyItem("coins_pack_3", 12000, "$7.99", false, true),
                CreateMoneyItem("coins_pack_4", 30000, "$14.99", false, false)
            };

            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            foreach (var item in MoneyItems)
            {
                // Both stores use the internal product name as their store id.
                builder.AddProduct(item.InnerName, item.ProductType, new IDs
                {
                    { item.GooglePlayId, GooglePlay.Name },
                    { item.AppStoreId, AppleAppStore.Name }
                });
            }
            UnityPurchasing.Initialize(this, builder);
        }

        public void BuyConsumable(string productId)
        {
            StoreController.InitiatePurchase(productId);
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            StoreController = controller;
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.Log("Store initialization failed: " + error);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            // A product id with no matching pack still returns Complete, and no coins are added.
            var item = MoneyItems.Find(i => i.InnerName == args.purchasedProduct.definition.id);
            if (item != null)
            {
                _gameManager.PlayerProgressManager.AddMoney(item.MoneyToAdd.Value);
            }
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            Debug.Log("Purchase failed: " + failureReason);
        }

        private static ShopItemMoneyModel CreateMoneyItem(string innerName, int money, string priceTag, bool bestMark, bool discountMark)
        {
            return new ShopItemMoneyModel
            {
                InnerName = innerName,
                MoneyToAdd = { Value = money },
                ProductType = ProductType.Consumable,
                GooglePlayId = innerName,
                AppStoreId = innerName,
                DefaultPriceTag = priceTag,
                Icon = innerName,
                Tag = "coins",
                BestMark = bestMark,
                DiscountMark = discountMark
            };
        }
    }
}
