/*
 * One board cell holding a panel, a block and a cover. It initialises them, hands its block to
 * another cell or to a pool, and destroys them, leaving the field null afterwards.
 */
using UnityEngine;
using Cross;

/// <summary>
/// 盤面のセル
/// </summary>
public class Cell : MonoBehaviour
{
	[SerializeField]
	private CellManager		cellManager;		// ステージの色を持つ管理クラス
	[SerializeField]
	private Panel			panel;
	[SerializeField]
	private Block			block;
	[SerializeField]
	private Cover			cover;

	/// <summary>位置 x:列 y:行</summary>
	public Point			Index
	{
		get;
		set;
	}

	public Panel			Panel
	{
		get { return this.panel; }
	}

	public Block			Block
	{
		get { return this.block; }
	}

	public Cover			Cover
	{
		get { return this.cover; }
	}

	/// <summary>
	/// パネルの初期化
	/// </summary>
	public void PanelInitialize(int type, int value, Panel.Special special)
	{
		this.panel.Initialize(type, value, special);
	}

	/// <summary>
	/// ブロックの初期化
	/// </summary>
	public void BlockInitialize(int type, int value, Block.Special special)
	{
		if (this.block == null)
		{
			return;
		}

		// ステージの色からランダム
		if (type == (int)Block.Type.normal)
		{
			// A normal type becomes a random colour from the stage's UseColor list, so on a stage
			// using three colours each has a one-in-three chance.
			var color = this.cellManager.stageJudge.UseColor;
			type = (int)color[Random.Range(0, color.Count)];
		}
		this.block.Initialize(type, value, special);
	}

	/// <summary>
	/// ブロックを受け取る
	/// </summary>
	public void BlockSet(Block block)
	{
		this.block = block;
	}

	/// <summary>
	/// ブロックを別のセルへ移す (見た目の位置はそのまま)
	/// </summary>
	public void BlockChange(Cell cell)
	{
		if (this.block == null)
		{
			return;
		}

		cell.BlockSet(this.block);
		// Unity keeps the world position on reparenting, so the block's localPosition becomes the
		// offset between the two cells, and Block.MoveCheck then slides it onto the new cell.
		this.block.transform.parent = cell.transform;
		this.block = null;
	}

	public void PanelDestroy()
	{
		if (this.panel != null)
		{
			Destroy(this.panel.gameObject);
		}
		this.panel = null;
	}

	public void BlockDestroy()
	{
		if (this.block != null)
		{
			Destroy(this.block.gameObject);
		}
		this.block = null;
	}

	/// <summary>
	/// ブロックをプールに戻す
	/// </summary>
	public void BlockDestroy(GameObject pool)
	{
		if (this.block == null)
		{
			return;
		}

		// The block is parked inactive under the pool rather than destroyed, so it can be reused.
		this.block.transform.parent = pool.transform;
		this.block.gameObject.SetActive(false);
		this.block = null;
	}

	public void CoverDestroy()
	{
		if (this.cover != null)
		{
			Destroy(this.cover.gameObject);
		}
		this.cover = null;
	}
}
