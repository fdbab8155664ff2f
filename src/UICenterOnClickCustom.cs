/*
 * On an NGUI click, centers this object in its scroll view. It uses a parent UICenterOnChild when
 * one exists and otherwise springs the nearest clipped panel.
 */
using UnityEngine;

/// <summary>
/// クリックで状況別で場所の移動および親のスクロールビューを更新する
/// </summary>
[AddComponentMenu( "NGUI/Interaction/Center Scroll View on Click" )]
public class UICenterOnClickCustom : MonoBehaviour {
    private void OnClick() {
        ToCenter();
    }

    /// <summary>
    /// 中心の自分を移動させなかったり、などの処理です
    /// </summary>
    public void ToCenter() {
        UICenterOnChild center = NGUITools.FindInParents<UICenterOnChild>( gameObject ); // 親に反応が必要な場合はこいつを参照する
        UIPanel panel = NGUITools.FindInParents<UIPanel>( gameObject ); // 子供に反応が必要な場合はここから

        if( center != null ) {
            // A disabled UICenterOnChild still blocks the panel fallback, so the click then does
            // nothing.
            if( center.enabled ) {
                center.CenterOn( transform );
            }
        } else if( panel != null && panel.clipping != UIDrawCall.Clipping.None ) {
            UIScrollView sv = panel.GetComponent<UIScrollView>();
            // The negated position of this object in panel space is the offset that brings it to
            // the panel origin. Axes the scroll view cannot move keep the panel's current value,
            // and the spring runs at strength 6.
            Vector3 vector = -panel.cachedTransform.InverseTransformPoint( transform.position );
            if( !sv.canMoveHorizontally ) {
                vector.x = panel.cachedTransform.localPosition.x;
            }
            if( !sv.canMoveVertically ) {
                vector.y = panel.cachedTransform.localPosition.y;
            }
            SpringPanel.Begin( panel.cachedGameObject, vector, 6f );
        }
    }
}
