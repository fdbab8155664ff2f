/*
 * Sizes the target sprite to the origin sprite's drawn size times rate, truncated to whole units,
 * and checks this every LateUpdate. The target's size is first divided back by rate and compared
 * with the origin, so a target that already matches is left alone. A zero rate on an axis makes
 * that axis zero. With editor true it works only outside play mode; with editor false it also
 * follows the origin while playing.
 */
using UnityEngine;

namespace Cross
{
	// NGUIのスプライト2つを合わせたサイズ*パーセントにする。
	// ControllerButtonの押し込み感を作る
	[ExecuteInEditMode]
	public class NGUISpriteLinkScale : MonoBehaviour
	{
		[SerializeField]
		private UISprite origin;
		
		[SerializeField]
		private UISprite target;
		
		[SerializeField]
		private Vector2 rate = Vector2.one;
		
		[SerializeField]
		private bool editor = true;
		
		private Point originOldScale = new Point();
		private Point targetOldScale = new Point();
		
		private Vector2 originSize = new Vector2();
		private Vector2 targetSize = new Vector2();
		
		private Point size = new Point();
		
		private void Start()
		{
			if(Application.isPlaying == false)
			{
				if(target == null) target = GetComponent<UISprite>();
			}
		}
		
		private void LateUpdate()
		{
			if(editor && Application.isPlaying) return;
			
			if(origin == null || target == null) return;
			
			originSize = origin.DrawingSize();
			targetSize = target.DrawingSize();
			
			if(rate.x == 0.0f)
			{
				targetSize.x = 0.0f;
			}
			else
			{
				targetSize.x /= rate.x;
			}
			
			if(rate.y == 0.0f)
			{
				targetSize.y = 0.0f;
			}
			else
			{
				targetSize.y /= rate.y;
			}
			
			if(originSize == targetSize) return;
			
			target.SetDimensions(
				(int)(originSize.x * rate.x),
				(int)(originSize.y * rate.y));
			
			size.Set(originSize);
			this.originOldScale.Set(size);
			this.targetOldScale.Set(size);
		}
	}
}
