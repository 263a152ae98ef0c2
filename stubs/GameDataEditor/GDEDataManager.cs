// Stand-in for the game data editor's runtime (a third-party engine asset): holds the items of a
// JSON data text, each item a map of field name to value.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GameDataEditor
{
	public static class GDEDataManager
	{
		private static Dictionary<string, Dictionary<string, object>> items = new Dictionary<string, Dictionary<string, object>>();

		public static bool InitFromText(string dataText)
		{
			items = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, object>>>(dataText);
			return items != null;
		}

		public static bool Get(string key, out Dictionary<string, object> data)
		{
			return items.TryGetValue(key, out data);
		}
	}
}
