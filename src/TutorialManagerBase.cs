/*
 * Loads the prefab "Tutorial/Tutorial " plus the stage id, so stage 3 gives "Tutorial/Tutorial 3".
 * It clones the prefab under this object and initializes its TutorialBase with a callback that
 * routes to Finish, which calls the caller's finish. A missing prefab or component calls Finish at
 * once, so stages without a tutorial continue straight away.
 */
using UnityEngine;

public abstract class TutorialManagerBase : Cross.MonoBehaviourCustom
{
    protected TutorialBase Tutorial { get; private set; }
    protected CellManager CellManager { get; private set; }
    protected int StageId { get; private set; }
    private System.Action finish;

    public virtual void Initialize(int stageId, CellManager cellManager, System.Action finish)
    {
        StageId = stageId;
        CellManager = cellManager;
        this.finish = finish;
        GameObject prefab = Resources.Load("Tutorial/Tutorial " + StageId) as GameObject;
        if (prefab == null)
        {
            Finish();
            return;
        }

        Tutorial = Cross.GameObjectCustom.Clone(prefab).GetComponent<TutorialBase>();
        if (Tutorial == null)
        {
            Finish();
            return;
        }

        // Assigning parent keeps the world position, so the prefab's local values are saved
        // beforehand and reapplied afterward.
        Vector3 position = Tutorial.transform.localPosition;
        Vector3 scale = Tutorial.transform.localScale;
        Quaternion rotation = Tutorial.transform.localRotation;
        Tutorial.transform.parent = transform;
        Tutorial.transform.localPosition = position;
        Tutorial.transform.localScale = scale;
        Tutorial.transform.localRotation = rotation;
        Tutorial.Initialize(CellManager, delegate
        {
            Finish();
        });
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
