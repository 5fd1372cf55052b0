/*
 * Describes one in-app purchase that grants money: store identifiers per platform, displayed price
 * text, icon and badge flags.
 */
using Assets.Scripts.Game.Tools;
using UnityEngine.Purchasing;

namespace Assets.Scripts.Game.Shop
{
	public class ShopItemMoneyModel
	{
		public string InnerName;

		public LockedInt MoneyToAdd = new LockedInt();

		public ProductType ProductType;
		public string GooglePlayId;
		public string AppStoreId;
		public string DefaultPriceTag;
		public string Icon;
		public string Tag;
		public bool BestMark;
		public bool DiscountMark;
	}
}
