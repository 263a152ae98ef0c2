/*
 * Prices an item in coins from a base coin cost and a percentage, offering a field-by-field copy
 * and a rounded price.
 */
namespace GMProtocol.DataType
{
    using Newtonsoft.Json;

		public class ShopItem {
			public ShopItem() {
				Key				= string.Empty;
				CoinCost		= 0;
				CostPercent		= 0;
			}

			[JsonConstructor]
			public ShopItem(string pKey, uint pCoinCost, uint pCostPercent) {
				Key				= pKey;
				CoinCost		= pCoinCost;
				CostPercent		= pCostPercent;
			}

			public string	Key			{ get; set; }
			public uint		CoinCost	{ get; set; }
			public uint		CostPercent	{ get; set; }

			public static ShopItem GetCloneInstance(ShopItem pPrototype) {
				return new ShopItem() 
				{
					Key				= pPrototype.Key,
					CoinCost		= pPrototype.CoinCost,
					CostPercent		= pPrototype.CostPercent,
				};
			}

			/// <summary>
			/// Multiplies cost by percent, then divides by 100 rounding half up. Cost 250 at 85
			/// percent gives 21250, remainder 50, so 213; at 100 percent the result equals
			/// CoinCost. In an unchecked context the product wraps past uint.MaxValue.
			/// </summary>
			public uint GetRealPrice(){
				uint price = CoinCost * CostPercent;
				if (price % 100 >= 50){
					price = (price / 100) + 1;
				} else {
					price = price / 100;
				}
				return price;
			}
		}
}
