/*
 * Runs the board side of a match. Initialize fills the header and the condition dialog, and
 * Deserialize turns the stage's map string into a grid of cells and builds the StageJudge
 * counters. The overridden phase methods each handle one part of a turn: BlockBreak removes and
 * scores the held chain, BlockMoveJudge and BlockMove settle and refill blocks, and
 * GameResultJudge and GameResult decide on and show a clear or a game over. These phases share
 * state through fields such as holdCellList, the move flags, stageJudge and the result flags. The
 * grid is treated as hexagonal columns in which even columns sit half a row lower. The hint,
 * shuffle and tutorial helpers reuse the same neighbour and chain searches.
 */
using System.Collections.Generic;
using UnityEngine;
using Cross;

/// <summary>
/// ゲーム画面のセルを管理するクラス (ライフサイクルと盤面の処理)
/// </summary>
public partial class CellManager : CellManagerBase
{
    // Constants

    /// <summary>
    /// リングが出来る数
    /// </summary>
    private const int RingNumber = 10;
    /// <summary>
    /// チュートリアルで見せるセルを前に出す表示順
    /// </summary>
    private const int TutorialDepth = 10;
    /// <summary>
    /// チュートリアルでなぞる説明: ステージ、説明の番号 (tutorialCount)、なぞるセルの列と行を順に
    /// ステージ1は3つと4つ、2は10個、4はパネルの上、6はジャマリアンの隣、9はシャボンの下
    /// </summary>
    private static readonly int[][] TutorialTraces =
    {
        new int[] { 1, 4, 2, 3, 3, 3, 4, 3 },
        new int[] { 1, 5, 2, 4, 3, 4, 4, 4, 5, 4 },
        new int[] { 2, 1, 0, 6, 1, 6, 2, 6, 3, 6, 4, 6, 4, 5, 3, 5, 2, 5, 1, 5, 0, 5 },
        new int[] { 4, 2, 2, 2, 3, 2, 4, 2 },
        new int[] { 6, 3, 1, 4, 1, 5, 1, 6 },
        new int[] { 9, 3, 2, 1, 2, 2, 2, 3 },
    };

    // Fields

    /// <summary>
    /// 盤面の列数
    /// </summary>
    private int width = MapSize;
    /// <summary>
    /// 盤面の行数
    /// </summary>
    private int height = MapSize;

    /// <summary>
    /// ヒントで光らせるつながるブロック
    /// </summary>
    private List<Cell> mateCellList;

    /// <summary>
    /// リザルト (クリアダイアログ・コンティニューダイアログ) を出したか
    /// </summary>
    private bool resultFlg;

    /// <summary>
    /// プレイ開始時刻 (プレイ時間の保存用)
    /// </summary>
    private float playStartTime;

    // Methods

    #region CellManagerBase

    /// <summary>
    /// 盤面とステージの条件を作り、ヘッダーを表示
    /// </summary>
    public override void Initialize(StageDto stageData)
    {
        base.Initialize(stageData);

        // A StageId below 1 is endless mode: the header shows a fixed label instead of a stage
        // number, and the moves counter is captioned as time.
        if (GameManager.StageId < 1)
        {
            this.stageNumLabel.text = Utility.Japanese ? "エンドレス" : "Endless";
            this.movesNameLabel.text = Utility.Japanese ? "残り時間" : "Time";
        }
        else
        {
            this.stageNumLabel.text = (Utility.Japanese ? "ステージ " : "Stage ") + stageData.master.No;
            this.movesNameLabel.text = Utility.Japanese ? "残り手数" : "Moves";
        }
        this.targetScoreLabel.text = stageData.master.Score.ToString();
        this.movesLabel.text = this.stageJudge.Moves.Rest.ToString();

        // 遊んだ回数 (中断でもそのまま保存される)
        stageData.table.PlayCount = (stageData.table.PlayCount ?? 0) + 1;
        // Time.time is recorded here so that Save can add the elapsed whole seconds to PlayTime on
        // a clear or a game over.
        this.playStartTime = Time.time;
        // 前のクリアでステージセレクトに戻らなかった時の解放演出は出さない
        StageSelectManager.ReleaseFlg = false;
        // 条件ダイアログでステージの目標を見せる
        this.conditionLabel.text = (Utility.Japanese ? "目標スコア " : "Target Score ") + stageData.master.Score;
        // This reuses the moves caption chosen above, so endless mode shows the time caption and
        // numbered stages show the moves caption beside the remaining count.
        this.conditionMovesLabel.text = this.movesNameLabel.text + " " + this.stageJudge.Moves.Rest;
        this.conditionDialog.SetActive(true);
    }

