/*
 * Abstract base for a puzzle board on a 7x7 grid of cells. Update runs one pass of Lifecycle, then
 * ScoreSet, and, while IsPlaying is true, runs FirstBreak once and then PlayUpdate. Lifecycle
 * keeps the current step in a Func<bool>: a touch that ends in a release leads to break judging,
 * breaking, move judging and moving (moving can repeat), then result judging and the result, and
 * after that back to touch handling. When a step returns true it usually advances and runs again
 * in the same frame. Removed blocks are parked under blockPool and kept in blockFalseList, and
 * UseBlock takes them back out for reuse.
 */
using System.Collections.Generic;
using UnityEngine;
using Cross;

public abstract class CellManagerBase : MonoBehaviourCustom
{
	#region Define
	/// <summary>マップサイズ</summary>
	public static readonly Point	MapSize = new Point(7, 7);

	/// <summary>
	/// A two-phase skill. Lifecycle calls start once per frame until it returns true and then
	/// clears it, then does the same with effect. When both are null, the skill is dropped and play
	/// resumes at BlockMoveJudge.
	/// </summary>
	public class Skill
	{
		public Skill(System.Func<bool> start)
		{
			this.start = start;
		}

		/// <summary>
		/// Returns this so the effect can be chained onto the constructor call.
		/// </summary>
		public Skill SetEffect(System.Func<bool> effect)
		{
			this.effect = effect;
			return this;
		}

		public System.Func<bool>	start;									//開始
		public System.Func<bool>	effect;									//実行
	}
	/// <summary>押されている状態か</summary>
	public enum TouchEvent
	{
		None,            //セルが押されてない
		OnPress,         //セルが押された瞬間
		OnThrough,       //押しっぱなし
		OnRelease,       //離れたとき
	}
	#endregion

	[SerializeField]
	private Cell					baseCell;			// 生成するベースのセル

	[SerializeField]
	private GameObject				blockPool;			// Blockのプール
	[SerializeField]
	protected List<Block>			blockFalseList;		// Block_Falseのセル

	[SerializeField]
	protected List<GameObject>		cellDummyList;		//cellのダミー格納


	/// <summary>
	/// The current lifecycle step, compared by delegate equality in Lifecycle. When it is null, the
	/// next pass restarts at TouchAction.
	/// </summary>
	private System.Func<bool>		lifecycle;			//ライフサイクル

	private Skill					skill;				// スキル

	/// <summary>
	/// Runs once, on the first frame IsPlaying is true, and is then set to null.
	/// </summary>
	private System.Action			firstBreak;			// ステージ開始時に壊れている用
	protected bool					noneBlock;			//Blockなかった

	public Cell[,] Map
	{
		get;
		private set;
	}

	public StageDto StageData
	{
		get;
		private set;
	}

	public virtual void Initialize()
	{
		// データベースからステージデータ取ってくる
		this.Initialize(MainDatabaseController.Stage.LoadStageCurrent());
	}
	/// <summary>
	/// Destroy runs first because it tears down the previous Map and sets StageData to null, so the
	/// new data must be assigned after it. Setting lifecycle to null restarts the next Update at
	/// touch handling. Any pending skill is kept.
	/// </summary>
	public virtual void Initialize(StageDto stageData)
	{
		// セルの設定
		this.Destroy();
		// ステージデータの設定
		this.StageData = stageData;
		// 取得したステージ情報からセルを読み取る
		this.Map = this.Deserialize(this.StageData, this.baseCell);
		if (!this.gameObject.activeSelf)
		{
			this.gameObject.SetActive(true);
		}

		this.firstBreak = this.FirstBreak;
		this.lifecycle = null;
	}

	/// <summary>
	/// ライフサイクルの設定
	/// </summary>
	protected virtual void Update()
	{
		this.Lifecycle();
		this.ScoreSet();

		if(this.IsPlaying)
		{
			if (firstBreak != null)
			{
				this.firstBreak();
				this.firstBreak = null;
			}

			this.PlayUpdate();
		}
	}

	protected abstract void	PlayUpdate();
	protected abstract void	FirstBreak();

	protected abstract bool TouchBlock(out TouchEvent touchEvent, out Cell cell);
	protected abstract void	OnPress(Cell cell);											// プレスした時の処理
	protected abstract void	OnThrough(Cell cell);										// 通過した時の処理
	protected abstract void	OnRelease(Cell cell);										// 離した時の処理

	protected abstract bool	BlockBreakJudge();											// ブロックを壊す判定
	protected abstract bool	BlockBreak();												// ブロックを壊す
	protected abstract bool	BlockMoveJudge();											// ブロック入れ替え判定
	protected abstract bool	BlockMove();												// ブロック入れ替え
	protected abstract bool	GameResultJudge();											// リザルト判定
	protected abstract bool	GameResult();												// リザルト表示
	/// <summary>
	/// A new skill is ignored while an earlier one is still pending.
	/// </summary>
	protected void SetSkill(Skill skill)
	{
		if (this.skill == null)
		{
			this.skill = skill;
		}
	}

	protected abstract void ScoreSet();                                 //スコアの判定

