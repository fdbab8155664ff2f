/*
 * Keeps a BoxCollider matching a sprite's drawn rectangle: the centre is the rectangle's midpoint,
 * x and y are its width and height times rate, and z is kept. drawingDimensions holds left,
 * bottom, right and top, so (-50, -20, 50, 20) gives centre (0, 0) and size 100x40 at rate 1. Set
 * runs on every Update and Inspector change, but it returns early when pivot, size and rate are
 * unchanged since the last write. Setting editor turns the whole component off.
 */
using UnityEngine;

namespace Cross
{
	// NGUIのスプライトにコライダーをくっつける
	[ExecuteInEditMode]
	public class NGUISpriteCollider : MonoBehaviour
	{
		[SerializeField]
		private UISprite sprite;
		
		[SerializeField]
		private BoxCollider collider;
		
		[SerializeField]
		private bool editor;
		
		[SerializeField]
		private Vector2 rate = Vector3.one;
		
		private UIWidget.Pivot oldPivot;
		private Vector2 oldRate = Vector3.one;
		
		private void Start()
		{
			if(editor) return;
			
			if(Application.isPlaying) return;
			
			if(this.sprite == null) this.sprite = GetComponent<UISprite>();
			if(this.collider == null) this.collider = GetComponent<BoxCollider>();
		}
		
		private void OnValidate()
		{
			if(editor) return;
			Set();
		}
		
		private void Update()
		{
			if(editor) return;
			Set();
		}
		
		private void Set()
		{
			if(editor) return;
			
			if(sprite == null || collider == null) return;
			
			if(oldPivot == sprite.pivot)
			{
				if(collider.size.x == sprite.drawingDimensions.z - sprite.drawingDimensions.x)
				{
					if(collider.size.y == sprite.drawingDimensions.w - sprite.drawingDimensions.y)
					{
						if(rate == oldRate)
						{
							return;
						}
					}
				}
			}
			
			// コライダーの中心
			collider.center = new Vector3(
				(sprite.drawingDimensions.z + sprite.drawingDimensions.x) * 0.5f, 
				(sprite.drawingDimensions.w + sprite.drawingDimensions.y) * 0.5f);
			
			collider.size = new Vector3(
				(sprite.drawingDimensions.z - sprite.drawingDimensions.x) * rate.x, 
				(sprite.drawingDimensions.w - sprite.drawingDimensions.y) * rate.y, 
				collider.size.z);
			
			this.oldRate = rate;
			this.oldPivot = this.sprite.pivot;
		}
	}
}