    /// <summary>
    /// 指定のステージデータからセルを生成
    /// 盤面の文字列 (master.Map) は 7x7 で、上の行から SplitChar.Index ('-') で区切り、
    /// 行の中は左の列から SplitChar.Cell ('/') で区切る。
    /// セルは SplitChar.CellElement (':') で「パネル:ブロック:カバー」、
    /// 要素は SplitChar.ElementData ('_') で「種類_値_特殊」(値と特殊は省略すると0)。
    ///   パネル   種類 Panel.Type、値 Panelの枚数 (他の種類では1で井戸が回転する)、特殊 Panel.Special (井戸)
    ///   ブロック 種類 Block.Type (0 はステージの色からランダム)、値 衛星の耐久・爆弾の残りターン、特殊 Block.Special
    ///   カバー   種類 Cover.Type
    /// 例 "3_2:0:1" 2枚のパネルにランダムな色のブロック、レインボーのカバー。穴 (Empty) のセルにブロックは置かない。
    /// UFO はステージの ufo の数だけ出す。
    /// </summary>
    protected override Cell[,] Deserialize(StageDto stageData, Cell baseCell)
    {
        // Both grids are indexed [y, x]: row first, then column. Row 0 is the top row.
        var map = new Cell[MapSize, MapSize];
        // The block parts are only stored during the first pass. Blocks are created in a second
        // pass after StageJudge has been built.
        var blockData = new int[MapSize, MapSize][];
        int panelCount = 0;
        int octCount = 0;
        int rocketCount = 0;

        // パネルとカバー
        string[] row = stageData.master.Map.Split(SplitChar.Index);
        // The map must hold at least MapSize rows and MapSize cells per row, or row[y] and
        // cellData[x] throw; any extra rows or cells are ignored.
        for (int y = 0; y < MapSize; y++)
        {
            string[] cellData = row[y].Split(SplitChar.Cell);
            for (int x = 0; x < MapSize; x++)
            {
                // Every cell needs all three parts, because element[2] is read even when the cover
                // is meant to be plain.
                string[] element = cellData[x].Split(SplitChar.CellElement);
                int[] panel = this.ElementParse(element[0]);
                // The cover's special part is parsed but not used, because Cover.Special.None is
                // always passed below.
                int[] cover = this.ElementParse(element[2]);
                blockData[y, x] = this.ElementParse(element[1]);

                map[y, x] = this.CreateCell(baseCell, x, y);
                map[y, x].PanelInitialize(panel[0], panel[1], (Panel.Special)panel[2]);
                map[y, x].Cover.Initialize(cover[0], cover[1], Cover.Special.None);

                // Counting is done per cell, not per layer, so a cell written as "3_2" adds one to
                // the panel total even though it has two layers.
                if (panel[0] == (int)Panel.Type.Panel)
                {
                    panelCount++;
                }
                // Oct blocks and rockets on hole (Empty) cells are not counted, because those
                // cells get no block in the second pass.
                if (panel[0] != (int)Panel.Type.Empty && blockData[y, x][0] == (int)Block.Type.Oct)
                {
                    octCount++;
                }
                if (panel[0] != (int)Panel.Type.Empty && blockData[y, x][2] == (int)Block.Special.Rocket)
                {
                    rocketCount++;
                }
            }
        }

        // ステージの条件
        var color = new List<Block.Type>();
        // Color1 to Color4 are optional, and null or non-positive entries are skipped. For
        // example, Color1 = 3 with the other three null gives a one-entry list [(Block.Type)3].
        int?[] colorData = { stageData.master.Color1, stageData.master.Color2, stageData.master.Color3, stageData.master.Color4 };
        for (int i = 0; i < colorData.Length; i++)
        {
            if (colorData[i].GetValueOrDefault() > 0)
            {
                color.Add((Block.Type)colorData[i].Value);
            }
        }
        // Each counter is built from one value: score and moves come from the master data, oct,
        // panel and rocket come from the totals counted above, and the last counter starts from 0.
        this.StageJudge = new StageJudge(
            new StageJudge.Counter(stageData.master.Score.GetValueOrDefault()),
            new StageJudge.Counter(stageData.master.Moves.GetValueOrDefault()),
            stageData.master.Star2.GetValueOrDefault(),
            stageData.master.Star3.GetValueOrDefault(),
            new StageJudge.Counter(octCount),
            new StageJudge.Counter(panelCount),
            new StageJudge.Counter(rocketCount),
            color,
            new StageJudge.Counter(0));

        // ブロック
        for (int y = 0; y < MapSize; y++)
        {
            for (int x = 0; x < MapSize; x++)
            {
                // Cells on a hole lose their block entirely, and every other cell is given one.
                if (map[y, x].Panel.PanelType == Panel.Type.Empty)
                {
                    this.BlockDestroy(map[y, x]);
                    continue;
                }

                int[] block = blockData[y, x];
                map[y, x].Block.Use();
                // A type of 0 in the data becomes Block.Type.normal, while the value and special
                // parts pass through unchanged. For example, "0_2" gives a normal block with value
                // 2 and special 0.
                map[y, x].BlockInitialize(block[0] == 0 ? (int)Block.Type.normal : block[0], block[1], (Block.Special)block[2]);
                map[y, x].Block.moveAlready = true;
            }
        }

        // 列ごとに上から補充するためのダミーのセル
        for (int x = 0; x < MapSize; x++)
        {
            // The spawn cells sit at row -1 above each column and hold no panel, cover or block.
            // They are kept in cellDummyList, not in the map.
            Cell dummy = this.CreateCell(baseCell, x, -1);
            dummy.name = "Spawn " + x;
            dummy.PanelDestroy();
            dummy.CoverDestroy();
            this.BlockDestroy(dummy);
            this.cellDummyList.Add(dummy.gameObject);
        }

        // UFO
        for (int i = 0; i < stageData.master.Ufo.GetValueOrDefault(); i++)
        {
            UFO ufo = this.ufo.gameObject.Clone().GetComponent<UFO>();
            // Each UFO copy is shifted two column pitches right of the template per index, so the
            // third copy (i = 2) sits 4 * ColumnPitch away.
            ufo.transform.localPosition = this.ufo.transform.localPosition + new Vector3(ColumnPitch * 2 * i, 0, 0);
            ufo.gameObject.SetActive(true);
            this.ufoList.Add(ufo);
        }

        return map;
    }