	/// <summary>
	/// Set by the BlockBreakJudge result and cleared by GameResultJudge, so PlayUpdate and
	/// FirstBreak run only between a positive break judgement and the result judgement.
	/// </summary>
	public bool IsPlaying { get; private set; }

	/// <summary>
	/// ライフサイクル
	/// </summary>
	private void Lifecycle()
	{
		// 初期化
		if (this.lifecycle == null)
		{
			this.lifecycle = this.TouchAction;
		}

		// 更新したものをライフサイクルしのぐ
		var result = this.lifecycle();

		//---現在のライフサイクルによって特定処理
		// 指を離した
		if (this.lifecycle == this.TouchAction)
		{
			// スキル使用有無
			if (skill == null)
			{
				// Blockがなくなっていたら終了処理
				if (noneBlock)
				{
					this.lifecycle = this.GameResult;
				}

				// 処理の終了
				if (result)
				{
					this.lifecycle = this.BlockBreakJudge;
				}
				else
				{
					return;
				}
			}
			else
			{
				if (skill.start == null)
				{
					if (skill.effect == null)
					{
						// スキル終了
						skill = null;
						this.lifecycle = this.BlockMoveJudge;
					}
					else
					{
						// 処理の終了
						if (skill.effect())
						{
							skill.effect = null;
						}
						else
						{
							return;
						}
					}
				}
				else
				{
					// 処理の終了
					if (skill.start())
					{
						skill.start = null;
					}
					else
					{
						return;
					}
				}
			}
		}
		// ブロック破壊判定して処理を継続するなら
		else if (this.lifecycle == this.BlockBreakJudge)
		{
			// A false judgement ends play and waits for the next touch. The return stops the
			// recursion here.
			IsPlaying = result;     // プレイ状態
			// 破壊する
			if (result)
			{
				this.lifecycle = this.BlockBreak;
			}
			else
			{
				this.lifecycle = this.TouchAction;
				// ここで終了
				return;
			}
		}
		// ブロック破壊したら
		else if (this.lifecycle == this.BlockBreak)
		{
			// ブロック入れ替え判定
			if (result)
			{
				this.lifecycle = this.BlockMoveJudge;
			}
			else
			{
				return;
			}
		}
		// ブロック入れ替え判定して
		else if (this.lifecycle == this.BlockMoveJudge)
		{
			// 処理を継続するなら
			if (result)
			{
				this.lifecycle = this.BlockMove;
			}
			// 負けか勝ちか判定
			else
			{
				this.lifecycle = this.GameResultJudge;
			}
		}
		// ブロック入れ替えしたら
		else if (this.lifecycle == this.BlockMove)
		{
			// また入れ替えるかもしれないので入れ替え判定
			if (result)
			{
				this.lifecycle = this.BlockMoveJudge;
			}
			// 終了
			else
			{
				return;
			}
		}
		// 勝敗判定して
		else if (this.lifecycle == this.GameResultJudge)
		{
			// A false result judgement goes back to touch handling without recursing, so touch is
			// not polled twice in one frame.
			IsPlaying = false;      // プレイ状態終了
			// 終了
			if (result)
			{
				this.lifecycle = this.GameResult;
			}
			// もっかい最初から
			else
			{
				this.lifecycle = this.TouchAction;
				// ここで終了
				return;
			}
		}
		// リザルト表示したら
		else if (this.lifecycle == this.GameResult)
		{
			// もっかい最初から
			if (result)
			{
				this.lifecycle = this.TouchAction;
			}
			// 終了
			else
			{
				return;
			}
		}
		// それ以外なら何もしない
		else
		{
			// 特になし
			return;
		}

		// ライフサイクルの更新に成功したらもっかい処理
		this.Lifecycle();
	}

	/// <summary>
	/// タッチの処理
	/// </summary>
	private bool TouchAction()
	{
		// Returns true only for OnRelease, so pressing and dragging keep the lifecycle on
		// TouchAction.
		var touchEvent = TouchEvent.None;
		Cell cell = null;

		// タッチが無ければ次の処理をしない
		if (!this.TouchBlock(out touchEvent, out cell))
		{
			return false;
		}

		switch (touchEvent)
		{
			// 押した瞬間
			case TouchEvent.OnPress:    this.OnPress(cell);     
				return false;
			// 押してる間
			case TouchEvent.OnThrough:  this.OnThrough(cell);
				return false;
			// 離した判定
			case TouchEvent.OnRelease:  this.OnRelease(cell);
				return true;
			// 押されてない
			default:                    return false;
		}
	}

