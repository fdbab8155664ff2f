/*
 * Records the current stage as interrupted on click, then changes scene through
 * StageSelectManager.ChangeScene. SendInterruption first saves the current StageDto through the
 * stage database. Unless Utility.GenerateId equals one of two listed values, it then reports an
 * Interruption result that carries the judge's counters. The scene change passes the current stage
 * id and no next stage.
 */
using UnityEngine;
using Cross;

public class StageBackButton : SceneChangeButton
{
    public Cross.WebService.StagePlayStatusPuzzleLine stagePlayStatus;

    public StageJudge stageJudge;

    /// <summary>
    /// Passing next as null leaves NextStage unset in ChangeScene, so no stage advent follows the
    /// transition unless LastPlayStage is still 0.
    /// </summary>
    void OnClick()
    {
		SendInterruption ();

		StageSelectManager.ChangeScene
		(
			sceneCache:                   sceneCache,
			interval:                     null,
			finish:                       null,
			@out:                         @out,
			@in:                          @in,
			scene:                        scene,
			current:                      GameManager.StageId,
			next:                         null
		);
    }

    public void SendInterruption()
    {
        // Both the play status and the judge must be assigned; if either is missing, nothing is
        // saved or sent.
        if (stagePlayStatus == null || stageJudge == null)
        {
            return;
        }

        MainDatabaseController.Stage.Update(new StageDto[]{ GameManager.StageDto });
        if (stagePlayStatus != null && Utility.GenerateId != "hhmdk81h" && Utility.GenerateId != "ybpmejmf" )
        {
            // The arguments follow Finish's order: score count, 0, move origin and count, retry
            // count, score origin, a null, the origin and count pairs for panel, clear block and
            // combine, then three nulls.
            stagePlayStatus.Finish(Cross.WebService.Service.StageResultType.Interruption, stageJudge == null ? default(int?) : stageJudge.Score.Count,
                0, stageJudge == null ? default(int?) : stageJudge.Moves.Origin
                , stageJudge == null ? default(int?) : stageJudge.Moves.Count, stageJudge == null ? default(int?) : stageJudge.Retry.Count,
                stageJudge == null ? default(int?) : stageJudge.Score.Origin, default(int?), stageJudge == null ? default(int?) : stageJudge.Panel.Origin
                , stageJudge == null ? default(int?) : stageJudge.Panel.Count, stageJudge == null ? default(int?) : stageJudge.ClearBlock.Origin,
                stageJudge == null ? default(int?) : stageJudge.ClearBlock.Count, stageJudge == null ? default(int?) : stageJudge.Combine.Origin,
                stageJudge == null ? default(int?) : stageJudge.Combine.Count, null, null, null);
        }
    }
}
