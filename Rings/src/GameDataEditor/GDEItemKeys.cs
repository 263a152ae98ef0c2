/*
 * Holds string names for stage, state, country and planet entries as public static fields.
 */
namespace GameDataEditor
{
    public class GDEItemKeys
    {
		//Stage
		public static string Stage_Taiwan_1 = "Taiwan_1";
		public static string Stage_Taiwan_2 = "Taiwan_2";
		/// <summary>
		/// Stage values are a state value, an underscore and a number, as in California_3.
		/// </summary>
		public static string Stage_California_1 = "California_1";
		public static string Stage_California_2 = "California_2";
		public static string Stage_California_3 = "California_3";
		public static string Stage_California_4 = "California_4";
		public static string Stage_California_5 = "California_5";

		//State
		public static string State_Taiwan = "Taiwan";
		public static string State_California = "California";

		//Country
		public static string Country_ROC = "ROC";
		public static string Country_America = "America";

		//Planet
		public static string Planet_Earth = "Earth";
    }
}
