using Cross.WebService;

/// <summary>
/// プレイ結果の送信
/// </summary>
public class StagePlayStatusPuzzleLineCustom : StagePlayStatusPuzzleLine
{
    /// <summary>
    /// 現在のステージの結果を送信して終了
    /// </summary>
    public void Finish()
    {
    }
}
