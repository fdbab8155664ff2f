/*
 * On an NGUI click, swaps the target sprite between the on and off names. A sprite showing neither
 * name, or an empty on or off name, leaves the sprite unchanged.
 */
using UnityEngine;

namespace Cross
{
	public class NGUIToggleSprite : MonoBehaviour
	{
		public UISprite target;
		public string on;
		public string off;
		
		private void OnClick()
		{
			if(target == null || string.IsNullOrEmpty(on) || string.IsNullOrEmpty(off))
			{
				return;
			}
			
			if(target.spriteName == on)
			{
				target.spriteName = off;
			}
			else if(target.spriteName == off)
			{
				target.spriteName = on;
			}
		}
	}
}
