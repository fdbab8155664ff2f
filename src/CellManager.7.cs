using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ゲーム画面のセルを管理するクラス (ライフサイクルと盤面の処理)
/// </summary>
public partial class CellManager : CellManagerBase
{
    // Fields

    /// <summary>
    /// 盤面の列数
    /// </summary>
    private int width = MapSize;
    /// <summary>
    /// 盤面の行数
    /// </summary>
    private int height = MapSize;

    // Methods

    #region CellManagerBase

    /// <summary>
    /// 指定のステージデータからセルを生成
    /// </summary>
    protected override Cell[,] Deserialize(StageDto stageData, Cell baseCell)
    {
        return null;
    }

    /// <summary>
    /// ブロックを壊す
    /// </summary>
    protected override bool BlockBreak()
    {
        return false;
    }

    /// <summary>
    /// ブロック入れ替え判定
    /// </summary>
    protected override bool BlockMoveJudge()
    {
        return false;
    }

    /// <summary>
    /// ブロック入れ替え
    /// </summary>
    protected override bool BlockMove()
    {
        return false;
    }

    /// <summary>
    /// リザルト判定
    /// </summary>
    protected override bool GameResultJudge()
    {
        return false;
    }

    /// <summary>
    /// リザルト表示
    /// </summary>
    protected override bool GameResult()
    {
        return false;
    }

    /// <summary>
    /// 該当のセルから上方向にある鎖になっているブロック取得
    /// </summary>
    protected override List<Block> GetVerticalBlock(Cell cell, params int[] target)
    {
        return null;
    }

    /// <summary>
    /// 該当のセルから右上方向にある鎖になっているブロック取得
    /// </summary>
    protected override List<Block> GetRightUpBlock(Cell cell, params int[] target)
    {
        return null;
    }

    /// <summary>
    /// 該当のセルから左上方向にある鎖になっているブロック取得
    /// </summary>
    protected override List<Block> GetLeftUpBlock(Cell cell, params int[] target)
    {
        return null;
    }

    /// <summary>
    /// 該当セルの周りに鎖のあるブロックを検索
    /// </summary>
    protected override bool SearchBlock(Cell cell, out int x, out int y)
    {
        x = -1;
        y = -1;
        return false;
    }

    #endregion

    #region Touch

    /// <summary>
    /// タッチしている位置のセル
    /// </summary>
    private Cell Raycast()
    {
        return null;
    }

    /// <summary>
    /// つながるブロックが無いか
    /// </summary>
    private bool MateCheck2()
    {
        return false;
    }

    /// <summary>
    /// つながるブロックを探す
    /// </summary>
    /// <param name="hint">ヒントを出す</param>
    private void MateCheck(bool hint)
    {
    }

    /// <summary>
    /// つながるブロックのヒントを再生
    /// </summary>
    private void ChainBlockCheck(Animator chain1, Animator chain2, Animator chain3)
    {
    }

    /// <summary>
    /// ブロックのアニメーションを戻す
    /// </summary>
    private void AnimReset(Block block)
    {
    }

    /// <summary>
    /// つなげないブロックを暗くする
    /// </summary>
    private void BlockFilterSet(Block block)
    {
    }

    /// <summary>
    /// 暗くしたブロックを戻す
    /// </summary>
    private void BlockFilterReset()
    {
    }

    /// <summary>
    /// つないだ数で作られるスラッシュとリングの表示
    /// </summary>
    private void SlashAndRingCheckThrough(Block block)
    {
    }

    /// <summary>
    /// アイテムのスラッシュ
    /// </summary>
    private void ItemSlash()
    {
    }

    /// <summary>
    /// アイテムのリング
    /// </summary>
    private void ItemRing()
    {
    }

    /// <summary>
    /// セルの表示順を戻す
    /// </summary>
    private void DepthReset(Cell cell)
    {
    }

    #endregion

    #region Tutorial

    /// <summary>
    /// チュートリアルでつなげるセルか
    /// </summary>
    private bool tutorialCellCheck(Cell cell)
    {
        return false;
    }

    /// <summary>
    /// チュートリアルの演出
    /// </summary>
    private void TutorialDirection()
    {
    }

    /// <summary>
    /// チュートリアルの演出終了
    /// </summary>
    private void TutorialDirectionEnd()
    {
    }

    /// <summary>
    /// チュートリアルの指を次へ
    /// </summary>
    private void TutorialFingerNext()
    {
    }

    /// <summary>
    /// チュートリアルの指を消す
    /// </summary>
    private void TutorialFingerDestroy()
    {
    }

    /// <summary>
    /// エイリアンのチュートリアルを次へ
    /// </summary>
    public void AlienTutorialNext()
    {
    }

    #endregion
}
