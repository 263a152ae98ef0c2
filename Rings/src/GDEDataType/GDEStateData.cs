using System;
using System.Collections.Generic;
using GameDataEditor;

namespace GDEDataType
{
	/// <summary>
	/// One State record of the GDE data: Name is the localization key of its title, MapImage the
	/// map sprite under Resources/Image/State/Map.
	/// </summary>
	public class GDEStateData
	{
		public GDEStateData(string pKey)
		{
			Key = pKey;
			Dictionary<string, object> data;
			if (GDEDataManager.Get(pKey, out data))
			{
				Name = Convert.ToInt32(data["Name"]);
				MapImage = Convert.ToString(data["MapImage"]);
			}
		}

		public string Key { get; private set; }

		public int Name { get; private set; }

		public string MapImage { get; private set; }
	}
}
