/*
 * Declares the catalogue for the Soomla store: six lifetime goods, each bought once through the
 * platform market under its SKU constant at the listed price. There are no virtual currencies,
 * currency packs or categories, so those getters return empty arrays.
 */
using Soomla.Store;

namespace Soomla {
	public class NStoreAssets : IStoreAssets {
		
		//Market product IDs
		public const string SKU_REMOVE_ADS = "remove_ads";
		/// <summary>
		/// Market product ids that must match the products set up in the app store. golden_ship,
		/// golden_key, golden_shield and unlock_levels also equal NPC_Manager unlock names;
		/// remove_ads and all_in do not.
		/// </summary>
		public const string SKU_GOLDEN_SHIP = "golden_ship";
		public const string SKU_GOLDEN_KEY = "golden_key";
		public const string SKU_GOLDEN_SHIELD = "golden_shield";
		public const string SKU_UNLOCK_LEVELS = "unlock_levels";
		public const string SKU_ALL_IN = "all_in";
		
		//Lifetime goods
		public static VirtualGood NO_ADS_LTVG = new LifetimeVG(
			"Remove ADS",
			"Completely removes advertisements from the game!",
			"ID_no_ads",
			new PurchaseWithMarket(SKU_REMOVE_ADS, 0.99));
		
		public static VirtualGood GOLDEN_SHIP_LTVG = new LifetimeVG(
			"Unlock Golden Ship",
			"Allows you to transport two data discs at the same time!",
			"ID_golden_ship",
			new PurchaseWithMarket(SKU_GOLDEN_SHIP, 0.99));
		
		public static VirtualGood GOLDEN_KEY_LTVG = new LifetimeVG(
			"Unlock Golden Key",
			"Allows you to bypass key door requirements!",
			"ID_golden_key",
			new PurchaseWithMarket(SKU_GOLDEN_KEY, 1.99));
		
		public static VirtualGood GOLDEN_SHIELD_LTVG = new LifetimeVG(
			"Unlock Golden Shield",
			"Allows you to bypass any type of lasers!",
			"ID_golden_shield",
			new PurchaseWithMarket(SKU_GOLDEN_SHIELD, 2.99));
		
		public static VirtualGood UNLOCK_LEVELS_LTVG = new LifetimeVG(
			"Unlock ALL levels",
			"Unlocks all locked levels.",
			"ID_unlock_levels",
			new PurchaseWithMarket(SKU_UNLOCK_LEVELS, 2.99));
		
		public static VirtualGood ALL_IN_LTVG = new LifetimeVG(
			"All IN",
			"Includes ALL of the in game unlocks with discount!",
			"ID_all_in",
			new PurchaseWithMarket(SKU_ALL_IN, 6.99));
		
		/// <summary>
		/// Catalogue version handed to Soomla; it is fixed at 1 here.
		/// </summary>
		public int GetVersion() {
			return 1;
		}
		
		public VirtualCurrency[] GetCurrencies() {
			return new VirtualCurrency[0];
		}
		
		/// <summary>
		/// Only goods returned here are registered with Soomla, so a good declared above but left
		/// out of this array cannot be bought.
		/// </summary>
		public VirtualGood[] GetGoods() {
			return new VirtualGood[] {
				NO_ADS_LTVG,
				GOLDEN_SHIP_LTVG,
				GOLDEN_KEY_LTVG,
				GOLDEN_SHIELD_LTVG,
				UNLOCK_LEVELS_LTVG,
				ALL_IN_LTVG
			};
		}
		
		public VirtualCurrencyPack[] GetCurrencyPacks() {
			return new VirtualCurrencyPack[0];
		}
		
		public VirtualCategory[] GetCategories() {
			return new VirtualCategory[0];
		}
	}
}