    /// <summary>
    /// ブロックを壊す
    /// </summary>
    protected override bool BlockBreak()
    {
        // 手数を使う
        if (GameManager.StageId > 0)
        {
            // Only numbered stages spend a move here; endless mode (StageId < 1) does not.
            this.stageJudge.Moves.Count++;
        }

        this.increaseFlg = true;
        this.increaseDestFlg = true;

        // The held chain must contain at least two cells, because the slash direction is taken
        // from the last two cells.
        int count = this.holdCellList.Count;
        Cell last = this.holdCellList[count - 1];
        int slashType = this.SlashDirection(this.holdCellList[count - 2], last);
        // Flags and rockets break only when both flagFlg and rocketFlg are set; both flags are
        // cleared after the loop.
        bool combine = this.flagFlg && this.rocketFlg;

        for (int i = 0; i < count; i++)
        {
            Cell cell = this.holdCellList[i];

            // スラッシュで壊れた
            if (cell.Block == null)
            {
                // A slash triggered by an earlier cell in this same loop can already have removed
                // this cell's block.
                continue;
            }

            // 旗とロケットは一緒につないだ時だけ壊れる
            if (cell.Block.SpecialType != Block.Special.None)
            {
                if (!combine)
                {
                    continue;
                }
                if (cell.Block.SpecialType == Block.Special.Rocket)
                {
                    // Combine is increased for each rocket that breaks in a chain containing both
                    // a flag and a rocket.
                    this.stageJudge.Combine.Count++;
                }
            }

            this.PanelBreak(cell);
            this.NextBreakJudge(cell.Index.y, cell.Index.x, cell);

            // つないだ数だけ点が増える
            int point = 10 * (i + 1);
            this.stageJudge.Score.Count += point;
            this.PointCreate(point, cell, i >= 1, i + 1, cell.Block.ColorNum);
            this.skillManager.GaugePlus(this.FragmentPoint);

            this.SlashCheck(cell);

            // 長くつないだら最後のブロックがスラッシュかリングになる
            if (cell == last && cell.Block != null && count >= SpecialNumber && cell.Block.SpecialType == Block.Special.None)
            {
                // This branch is reached only for the last cell of a chain of SpecialNumber cells
                // or more whose block is plain. From RingNumber (10) cells upward the block
                // becomes a ring (slash = 4); otherwise it becomes a slash in the direction of the
                // last move. In both cases continue skips BlockDestroy, so the block stays on the
                // board.
                if (count >= RingNumber)
                {
                    cell.Block.slash = 4;
                    this.RingGenerate(4, cell.Block);
                }
                else
                {
                    cell.Block.slash = slashType;
                    this.SlashGenerate(slashType, cell.Block);
                }
                continue;
            }

            this.BlockDestroy(cell);
        }

        // Both flags are cleared so that the next chain cannot combine unless it collects a flag
        // and a rocket again.
        this.flagFlg = false;
        this.rocketFlg = false;

        // ターンごとの障害物
        this.FirstSet();
        this.NovaDelete();
        this.JudgeLoop();
        this.MoveEnemy();
        this.CellAbilityCheck();

        // 落ちる間はブラックホールに入れる
        this.hallFlg = true;
        this.FlgMoveReset();
        return true;
    }

    /// <summary>
    /// ブロック入れ替え判定
    /// 縦に落とす、左下に滑らせる、右下に滑らせるの順で、動いたらまた縦から
    /// </summary>
    protected override bool BlockMoveJudge()
    {
        // A change in blockFalseList's count across AddBlock makes FlgMoveReset start the fall
        // sequence again.
        int poolCount = this.blockFalseList.Count;

        // Each call runs one phase. Straight falling repeats until loopFlg clears, then down-left
        // sliding runs, then down-right sliding. The slide phases advance only while firstMove is
        // still false, so a slide that turns straight falling back on sends the sequence back to
        // it.
        if (this.firstMove)
        {
            this.BlockActUnder();
            if (!this.loopFlg)
            {
                this.firstMove = false;
                this.secondMove = true;
            }
        }
        else if (this.secondMove)
        {
            this.BlockActLeft();
            if (!this.loopFlg && !this.firstMove)
            {
                this.secondMove = false;
                this.thirdMove = true;
            }
        }
        else if (this.thirdMove)
        {
            this.BlockActRight();
            if (!this.loopFlg && !this.firstMove)
            {
                this.thirdMove = false;
            }
        }

        // 上から補充したらまた落とす
        this.AddBlock();
        if (poolCount != this.blockFalseList.Count)
        {
            this.FlgMoveReset();
        }

        // Returns true while any phase is still pending, and false once all three have finished
        // with no refill restarting them.
        return this.firstMove || this.secondMove || this.thirdMove;
    }

    /// <summary>
    /// ブロック入れ替え
    /// </summary>
    protected override bool BlockMove()
    {
        int poolCount = this.blockFalseList.Count;

        for (int y = 0; y < MapSize; y++)
        {
            for (int x = 0; x < MapSize; x++)
            {
                if (this.Map[y, x].Block != null)
                {
                    // MoveCheck is called on every block before BlockPositionCheckAndMove, and the
                    // result of BlockPositionCheckAndMove becomes this method's result.
                    this.Map[y, x].Block.MoveCheck();
                }
            }
        }

        bool result = this.BlockPositionCheckAndMove();

        // 宇宙人が下に着いて消えたらまた落とす
        if (poolCount != this.blockFalseList.Count)
        {
            this.FlgMoveReset();
        }
        return result;
    }

