/*
 * Prices an item in US dollars as a float with a percentage, offering a field-by-field copy and a
 * scaled price.
 */
namespace GMProtocol.DataType
{
    using Newtonsoft.Json;

		public class StoreItem {
			public StoreItem() {
				Key				= string.Empty;
				CostUSD		= 0;
				CostPercent		= 0;
			}

			[JsonConstructor]
			public StoreItem(string pKey, float pCostUSD, uint pCostPercent) {
				Key				= pKey;
				CostUSD		= pCostUSD;
				CostPercent		= pCostPercent;
			}

			public string	Key			{ get; set; }
			public float		CostUSD	{ get; set; }
			public uint		CostPercent	{ get; set; }

			public static StoreItem GetCloneInstance(StoreItem pPrototype) {
				return new StoreItem() 
				{
					Key				= pPrototype.Key,
					CostUSD		= pPrototype.CostUSD,
					CostPercent		= pPrototype.CostPercent,
				};
			}

			/// <summary>
			/// Applies the percentage without rounding. For example, 4.99 at 50 percent gives
			/// roughly 2.495, and float arithmetic may leave a small binary error in the result.
			/// </summary>
			public float GetRealPrice(){
				return CostUSD * (float)CostPercent / 100.0f;
			}
		}
}