	/// <summary>
	/// 該当のセルから上方向にある鎖になっているブロック取得
	/// </summary>
	protected virtual List<Block> GetVerticalBlock(Cell cell)
	{
		//配列内から呼ぶ場合があるので子クラスのメソッドを呼ぶために overrideしている
		return this.GetVerticalBlock(cell, null);
	}
	/// <summary>
	/// 該当のセルから右上方向にある鎖になっているブロック取得
	/// </summary>
	protected virtual List<Block> GetRightUpBlock(Cell cell)
	{
		//配列内から呼ぶ場合があるので子クラスのメソッドを呼ぶために overrideしている
		return this.GetRightUpBlock(cell, null);
	}
	/// <summary>
	/// 該当のセルから左上方向にある鎖になっているブロック取得
	/// </summary>
	protected virtual List<Block> GetLeftUpBlock(Cell cell)
	{
		//配列内から呼ぶ場合があるので子クラスのメソッドを呼ぶために overrideしている
		return this.GetLeftUpBlock(cell, null);
	}

	protected abstract List<Block> GetVerticalBlock(Cell cell, params int[] target);
	protected abstract List<Block> GetRightUpBlock(Cell cell, params int[] target);
	protected abstract List<Block> GetLeftUpBlock(Cell cell, params int[] target);

	/// <summary>
	/// 該当セルから上下左右斜めの8つに鎖のあるブロックを検索
	/// </summary>
	protected abstract bool SearchBlock(Cell cell, out int x, out int y);

	/// <summary>
	/// 指定のステージデータからセルを生成
	/// </summary>
	protected abstract Cell[,] Deserialize(StageDto stageData, Cell baseCell);

	/// <summary>
	/// Block生成
	/// </summary>
	protected virtual Block CreateBlock()
	{
		// Clones the whole baseCell object and returns its Block component. The result is null if
		// baseCell is not assigned.
		if (this.baseCell == null) return null;

		return this.baseCell.gameObject.Clone().GetComponent<Block>();
	}

	/// <summary>
	/// Map初期化
	/// </summary>
	protected virtual void Destroy()
	{
		// Map初期化
		if (this.Map != null)
		{
			// Each non-null cell clears its panel, block and cover before the Map reference is
			// dropped.
			for (int i = 0, iLen = this.Map.GetLength(0); i < iLen; i++)
			{
				for (int j = 0, jLen = this.Map.GetLength(1); j < jLen; j++)
				{
					if (this.Map[i, j] == null) continue;

					// リセット
					this.Map[i, j].PanelDestroy();
					this.Map[i, j].BlockDestroy();
					this.Map[i, j].CoverDestroy();
				}
			}

			this.Map = null;
		}

		// blockの番兵破壊
		if (blockPool != null)
		{
			// The pool is deactivated and the pooled blocks are destroyed. Both lists are then
			// replaced, and the old dummy objects are not destroyed here.
			blockPool.SetActive(false);
			if (blockFalseList != null)
			{
				for (int i = 0, length = blockFalseList.Count; i < length; i++)
				{
					if (blockFalseList[i] == null) continue;

					GameObjectCustom.Destroy(blockFalseList[i].gameObject);
				}
			}
		}

		// リスト初期化
		this.blockFalseList = new List<Block>();

		this.StageData = null;

		this.cellDummyList = new List<GameObject>();
	}

	/// <summary>
	/// Blockを非表示にするため登録する
	/// </summary>
	protected void BlockFalseRegister(Cell cell)
	{
		// Blocks still in use are not parked. A block that is already listed is skipped, so it is
		// not reparented again.
		if (cell == null || cell.Block == null || cell.Block.IsUse) return;

		if (this.blockFalseList == null)
		{
			this.blockFalseList = new List<Block>();
		}

		// 既に登録されてるやつは入れない
		for (int i = this.blockFalseList.Count - 1; i >= 0; i--)
		{
			if (this.blockFalseList[i] == cell.Block)
			{
				return;
			}
		}

		cell.Block.transform.parent = blockPool.transform;
		this.blockFalseList.Add(cell.Block);
	}

	/// <summary>
	/// Blockを削除リストに登録し破棄する
	/// </summary>
	protected void BlockDestroy(Cell cell)
	{
		if (cell == null) return;
		if (cell.Block == null) return;

		// リスト登録判定
		if (this.blockFalseList == null)
		{
			this.blockFalseList = new List<Block>();
		}

		// 既に登録されてるやつは入れない
		for (int i = this.blockFalseList.Count - 1; i >= 0; i--)
		{
			if (this.blockFalseList[i] == cell.Block)
			{
				cell.BlockDestroy(this.blockPool);
				return;
			}
		}

		this.blockFalseList.Add(cell.Block);
		cell.BlockDestroy(this.blockPool);
	}

	/// <summary>
	/// Blockを使用状態に
	/// </summary>
	protected Block UseBlock(Transform cellParent)
	{
		// falseリスト未登録
		if (this.blockFalseList == null) return null;
		// 取得・設定等
		for (int i = this.blockFalseList.Count - 1; i >= 0; i--)
		{
			var obj = this.blockFalseList[i];
			// リストの中にあったObjectが消えていたらリストから除去して次の処理
			if (obj == null)
			{
				this.blockFalseList.RemoveAt(i);
				continue;
			}
			// Blockをつかむ
			var block = this.blockFalseList[i];
			// リストからBlock除去
			this.blockFalseList.RemoveAt(i);
			// 使用に
			block.Use();
			// 親を指定
			block.transform.parent = cellParent;

			return block;
		}

		return null;
	}
}
