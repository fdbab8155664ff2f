/*
 * Base for managers that build a world's stage icons. Initialize stores the world manager and both
 * callbacks and destroys the icons from any earlier call. It then loads the world's stages from
 * the stage database and passes them, with the template icon, to the subclass's
 * CreateStageIconList. The result is kept as StageIconList. OnClick and OnChange forward an index
 * to the stored callbacks and do nothing when a callback is null.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Cross;

public abstract class StageIconManagerBase : MonoBehaviour
{
    [SerializeField]
    private StageIcon   stageIcon   = null;

    private Action< int > onClick   = null;

    private Action< int > onChange  = null;

    protected List< StageDto > StageData
    {
        get;
        private set;
    }

    protected List< StageIcon > StageIconList
    {
        get;
        private set;
    }

    protected WorldManager WorldManager
    {
        get;
        private set;
    }

    public virtual void Initialize( WorldManager worldManager, WorldName worldName, Action<int> onClick, Action<int> onChange )
    {
        WorldManager    = worldManager;
        this.onClick    = onClick;
        this.onChange   = onChange;

        if( StageIconList != null )
        {
            for( int i = 0, max = StageIconList.Count; i < max; i++ )
            {
                if( StageIconList[ i ] == null )
                {
                    continue;
                }

                // Old icons are destroyed before rebuilding, so calling Initialize for another
                // world does not leave the previous world's icons behind.
                GameObjectCustom.Destroy( StageIconList[ i ].gameObject );
            }
        }

        StageIconList   = CreateStageIconList( MainDatabaseController.Stage.LoadWorldFromWorldName( worldName ), stageIcon );
    }

    protected void OnClick( int index )
    {
        if( onClick != null )
        {
            onClick( index );
        }
    }

    protected void OnChange( int index )
    {
        if( onChange != null )
        {
            onChange( index );
        }
    }

    protected abstract List< StageIcon > CreateStageIconList( List< StageDto > stageData, StageIcon stageIcon );

    protected abstract void ChangeStageIcon();

}
