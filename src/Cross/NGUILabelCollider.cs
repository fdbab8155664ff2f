/*
 * Keeps a BoxCollider sized to a label's printed text and centred on it, so the clickable area
 * follows the text. Set copies printedSize into the collider's x and y, keeps its z, then moves
 * the centre from the label's pivot to the middle of the text. Update calls Set only when the text
 * or pivot differs from the values cached by the last Set. OnValidate calls it on every Inspector
 * edit.
 */
using UnityEngine;

namespace Cross
{
	// NGUI ラベル + コライダー
	[ExecuteInEditMode]
	public class NGUILabelCollider : MonoBehaviour
	{
		public UILabel targetLabel;
		public BoxCollider targetCollider;
		
		/// <summary>
		/// Cache from the last Set; null makes the first Update with a label run Set.
		/// </summary>
		private string 				oldText = null;
		private UIWidget.Pivot 	oldPivot;
		
		private Vector3 temp = Vector3.zero;
		
		private void OnValidate()
		{
			Set();
		}
		
		private void Update()
		{
			if(targetLabel == null) return;
			if(targetLabel.text == oldText && 
				targetLabel.pivot == oldPivot)
			{
				return;
			}
			
			Set();
		}
		
		private void Set()
		{
			if(targetLabel == null || targetCollider == null) return;
			
			oldText = targetLabel.text;
			oldPivot = targetLabel.pivot;

			temp = targetCollider.size;
			temp.x = targetLabel.printedSize.x;
			temp.y = targetLabel.printedSize.y;
			targetCollider.size = temp;
			temp = targetCollider.center;
			
			// ピボットからラベルの中心
			switch(targetLabel.pivot)
			{
			// The centre is half the size away from the pivot, toward the text. For example, a
			// 100x40 text with a TopLeft pivot gets centre (50, -20), since the text extends right
			// and down from that corner.
			case UIWidget.Pivot.Center:
				temp.x = targetCollider.size.x *  0.0f;
				temp.y = targetCollider.size.y *  0.0f;
				break;
			case UIWidget.Pivot.Top:
				temp.x = targetCollider.size.x *  0.0f;
				temp.y = targetCollider.size.y * -0.5f;
				break;
			case UIWidget.Pivot.Bottom:
				temp.x = targetCollider.size.x *  0.0f;
				temp.y = targetCollider.size.y *  0.5f;
				break;
			case UIWidget.Pivot.Left:
				temp.x = targetCollider.size.x *  0.5f;
				temp.y = targetCollider.size.y *  0.0f;
				break;
			case UIWidget.Pivot.Right:
				temp.x = targetCollider.size.x * -0.5f;
				temp.y = targetCollider.size.y *  0.0f;
				break;
			case UIWidget.Pivot.TopLeft:
				temp.x = targetCollider.size.x *  0.5f;
				temp.y = targetCollider.size.y * -0.5f;
				break;
			case UIWidget.Pivot.TopRight:
				temp.x = targetCollider.size.x * -0.5f;
				temp.y = targetCollider.size.y * -0.5f;
				break;
			case UIWidget.Pivot.BottomLeft:
				temp.x = targetCollider.size.x *  0.5f;
				temp.y = targetCollider.size.y *  0.5f;
				break;
			case UIWidget.Pivot.BottomRight:
				temp.x = targetCollider.size.x * -0.5f;
				temp.y = targetCollider.size.y *  0.5f;
				break;
			}

			targetCollider.center = temp;
		}
	}
}
