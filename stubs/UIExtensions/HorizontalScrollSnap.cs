// Stand-in for the community UI add-on's HorizontalScrollSnap: no dragging or snapping, only the
// page index. CurrentPage starts at StartingScreen when the scroll is enabled, within its pages.
using UnityEngine;

namespace UnityEngine.UI.Extensions
{
	public class HorizontalScrollSnap : MonoBehaviour
	{
		public int StartingScreen = 0;

		public int CurrentPage { get; set; }

		void OnEnable()
		{
			int pages = transform.childCount > 0 ? transform.GetChild(0).childCount : 0;
			CurrentPage = System.Math.Max(0, System.Math.Min(StartingScreen, pages - 1));
		}
	}
}
