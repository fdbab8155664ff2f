/*
 * Runs only in edit mode and resizes a label so its dimensions equal a sprite's drawn size times
 * rate, truncated to whole units. Reset divides the label's current size by rate and compares it
 * with the sprite's size, and it writes nothing when they already match. For example, sprite
 * 200x100 with rate (0.5, 1) gives a 100x100 label, which divides back to 200x100 on the next
 * frame, so nothing more is written.
 */
using UnityEngine;

namespace Cross
{
	// NGUIのラベルのうち、リサイズ可能なスプライトの大きさに合わせる。
	[ExecuteInEditMode]
	public class NGUILabelDimensionsWithSprite : MonoBehaviour
	{
		[SerializeField]
		private UILabel label;
		
		[SerializeField]
		private UISprite sprite;
		
		[SerializeField]
		private Vector2 rate = Vector2.one;
		
		private Vector2 spriteSize = Vector2.zero;
		private Vector2 labelSize = Vector2.zero;
		
		private void Start()
		{
			if(Application.isPlaying) return;

			if(label == null) label = GetComponent<UILabel>();
			if(sprite == null) sprite = GetComponent<UISprite>();
		}
		
		private void Update()
		{
			if(Application.isPlaying) return;
			
			Reset();
		}
		
		private void Reset()
		{
			if(label == null || sprite == null) return;

			labelSize = label.DrawingSize();
			
			// A zero rate on an axis sets that axis to zero rather than dividing by zero.
			if(rate.x == 0.0f)
			{
				labelSize.x = 0.0f;
			}
			else
			{
				labelSize.x /= rate.x;
			}
			
			if(rate.y == 0.0f)
			{
				labelSize.y = 0.0f;
			}
			else
			{
				labelSize.y /= rate.y;
			}

			spriteSize = sprite.DrawingSize();
			
			// 計算しなくても同じだったら実施しない。
			if(spriteSize == labelSize) return;

			label.SetDimensions((int)(spriteSize.x * rate.x), (int)(spriteSize.y * rate.y));
		}
	}
}
