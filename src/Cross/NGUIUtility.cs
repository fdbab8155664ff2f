/*
 * Extension methods that give a widget's drawn width and height from drawingDimensions (left,
 * bottom, right, top); for example, (-50, -20, 50, 20) gives (100, 40). The label and sprite
 * overloads cast to UIWidget and defer to that overload.
 */
using UnityEngine;

namespace Cross
{
	// NGUI拡張
	public static class NGUIUtility
	{
		// コンポーネントを使わなくてもge.printedSizeが取れる人のやつ。
		public static Vector2 DrawingSize(this UILabel u)
		{
			return DrawingSize((UIWidget)u);
		}

		// コンポーネントを使わなくてもge.printedSizeが取れる人のやつ。
		public static Vector2 DrawingSize(this UISprite u)
		{
			return DrawingSize((UIWidget)u);
		}
		
		// コンポーネントを使わなくてもge.printedSizeが取れる人のやつ。
		public static Vector2 DrawingSize(this UIWidget u)
		{
			// A null widget yields a zero size.
			if(u == null) return new Vector2();
			
			return new Vector2(
				u.drawingDimensions.z - u.drawingDimensions.x, 
				u.drawingDimensions.w - u.drawingDimensions.y);
		}
	}
}