    /// <summary>
    /// リザルト判定
    /// </summary>
    protected override bool GameResultJudge()
    {
        // 手番の終わりに色変えと井戸の回転
        if (this.IsPlaying)
        {
            this.InitFinal();
        }

        // The clear check comes before the game-over check, so a turn that reaches the goal on the
        // last move counts as a clear.
        if (this.stageJudge.JudgeClear())
        {
            this.clearFlg = true;
            return true;
        }
        if (this.stageJudge.JudgeGameOver())
        {
            this.gameOverFlg = true;
            return true;
        }
        return false;
    }

    /// <summary>
    /// リザルト表示
    /// 終わったら操作を受け付けない、コンティニューしたら再開
    /// </summary>
    protected override bool GameResult()
    {
        // コンティニューしたら再開
        if (this.continueSelectFlg)
        {
            // Choosing to continue resets the result state and returns true. Every other path
            // through this method returns false.
            this.gameOverFlg = false;
            this.resultFlg = false;
            return true;
        }

        // While a result is showing, each call waits here. If the continue dialog is closed
        // without continuing, GameOver runs once, because continueFlg is cleared first.
        if (this.resultFlg)
        {
            // コンティニューせずにダイアログを閉じたらゲームオーバー
            if (this.continueFlg && !this.continueDialog.activeSelf)
            {
                this.continueFlg = false;
                this.GameOver();
            }
            return false;
        }

        if (this.clearFlg)
        {
            // クリアロゴの後にリザルト
            this.clearLogo.SetActive(true);
            // clearStartTimer counts down by frame time while the logo is shown. Clear runs on the
            // first call where the timer is no longer positive.
            this.clearStartTimer -= Time.deltaTime;
            if (this.clearStartTimer > 0)
            {
                return false;
            }
            this.resultFlg = true;
            this.Clear();
        }
        else if (this.gameOverFlg)
        {
            this.resultFlg = true;
            // 手数切れならコンティニューを聞く
            if (!this.noneBlock)
            {
                // The continue offer is shown only when noneBlock is false; otherwise the game
                // ends at once.
                this.continueFlg = true;
                this.continueDialog.SetActive(true);
            }
            else
            {
                this.GameOver();
            }
        }
        return false;
    }

    /// <summary>
    /// クリア: 結果を保存して、次のステージと宇宙人を解放し、星とボタンを出す
    /// </summary>
    private void Clear()
    {
        StageDto stage = GameManager.StageDto;
        int score = this.stageJudge.Score.Count;
        // Endless mode always records 0 stars.
        int star = GameManager.StageId < 1 ? 0 : this.GetStarCount();

        // Best score and best star count are kept as maxima, so a stored ScoreMax of 900 with a
        // new score of 700 stays 900. ClearCount goes up by one on every clear.
        stage.table.ScoreMax = Mathf.Max(score, stage.table.ScoreMax ?? 0);
        stage.table.StarCount = Mathf.Max(star, stage.table.StarCount ?? 0);
        stage.table.ClearCount = (stage.table.ClearCount ?? 0) + 1;
        this.Save(stage);

        this.resultScoreLabel.text = score.ToString();
        this.resultHighScoreLabel.text = stage.table.ScoreMax.ToString();
        this.resultStageLabel.text = this.stageNumLabel.text;

        // 次のステージを解放
        int? next = null;
        int? release = null;
        if (GameManager.StageId > 0)
        {
            // The next stage is the one whose master Id equals the current StageId plus one. It is
            // released only when LoadStageFromStageId finds no entry for it, and release then
            // holds its Id.
            StageDto nextStage = MainDatabaseController.Stage.Table.Find(s => s != null && s.master != null && s.master.Id == GameManager.StageId + 1);
            if (nextStage != null)
            {
                next = nextStage.master.Id;
                if (MainDatabaseController.Stage.LoadStageFromStageId(next.Value) == null)
                {
                    MainDatabaseController.Stage.ReleaseStage(next.Value, next.Value);
                    release = next;
                }
            }
        }
        StageSelectManager.LastTimeResult = 1;

        // 宇宙人の解放 (解放したステージに到達して仲間になる宇宙人)
        List<int> alien = release.HasValue ? CharacterRelease.StartStageSelect(release.Value) : null;
        // Aliens are looked up only for a stage released by this clear, so replaying a stage whose
        // successor is already open shows no alien dialog.
        if (alien != null && alien.Count > 0)
        {
            this.alienGetDialog.gameObject.SetActive(true);
        }

        this.clearDialog.SetActive(true);
        this.resultButtonParent.SetActive(true);
        // The next-stage button is shown only when a following stage exists.
        this.clearNextButton.SetActive(next.HasValue);
        this.clearToStageSelect.Initialize(Scene.StageSelect, GameManager.StageId, release);
        if (next.HasValue)
        {
            this.clearToNextStage.Initialize(Scene.Game, next, null);
        }
        this.stagePlayStatus.Result(Cross.WebService.Service.StageResultType.Success, this.stageJudge, star);

        this.StarSet();
        this.ShootingStar();
    }

