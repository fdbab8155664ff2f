/*
 * Initialize stores the cell manager and the completion callback, and Finish invokes that callback
 * when it is set. Subclasses must therefore call base.Initialize first.
 */
using UnityEngine;

public abstract class TutorialBase : MonoBehaviour
{
    protected CellManager CellManager { get; private set; }
    private System.Action finish;

    public virtual void Initialize(CellManager cellManager, System.Action finish)
    {
        CellManager = cellManager;
        this.finish = finish;
    }

    /// <summary>
    /// チュートリアルの終了
    /// </summary>
    protected virtual void Finish()
    {
        if (finish != null)
        {
            finish();
        }
    }
}
