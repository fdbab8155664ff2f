/*
 * Holds the goal counters for one play session and decides its outcome. A positive
 * GameManager.StageId means a stage: it is cleared once the block, panel and combine goals are
 * used up and the score reaches its target, and it is lost when moves run out. Otherwise, in free
 * play, running out of moves counts as a clear and there is never a game over.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageJudge
{
    public StageJudge(Counter score, Counter moves, int star2, int star3, Counter clearBlock, Counter panel, Counter combine, List<Block.Type> color, Counter retry)
    {
        Score = score;
        Moves = moves;
        Star2 = star2;
        Star3 = star3;
        ClearBlock = clearBlock;
        Panel = panel;
        Combine = combine;
        UseColor = color;
        Retry = retry;
    }

    public Counter Score { get; private set; }
    public Counter Moves { get; private set; }
    /// <summary>
    /// These are the score thresholds for two and three stars, kept as plain numbers rather than
    /// Counters.
    /// </summary>
    public int Star2 { get; private set; }
    public int Star3 { get; private set; }
    public Counter ClearBlock { get; private set; }
    public Counter Panel { get; private set; }
    public Counter Combine { get; private set; }
    public Counter Retry { get; private set; }
    public List<Block.Type> UseColor { get; private set; }

    /// <summary>
    /// クリア判定
    /// </summary>
    /// <returns>Trueならクリア</returns>
    public bool JudgeClear()
    {
        if (GameManager.StageId > 0)
        {
            // ステージ
            if (ClearBlock.Rest <= 0 && Panel.Rest <= 0 && Combine.Rest <= 0 && Score.Count >= Score.Origin)
            {
                Debug.Log("Clear");
                return true;
            }
            return false;
        }
        else
        {
            // フリー
            if (Moves.Rest <= 0)
            {
                return true;
            }
            return false;
        }
    }

    public bool JudgeGameOver()
    {
        if (GameManager.StageId > 0)
        {
            // ステージ
            if (Moves.Rest <= 0)
            {
                return true;
            }
        }
        
        return false;
    }

    /// <summary>
    /// Origin is the target, Count is the progress starting at 0, and Rest is the difference
    /// between them.
    /// </summary>
    public class Counter
    {
        public Counter(int origin)
        {
            Origin = origin;
            Count = 0;
        }

        public int Origin { get; private set; }
        public int Count { get; set; }
        public int Rest { get { return Origin - Count; } }
    }
}
