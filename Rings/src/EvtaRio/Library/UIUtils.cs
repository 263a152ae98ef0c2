/*
 * Converts world positions to canvas coordinates centred on the canvas, and reads a
 * top-left-anchored element's offset measured from the canvas bottom-left.
 */
using UnityEngine;

namespace EvtaRio.Library
{
	public class UIUtils
	{
		#region Constructor

		public UIUtils ()
		{

		}

		#endregion 

		#region Public Function

		public static Vector3 GetCanvasPosition(Vector3 pWorldPosition, Camera pCamera, RectTransform pCanvasRect)
		{
			Vector3 position = pCamera.WorldToViewportPoint(pWorldPosition);
			// Viewport x and y run from 0 to 1; scaling by the canvas size and subtracting half
			// moves the origin to the centre, so 0.5 on a 1920-wide canvas gives x = 0.
			position = new Vector3(
				(position.x * pCanvasRect.sizeDelta.x) - pCanvasRect.sizeDelta.x * 0.5f,
				(position.y * pCanvasRect.sizeDelta.y) - pCanvasRect.sizeDelta.y * 0.5f,
				0);

			return position;
		}

		public static Vector2 GetBottomLeftPosition(RectTransform pCanvas, RectTransform pUIAnchor)
		{
			float x = 0;
			float y = 0;
			if (pUIAnchor.anchorMin.x == 0 &&
				pUIAnchor.anchorMax.x == 0 &&
				pUIAnchor.anchorMin.y == 1 &&
				pUIAnchor.anchorMax.y == 1)
			{
				x = pUIAnchor.anchoredPosition.x;
				// With a top-left anchor the anchored y is an offset from the top edge, so adding
				// the canvas height gives the distance from the bottom: height 1080 and y -100
				// give 980. Any other anchor returns (0, 0).
				y = pCanvas.rect.height + pUIAnchor.anchoredPosition.y;
			}
			else
			{
				string.Format("Don't support this anchor (min: {0}, max: {1}", pUIAnchor.anchorMin, pUIAnchor.anchorMax);
			}
			
			return new Vector2(x, y);
		}

		#endregion 
	}
}