    /// <summary>
    /// ゲームオーバー: 遊んだことだけ保存してダイアログを出す
    /// </summary>
    private void GameOver()
    {
        // GameOverCount rises on every game over, including one reached by closing the continue
        // dialog.
        GameOverCount++;
        this.Save(GameManager.StageDto);

        this.gameOverDialog.SetActive(true);
        this.resultGameOverButtonParent.SetActive(true);
        this.gameOverToStageSelect.Initialize(Scene.StageSelect, GameManager.StageId, null);
        this.stagePlayStatus.Result(Cross.WebService.Service.StageResultType.Failure, this.stageJudge, 0);
    }

    /// <summary>
    /// プレイ時間を足してステージの結果を保存
    /// </summary>
    private void Save(StageDto stage)
    {
        // Elapsed seconds are truncated, so 65.9 seconds adds 65. playStartTime is not reset here,
        // so the span is always measured from when it was last set.
        stage.table.PlayTime = (stage.table.PlayTime ?? 0) + (int)(Time.time - this.playStartTime);
        MainDatabaseController.Stage.Update(new StageDto[] { stage });
    }

    /// <summary>
    /// 該当のセルから上方向にある鎖になっているブロック取得
    /// </summary>
    protected override List<Block> GetVerticalBlock(Cell cell, params int[] target)
    {
        var list = new List<Block>();
        // The walk climbs the same column starting from the row above and stops at the first cell
        // that does not chain.
        for (int y = cell.Index.y - 1; y >= 0; y--)
        {
            if (!this.ChainBlockJudge(cell, this.Map[y, cell.Index.x], target))
            {
                break;
            }
            list.Add(this.Map[y, cell.Index.x].Block);
        }
        return list;
    }

    /// <summary>
    /// 該当のセルから右上方向にある鎖になっているブロック取得
    /// </summary>
    protected override List<Block> GetRightUpBlock(Cell cell, params int[] target)
    {
        return this.GetSideUpBlock(cell, 1, target);
    }

    /// <summary>
    /// 該当のセルから左上方向にある鎖になっているブロック取得
    /// </summary>
    protected override List<Block> GetLeftUpBlock(Cell cell, params int[] target)
    {
        return this.GetSideUpBlock(cell, -1, target);
    }

    /// <summary>
    /// 該当セルの周りに鎖のあるブロックを検索
    /// </summary>
    protected override bool SearchBlock(Cell cell, out int x, out int y)
    {
        // A value of -1 means no neighbour matched. When several match, the first one in
        // AroundCell's order wins.
        x = -1;
        y = -1;

        List<Cell> around = this.AroundCell(cell);
        for (int i = 0; i < around.Count; i++)
        {
            if (this.ChainBlockJudge(cell, around[i], null))
            {
                x = around[i].Index.x;
                y = around[i].Index.y;
                return true;
            }
        }
        return false;
    }

    #endregion

    #region Board

    /// <summary>
    /// セルの生成
    /// </summary>
    private Cell CreateCell(Cell baseCell, int x, int y)
    {
        Cell cell = baseCell.gameObject.Clone(this.transform).GetComponent<Cell>();
        cell.name = "Cell " + x + "," + y;
        cell.Index = new Point(x, y);
        // 偶数の列は半分下にずれる
        cell.transform.localPosition = new Vector3(ColumnPitch * (x - MapSize / 2) + Correct1, HalfRowPitch * 2 * (MapSize / 2 - y) - (x % 2 == 0 ? HalfRowPitch : 0) + Correct2, 0);
        cell.gameObject.SetActive(true);
        return cell;
    }

    /// <summary>
    /// セルの要素「種類_値_特殊」を読む
    /// </summary>
    private int[] ElementParse(string element)
    {
        var data = new int[3];
        string[] value = element.Split(SplitChar.ElementData);
        // Missing parts stay 0 and parts beyond the third are ignored, so "3" gives [3,0,0] and
        // "3_2" gives [3,2,0]. A non-numeric part makes int.Parse throw.
        for (int i = 0; i < value.Length && i < data.Length; i++)
        {
            data[i] = int.Parse(value[i]);
        }
        return data;
    }

    /// <summary>
    /// 周りの6つのセル
    /// </summary>
    private List<Cell> AroundCell(Cell cell)
    {
        int x = cell.Index.x;
        int y = cell.Index.y;
        // 偶数の列は左右の下、奇数の列は左右の上が斜めのセル
        int side = x % 2 == 0 ? y + 1 : y - 1;
        // For an even column the diagonal neighbours are on the row below; for an odd column they
        // are on the row above. For example, (x 2, y 3) gives (2,2), (2,4), (1,3), (3,3), (1,4)
        // and (3,4). Neighbours off the board are dropped, so edge cells return fewer than six.
        int[,] around = { { y - 1, x }, { y + 1, x }, { y, x - 1 }, { y, x + 1 }, { side, x - 1 }, { side, x + 1 } };

        var list = new List<Cell>();
        for (int i = 0; i < around.GetLength(0); i++)
        {
            if (around[i, 0] < 0 || around[i, 0] >= MapSize || around[i, 1] < 0 || around[i, 1] >= MapSize)
            {
                continue;
            }
            list.Add(this.Map[around[i, 0], around[i, 1]]);
        }
        return list;
    }

