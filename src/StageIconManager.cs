/*
 * Builds the row of stage icons for a world and keeps them wrapping around in a loop.
 * CreateStageIconList clones the template once per stage, shifts each clone left and initializes
 * it with its world, stage id, stars and played state. Update calls IconSort every frame. IconSort
 * moves any icon outside the band between LeftLimit and RightLimit to the opposite end, next to a
 * neighbour and one Width away. The public methods select, activate or center icons by Index,
 * which holds the stage id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Cross;

public class StageIconManager : StageIconManagerBase
{
    /// <summary>
    /// Offset applied to clones at creation: clone i is shifted along x by -i * 90.
    /// </summary>
    public const int NextWidth   = 90;

    public const int SideLimit   = 650;

    /// <summary>
    /// World-space gap between neighbouring icons, used when laying out and wrapping; unlike
    /// NextWidth, it does not affect creation.
    /// </summary>
    public const float Width    = 0.2249908f;

    /// <summary>
    /// World-space x band for the icons; IconSort moves an icon past either edge to sit beside a
    /// neighbour on the other side.
    /// </summary>
    public const float LeftLimit    =  248.4225f;
    public const float RightLimit   =  251.5725f;
    public const float center       =  250.0f;

    public const float centerNear   =  0.01f;

    /// <summary>
    /// Holds the same list that CreateStageIconList returns, for use by the public
    /// IconSortFromCenter.
    /// </summary>
    [SerializeField]
    private List<StageIcon>     sibList = null;

    protected override List<StageIcon> CreateStageIconList( List<StageDto> stageData, StageIcon stageIcon )
    {
        sibList      = new List< StageIcon >();
        int        previousStageId  = 0;

        for( int i = 0, max = stageData.Count; i < max; i++ )
        {
            if( stageData[ i ] == null )
            {
                continue;
            }

            StageDto  dto     = stageData[ i ];
            StageIcon icon  = Cross.GameObjectCustom.Clone( stageIcon.gameObject ).GetComponent< StageIcon >();
            // A missing stage id is taken as one more than the previous entry's; e.g. after stage
            // 4, an entry without an id becomes 5.
            int stageId  = dto.table.StageId == null ? previousStageId + 1 : dto.table.StageId.Value;
            icon.gameObject.name += " " + stageId;

            Cross.TransformCustom.AddPositionX( icon.transform, -i * NextWidth );
            int world       = dto.master == null || dto.master.World == null ?       0 : dto.master.World.Value;
            int star        = dto.table == null || dto.table.StarCount == null ? 0 : dto.table.StarCount.Value;
            // Active is true once PlayCount has any value, even 0. OnClick routes icon clicks to
            // the onClick callback given to the manager.
            icon.Initialize(world, stageId, star, dto.table.PlayCount != null, OnClick);

            sibList.Add( icon );

            previousStageId = stageId;
        }

        return sibList;
    }

    protected override void ChangeStageIcon()
    {

    }

    void Update ()
    {
        IconSort( StageIconList );
    }

    public void IconSortFromCenter( int stageId )
    {
        if( sibList == null || sibList.Count <= 0 || stageId <= 0 )
        {
            return;
        }

        // Maps the stage id to a list position, wrapping by list length; with 10 icons, stage 1
        // maps to 0 and stage 12 to 1.
        int centerIndex = ( stageId - 1 ) % sibList.Count;
        
        IconSortFromCenter( sibList, centerIndex );
    }

    private void IconSortFromCenter( List<StageIcon> stageIconList, int center )
    {
        if( stageIconList == null || stageIconList.Count < center || center < 0 || stageIconList[ center ] == null )
        {
            return;
        }

        Transform   centerIcon    = stageIconList[ center ].transform;
        Transform   parent        = stageIconList[ center ].transform.parent;

        // The icon is moved under its grandparent, has its local x zeroed there, and is then
        // reattached. It therefore lines up with the grandparent's x rather than its own parent's.
        centerIcon.parent         = parent == null ? null : parent.parent;
        Cross.TransformCustom.SetLocalPositionX( centerIcon, 0.0f   );
        centerIcon.parent         = parent;

        var nextPosition = stageIconList[ center ].transform.position;

        // Icons after the center follow it to the right, one Width apart. The icons before it then
        // continue the same row, so for center 2 of 5 the row reads 2, 3, 4, 0, 1.
        for( int i = center + 1, max = stageIconList.Count; i < max; i++ )
        {
            if( stageIconList[ i ] == null )
            {
                continue;
            }

            nextPosition        += Vector3.right * Width;

            stageIconList[ i ].transform.position = nextPosition;
        }

        for( int i = 0, max = center; i < max; i++ )
        {
            if( stageIconList[ i ] == null )
            {
                continue;
            }

            nextPosition        += Vector3.right * Width;
            
            stageIconList[ i ].transform.position = nextPosition;
        }

        IconSort( stageIconList );
    }

    private void IconSort( List<StageIcon> stageIconList )
    {
        if( stageIconList == null )
        {
            return;
        }

        // The inner pass is repeated Count times, so a move made late in one pass can be followed
        // by its neighbours in the next.
        for( int i = 0, max = stageIconList.Count; i < max; i++ )
        {
            for( int j = 0, jMax = stageIconList.Count; j < jMax; j++ )
            {
                if( stageIconList[ j ] == null )
                {
                    continue;
                }

                // 右側
                if( stageIconList[ j ].transform.position.x > RightLimit )
                {
                    // An icon past RightLimit is placed one Width left of the next icon; the last
                    // icon goes left of the first, closing the loop.
                    if(  j < jMax - 1 )
                    {
                        stageIconList[ j ].transform.position = stageIconList[ j + 1 ].transform.position + Vector3.right * -Width;
                    }
                    else
                    {
                        stageIconList[ j ].transform.position = stageIconList[ 0 ].transform.position + Vector3.right * -Width;
                    }
                }

                // 左側
                if( stageIconList[ j ].transform.position.x < LeftLimit )
                {
                    // Mirror case: an icon past LeftLimit goes one Width right of the previous
                    // icon, and the first icon goes right of the last.
                    if(  j > 0 )
                    {
                        stageIconList[ j ].transform.position = stageIconList[ j - 1 ].transform.position + Vector3.right * Width;
                    }
                    else
                    {
                        stageIconList[ j ].transform.position = stageIconList[ jMax - 1 ].transform.position + Vector3.right * Width;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Centers the first icon whose Index matches; if none matches, nothing moves.
    /// </summary>
    public void ButtonToIconCenter( int index )
    {
        if( StageIconList == null || StageIconList.Count <= 0 )
        {
            return;
        }

        for( int i = 0, max = StageIconList.Count; i < max; i++ )
        {
            if( StageIconList[ i ] == null )
            {
                continue;
            }

            if( StageIconList[ i ].Index == index )
            {
                StageIconList[ i ].CenterScroll();
                break;
            }
        }
    }

    public void SelectIcon( int index )
    {
        if( StageIconList == null || StageIconList.Count <= 0 )
        {
            return;
        }
        
        for( int i = 0, max = StageIconList.Count; i < max; i++ )
        {
            if( StageIconList[ i ] == null )
            {
                continue;
            }

            // Selects only the icons whose Index equals index and clears all others.
            StageIconList[ i ].Select = index == StageIconList[ i ].Index;
        }
    }

    public void SelectIcon(bool active)
    {
        if (StageIconList == null || StageIconList.Count <= 0)
        {
            return;
        }

        for (int i = 0, max = StageIconList.Count; i < max; i++)
        {
            if (StageIconList[i] == null)
            {
                continue;
            }

            StageIconList[i].Select = active;
        }
    }

    /// <summary>
    /// For each listed stage id, sets Active on the first icon with that Index; ids without an icon
    /// are skipped.
    /// </summary>
    public void ActiveStageIcon( bool active, int[] stageId )
    {
        if( stageId == null || stageId.Length <= 0 || StageIconList == null || StageIconList.Count <= 0 )
        {
            return;
        }

        for( int i = 0, max = stageId.Length; i < max; i++ )
        {
            for( int j = 0, jMax = StageIconList.Count; j < jMax; j++ )
            {
                if( StageIconList[ j ] == null )
                {
                    continue;
                }

                if( StageIconList[ j ].Index == stageId[ i ] )
                {
                    StageIconList[ j ].Active   = active;
                    break;
                }
            }
        }
    }

}
