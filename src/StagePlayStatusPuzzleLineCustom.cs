/*
 * Reports a stage's outcome in two steps. Result stores the outcome, the star count and the judge
 * when the stage ends. Finish later sends them through the base class's Finish overload, reading
 * each origin and count from the judge. Until Result is called, the type stays Interruption and
 * the judge stays null.
 */
using Cross.WebService;

/// <summary>
/// プレイ結果の送信
/// </summary>
public class StagePlayStatusPuzzleLineCustom : StagePlayStatusPuzzleLine
{
    /// <summary>
    /// 結果の種類 (結果が出るまでは中断)
    /// </summary>
    private Cross.WebService.Service.StageResultType resultType = Cross.WebService.Service.StageResultType.Interruption;

    /// <summary>
    /// 結果の星の数
    /// </summary>
    private int achievement;

    /// <summary>
    /// ステージの条件と結果
    /// </summary>
    private StageJudge stageJudge;

    /// <summary>
    /// ステージの結果を覚えておく (送信は画面を移る時の Finish)
    /// </summary>
    public void Result(Cross.WebService.Service.StageResultType resultType, StageJudge stageJudge, int achievement)
    {
        this.resultType = resultType;
        this.stageJudge = stageJudge;
        this.achievement = achievement;
    }

    /// <summary>
    /// 現在のステージの結果を送信して終了
    /// </summary>
    public void Finish()
    {
        // Without a judge there are no counts to send, so only an interruption is reported,
        // whatever type was stored.
        if (this.stageJudge == null)
        {
            this.Interruption();
            return;
        }

        this.Finish(this.resultType, this.stageJudge.Score.Count, this.achievement, this.stageJudge.Moves.Origin, this.stageJudge.Moves.Count,
            this.stageJudge.Retry.Count, this.stageJudge.Score.Origin, null, this.stageJudge.Panel.Origin, this.stageJudge.Panel.Count,
            this.stageJudge.ClearBlock.Origin, this.stageJudge.ClearBlock.Count, this.stageJudge.Combine.Origin, this.stageJudge.Combine.Count,
            null, null, null);
    }
}