    /// <summary>
    /// 鎖になるブロックか (target が無ければ同じ種類)
    /// </summary>
    private bool ChainBlockJudge(Cell cell, Cell next, int[] target)
    {
        if (cell.Block == null || next.Block == null)
        {
            return false;
        }
        if (target == null)
        {
            return next.Block.BlockType == cell.Block.BlockType;
        }
        // When target is given, only next's type must be in the list, and cell's own type is not
        // compared.
        return System.Array.IndexOf(target, (int)next.Block.BlockType) >= 0;
    }

    /// <summary>
    /// 該当のセルから斜め上方向 (side 1:右 -1:左) にある鎖になっているブロック取得
    /// </summary>
    private List<Block> GetSideUpBlock(Cell cell, int side, int[] target)
    {
        var list = new List<Block>();
        int x = cell.Index.x;
        int y = cell.Index.y;
        while (true)
        {
            // From an odd column the up-diagonal step also moves up one row; from an even column
            // it stays on the same row. Going right from (x 3, y 4) gives (4, 3) and then (5, 3).
            // y is checked only against 0, because it never increases.
            if (x % 2 == 1)
            {
                y--;
            }
            x += side;
            if (x < 0 || x >= MapSize || y < 0 || !this.ChainBlockJudge(cell, this.Map[y, x], target))
            {
                break;
            }
            list.Add(this.Map[y, x].Block);
        }
        return list;
    }

    /// <summary>
    /// つないだ向きのスラッシュ 1:縦 2:右上 3:左上
    /// </summary>
    private int SlashDirection(Cell before, Cell cell)
    {
        if (before.Index.x == cell.Index.x)
        {
            return 1;
        }

        // 上の段の斜めか
        bool upper = before.Index.x % 2 == 0 ? cell.Index.y == before.Index.y : cell.Index.y == before.Index.y - 1;
        // upper is true when cell is the higher of the two diagonal neighbours on that side. A
        // higher neighbour to the right, or a lower one to the left, gives 2; otherwise the result
        // is 3. For example, before (2,3) and cell (3,3): the column is even and the row is the
        // same, so upper is true and the move is rightward, giving 2.
        return (cell.Index.x > before.Index.x) == upper ? 2 : 3;
    }

    /// <summary>
    /// パネルを1枚壊す
    /// </summary>
    private void PanelBreak(Cell cell)
    {
        if (cell.Panel == null || cell.Panel.PanelType != Panel.Type.Panel)
        {
            return;
        }

        // Each hit removes one layer. At zero the cell becomes Panel.Type.None, keeps its special
        // type and adds one to the panel counter.
        cell.Panel.HitPoint--;
        if (cell.Panel.HitPoint <= 0)
        {
            this.stageJudge.Panel.Count++;
            cell.PanelInitialize((int)Panel.Type.None, 0, cell.Panel.SpecialType);
        }
        else
        {
            cell.PanelInitialize((int)Panel.Type.Panel, cell.Panel.HitPoint, cell.Panel.SpecialType);
        }
    }

    /// <summary>
    /// つなげる色のブロックがあるセルをランダムに
    /// </summary>
    private Cell RandomColorCell()
    {
        var list = new List<Cell>();
        for (int y = 0; y < MapSize; y++)
        {
            for (int x = 0; x < MapSize; x++)
            {
                Block block = this.Map[y, x].Block;
                // Only coloured blocks with no special and no slash or ring qualify. The result is
                // null when there is no candidate.
                if (block != null && Block.IsExistColor(block.BlockType) && block.SpecialType == Block.Special.None && block.slash == 0)
                {
                    list.Add(this.Map[y, x]);
                }
            }
        }
        return list.Count == 0 ? null : list[Random.Range(0, list.Count)];
    }

    /// <summary>
    /// cell から同じ色で3つつながるか探す (list につないだセル)
    /// </summary>
    private bool ChainSearch(Cell cell, List<Cell> list)
    {
        // This is a depth-first search in which list holds the current path. A cell already on the
        // path is refused, so no path visits a cell twice.
        if (cell.Block == null || !Block.IsExistColor(cell.Block.BlockType) || !Block.IsExistMove(cell.Block.BlockType) || list.Contains(cell))
        {
            return false;
        }
        // Every cell after the first must match the first cell's type and pass RestrictCheck
        // against the previous cell on the path.
        if (list.Count > 0 && (cell.Block.BlockType != list[0].Block.BlockType || !this.RestrictCheck(cell, list[list.Count - 1])))
        {
            return false;
        }

        list.Add(cell);
        // Reaching BreakNumber cells ends the search successfully, and list keeps that path.
        if (list.Count >= BreakNumber)
        {
            return true;
        }

        List<Cell> around = this.AroundCell(cell);
        for (int i = 0; i < around.Count; i++)
        {
            if (this.ChainSearch(around[i], list))
            {
                return true;
            }
        }
        // On a dead end the cell is removed again, so the caller's list is left as it was.
        list.RemoveAt(list.Count - 1);
        return false;
    }

    #endregion

    #region Touch

    /// <summary>
    /// タッチしている位置のセル
    /// </summary>
    private Cell Raycast()
    {
        RaycastHit hit;
        if (!Physics.Raycast(this.cam.camera.ScreenPointToRay(Input.mousePosition), out hit))
        {
            return null;
        }
        return hit.collider.GetComponent<Cell>();
    }

