/*
 * One stage button in an NGUI scroll list. Initialize runs the base setup, whose calls through the
 * Index and Active setters update the label text and the locked cover. It then picks the sprite
 * for the world, shows the object and sets the star display. Select shows a cursor at a fixed
 * offset. CenterScroll brings the icon to the middle of its scroll view, either through a
 * UICenterOnChild parent or by springing the clipped panel.
 */
using System;
using UnityEngine;
using Cross;

[AddComponentMenu("NGUI/Interaction/Center Scroll View on Click")]
public class StageIcon : StageIconBase
{
    [SerializeField]
    protected UISprite      icon    = null;

    [SerializeField]
    protected UISprite      cover   = null;

    [SerializeField]
    protected UILabel       label   = null;

    [SerializeField]
    protected BoxCollider   hit     = null;

    [SerializeField]
    protected Animator      cursor  = null;

    [SerializeField]
    protected StageIconStar stageIconStar   = null;

    public override bool Active
    {
        get
        {
            return base.Active;
        }
        set
        {
            base.Active     = value;
            if( cover != null )
            {
                // The cover shows while the icon is inactive and hides once it is active.
                cover.gameObject.SetActive( !base.Active );
            }
        }
    }

    public override bool Select
    {
        get
        {
            // Reads as selected only when a cursor exists, so an icon without a cursor is never
            // reported as selected.
            return base.Select && cursor != null;
        }
        set
        {
            base.Select = value;
            if( cursor != null )
            {
                // The cursor goes back to the same local offset every time, before its visibility
                // follows the selection.
                cursor.transform.localPosition  = new Vector3( -1.2f, 1.7f, 0.0f );
                cursor.gameObject.SetActive( base.Select );
            }
        }
    }

    public override int Index
    {
        get
        {
            return base.Index;
        }
        protected set
        {
            base.Index      = value;
            if( label != null )
            {
                label.text      = base.Index.ToString();
            }
        }
    }

    public override void Initialize(int world, int index, int star, bool active, Action<int> onClick)
    {
        base.Initialize(world, index, star, active, onClick);

        SetWorldStage(world, index);

        gameObject.SetActive( true );

        if( stageIconStar != null )
        {
            stageIconStar.Initialize( star );
        }

    }

    public void SetWorldStage(int world, int stageNo)
    {
        if (icon != null)
        {
            // Worlds outside 1 to 6 keep whatever sprite the icon already had.
            switch (world)
            {
                case 1: icon.spriteName = "bt_stage_4"; break;
                case 2: icon.spriteName = "bt_stage_5"; break;
                case 3: icon.spriteName = "bt_stage_8"; break;
                case 4: icon.spriteName = "bt_stage_6"; break;
                case 5: icon.spriteName = "bt_stage_5"; break;
                case 6: icon.spriteName = "bt_stage_4"; break;

            }
        }

        if (label != null)
        {
            // Overwrites the text that the Index setter wrote; both come from the same index
            // passed to Initialize, so they agree.
            label.text = stageNo.ToString();
        }
    }


    public void CenterScroll()
    {
        UICenterOnChild center = NGUITools.FindInParents<UICenterOnChild>(gameObject) ;
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);

        // A UICenterOnChild parent takes priority. If it exists but is disabled, nothing moves and
        // the panel branch is not tried.
        if (center != null)
        {
            if (center.enabled)
            {
                center.CenterOn(transform);
            }
        }
        else if (panel != null && panel.clipping != UIDrawCall.Clipping.None)
        {
            // Figure out the difference between the panel's position and the position of this object
            UIScrollView sv    = panel.GetComponent<UIScrollView>();
            // Negating the icon's position in panel space gives the panel offset that puts the
            // icon at the panel origin. Axes the scroll view cannot move along keep the panel's
            // current position.
            Vector3 pickPos    = -panel.cachedTransform.InverseTransformPoint(transform.position);

            if (!sv.canMoveHorizontally) pickPos.x = panel.cachedTransform.localPosition.x;
            if (!sv.canMoveVertically) pickPos.y = panel.cachedTransform.localPosition.y;

            SpringPanel.Begin(panel.cachedGameObject, pickPos, 10.0f);
        }

    }
}
