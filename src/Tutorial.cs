/*
 * On Initialize, stores the manager and callback through the base and loads the current stage
 * record. If the record has a StageId, it hands itself to CellManager.TutorialStart; without one
 * it does nothing more.
 */
using System.Collections.Generic;
using UnityEngine;

public class Tutorial : TutorialBase
{
    public GameObject tutorialDialog;
    public TutorialLabel tutorialLabel;
    //チュートリアル　指
    public List<GameObject> tutorialFingerList = new List<GameObject>();

    public StageDto Stage { get; private set; }

    public override void Initialize(CellManager cellManager, System.Action finish)
    {
        base.Initialize(cellManager, finish);
        Stage = MainDatabaseController.Stage.LoadStageCurrent();//ステージ情報を取得

        if (Stage == null || !Stage.table.StageId.HasValue)
        {
            return;
        }

        //チュートリアル開始できるまで待つ
        cellManager.TutorialStart(this, Stage.table.StageId.Value);
    }

    protected override void Finish()
    {
        base.Finish();
    }
}