    /// <summary>
    /// つながるブロックが無いか (どの色も3つ無い)
    /// </summary>
    private bool NoColorHasThree()
    {
        // One counter is kept per type, indexed by enum value up to Invince. The method returns
        // false as soon as any type reaches BreakNumber; adjacency is not considered.
        var count = new int[(int)Block.Type.Invince + 1];
        for (int y = 0; y < MapSize; y++)
        {
            for (int x = 0; x < MapSize; x++)
            {
                Block block = this.Map[y, x].Block;
                if (block == null || !Block.IsExistColor(block.BlockType) || !Block.IsExistMove(block.BlockType))
                {
                    continue;
                }
                count[(int)block.BlockType]++;
                if (count[(int)block.BlockType] >= BreakNumber)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// つながるブロックを探す 無ければシャッフル
    /// </summary>
    /// <param name="hint">ヒントを出す</param>
    private void MateCheck(bool hint)
    {
        // mateFlg gates the search. Finding a chain clears it, so later calls do nothing until it
        // is set again.
        if (!this.mateFlg)
        {
            return;
        }

        for (int y = 0; y < MapSize; y++)
        {
            for (int x = 0; x < MapSize; x++)
            {
                var list = new List<Cell>();
                if (this.ChainSearch(this.Map[y, x], list))
                {
                    this.mateFlg = false;
                    if (hint)
                    {
                        this.mateCellList = list;
                        this.chainFlg = true;
                    }
                    return;
                }
            }
        }

        // In hint mode, finding no chain simply means there is no hint, and the board is not
        // changed.
        if (hint)
        {
            return;
        }

        // 手詰まりなので色を混ぜる
        var cellList = new List<Cell>();
        var typeList = new List<int>();
        for (int y = 0; y < MapSize; y++)
        {
            for (int x = 0; x < MapSize; x++)
            {
                Block block = this.Map[y, x].Block;
                if (block != null && Block.IsExistColor(block.BlockType) && Block.IsExistMove(block.BlockType) && block.SpecialType == Block.Special.None)
                {
                    cellList.Add(this.Map[y, x]);
                    typeList.Add((int)block.BlockType);
                }
            }
        }
        // The collected types are shuffled with Fisher–Yates and written back to the same cells,
        // so the number of blocks of each type stays the same while their positions change.
        for (int i = typeList.Count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            int type = typeList[i];
            typeList[i] = typeList[j];
            typeList[j] = type;
        }
        for (int i = 0; i < cellList.Count; i++)
        {
            // Each shuffled block is also given value 1 and special None.
            cellList[i].BlockInitialize(typeList[i], 1, Block.Special.None);
        }
    }

    /// <summary>
    /// つながるブロックのヒントを再生
    /// </summary>
    private void ChainBlockCheck(Animator chain1, Animator chain2, Animator chain3)
    {
        Animator[] chain = { chain1, chain2, chain3 };
        // mateCellList must already hold a hint path, and only its first three cells receive an
        // animator, one each.
        for (int i = 0; i < this.mateCellList.Count && i < chain.Length; i++)
        {
            if (this.mateCellList[i].Block == null)
            {
                continue;
            }
            this.AnimSet(this.mateCellList[i].Block, chain[i]);
        }
    }

    /// <summary>
    /// ブロックのアニメーションを戻す
    /// </summary>
    private void AnimReset(Block block)
    {
        this.AnimSet(block, this.NoneAnim);
    }

    /// <summary>
    /// ブロックのアニメーションを替える
    /// </summary>
    private void AnimSet(Block block, Animator source)
    {
        Animator animator = block.GetComponent<Animator>();
        // The animator is disabled while its controller is swapped and then enabled again.
        animator.enabled = false;
        animator.runtimeAnimatorController = source.runtimeAnimatorController;
        animator.enabled = true;
    }

    /// <summary>
    /// つなげないブロックを暗くする
    /// </summary>
    private void BlockFilterSet(Block block)
    {
        for (int y = 0; y < MapSize; y++)
        {
            for (int x = 0; x < MapSize; x++)
            {
                if (this.Map[y, x].Block != null && this.Map[y, x].Block.BlockType != block.BlockType)
                {
                    // Every block of another type is dimmed to half brightness; BlockFilterReset
                    // sets every block back to white.
                    this.Map[y, x].Block.sprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
                }
            }
        }
    }

    /// <summary>
    /// 暗くしたブロックを戻す
    /// </summary>
    private void BlockFilterReset()
    {
        for (int y = 0; y < MapSize; y++)
        {
            for (int x = 0; x < MapSize; x++)
            {
                if (this.Map[y, x].Block != null)
                {
                    this.Map[y, x].Block.sprite.color = Color.white;
                }
            }
        }
    }

    /// <summary>
    /// つないだ数で作られるスラッシュとリングの表示
    /// </summary>
    private void SlashAndRingCheckThrough(Block block)
    {
        int count = this.holdCellList.Count;
        // The preview uses the same thresholds as BlockBreak. A chain of RingNumber cells or more
        // shows a ring, SpecialNumber cells or more shows a slash in the direction of the last two
        // held cells, and a shorter chain only removes any preview.
        if (count >= RingNumber)
        {
            this.RingDummyGenerate(4, block);
        }
        else if (count >= SpecialNumber)
        {
            this.SlashDummyGenerate(this.SlashDirection(this.holdCellList[count - 2], this.holdCellList[count - 1]), block);
        }
        else
        {
            if (this.ringContainer != null)
            {
                Destroy(this.ringContainer);
            }
            if (this.slashContainer != null)
            {
                Destroy(this.slashContainer);
            }
        }
    }

    /// <summary>
    /// アイテムのスラッシュ
    /// </summary>
    private void ItemSlash()
    {
        Cell cell = this.RandomColorCell();
        if (cell == null)
        {
            return;
        }

        // Integer Random.Range excludes its upper bound, so the slash type is 1, 2 or 3.
        int slashType = Random.Range(1, 4);
        cell.Block.slash = slashType;
        this.SlashGenerate(slashType, cell.Block);
    }

    /// <summary>
    /// アイテムのリング
    /// </summary>
    private void ItemRing()
    {
        Cell cell = this.RandomColorCell();
        if (cell == null)
        {
            return;
        }

        cell.Block.slash = 4;
        this.RingGenerate(4, cell.Block);
    }

    /// <summary>
    /// セルの表示順を戻す
    /// </summary>
    private void DepthReset(Cell cell)
    {
        // This undoes the depth raise applied in TutorialDirection. The check leaves blocks whose
        // depth is below TutorialDepth unchanged.
        if (cell.Block != null && cell.Block.sprite.depth >= TutorialDepth)
        {
            cell.Block.sprite.depth -= TutorialDepth;
        }
    }

    #endregion

    #region Tutorial

    /// <summary>
    /// チュートリアルでつなげるセルか
    /// </summary>
    private bool TutorialCellCheck(Cell cell)
    {
        return this.tutorialCellList != null && this.tutorialCellList.Contains(cell);
    }

    /// <summary>
    /// チュートリアルの演出
    /// 説明はタップで次へ、なぞる説明では指の差すセルだけをつなげる、スキルの説明ではアイコンを指す
    /// </summary>
    private void TutorialDirection()
    {
        this.nextFlg = true;
        this.tutorialCellList = new List<Cell>();

        // なぞる説明はそのセルを同じ色にして前に出す
        foreach (int[] trace in TutorialTraces)
        {
            // Each TutorialTraces row holds the stage, then tutorialCount, then column and row
            // pairs. For example, the first row marks (2,3), (3,3) and (4,3) on stage 1 at step 4.
            if (trace[0] != GameManager.StageId || trace[1] != this.tutorialCount)
            {
                continue;
            }
            for (int i = 2; i < trace.Length; i += 2)
            {
                Cell cell = this.Map[trace[i + 1], trace[i]];
                // Every traced cell gets the stage's first colour so that the path can be chained.
                // UseColor must therefore contain at least one entry.
                cell.BlockInitialize((int)this.stageJudge.UseColor[0], 1, Block.Special.None);
                cell.Block.sprite.depth += TutorialDepth;
                this.tutorialCellList.Add(cell);
            }
            this.TutorialFingerShow(this.tutorialCellList[0].gameObject);
            // nextFlg stays true only for steps that have neither a trace nor the skill prompt.
            this.nextFlg = false;
        }

        // 「アイコンをタップしてみよう」はスキルだけ使える
        if (GameManager.StageId == 1 && this.tutorialCount == 12)
        {
            this.TutorialFingerShow(this.skillManager.gameObject);
            // 説明をめくったタッチのまま前のつなぎを壊さない
            this.holdCellList = null;
            this.AlienStopFlg = false;
            this.nextFlg = false;
        }
    }

    /// <summary>
    /// チュートリアルの指を target の上に出す
    /// </summary>
    private void TutorialFingerShow(GameObject target)
    {
        // tutorialFingerCount selects which finger to use; once it runs past the list, nothing is
        // shown.
        if (this.tutorialFingerCount >= this.fingerList.Count)
        {
            return;
        }
        this.fingerList[this.tutorialFingerCount].transform.position = target.transform.position;
        this.fingerList[this.tutorialFingerCount].SetActive(true);
    }

    /// <summary>
    /// チュートリアルの演出終了 (なぞって壊せたら次の説明へ)
    /// </summary>
    private void TutorialDirectionEnd()
    {
        // The depth is reset for each traced cell before the finger index advances and the next
        // text is set.
        for (int i = 0; i < this.tutorialCellList.Count; i++)
        {
            this.DepthReset(this.tutorialCellList[i]);
        }
        this.TutorialFingerNext();
        this.tutorialLabel.TextSet(this.TutorialTextSend());
    }

    /// <summary>
    /// チュートリアルの指を次へ
    /// </summary>
    private void TutorialFingerNext()
    {
        if (this.tutorialFingerCount >= this.fingerList.Count)
        {
            return;
        }
        this.fingerList[this.tutorialFingerCount].SetActive(false);
        this.tutorialFingerCount++;
    }

    /// <summary>
    /// チュートリアルの指を消す
    /// </summary>
    private void TutorialFingerDestroy()
    {
        for (int i = 0; i < this.fingerList.Count; i++)
        {
            Destroy(this.fingerList[i]);
        }
        // Once the list is cleared, its count is zero, so later calls to TutorialFingerShow and
        // TutorialFingerNext return early.
        this.fingerList.Clear();
    }

    /// <summary>
    /// エイリアンのチュートリアルを次へ (スキルの演出が終わったら説明に戻る)
    /// </summary>
    public void AlienTutorialNext()
    {
        // The tutorial object is moved back to its parent's origin before the next text is set.
        this.tutorial.gameObject.transform.localPosition = Vector3.zero;
        this.tutorialLabel.TextSet(this.TutorialTextSend());
    }

    #endregion
}
