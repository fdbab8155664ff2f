/*
 * Holds the shared state of a stage icon: its index, active and selected flags, and a click
 * callback. Initialize stores the callback and OnClick invokes it with Index; subclasses override
 * the properties to update visuals.
 */
using System;
using UnityEngine;
using Cross;

public abstract class StageIconBase : Cross.MonoBehaviourCustom
{
    private Action<int> onClick = null;

    public virtual int Index
    {
        get;
        protected set;
    }

    public virtual bool Active
    {
        get;
        set;
    }

    public virtual bool Select
    {
        get;
        set;
    }

    public virtual void Initialize(int world, int index, int star, bool active, Action<int> onClick)
    {
        Index       = index;
        Active      = active;
        this.onClick = onClick;
    }

    private void OnClick()
    {
        if( onClick != null )
        {
            onClick( Index );
        }
    }
}
