using UnityEngine;
using Cross;

/// <summary>
/// 盤面のセル
/// </summary>
public class Cell : MonoBehaviour
{
	/// <summary>位置 x:列 y:行</summary>
	public Point			Index
	{
		get;
		set;
	}

	public Panel			Panel
	{
		get;
		private set;
	}

	public Block			Block
	{
		get;
		private set;
	}

	public Cover			Cover
	{
		get;
		private set;
	}

	/// <summary>
	/// パネルの初期化
	/// </summary>
	public void PanelInitialize(int type, int value, Panel.ab special)
	{
	}

	/// <summary>
	/// ブロックの初期化
	/// </summary>
	public void BlockInitialize(int type, int value, Block.k special)
	{
	}

	/// <summary>
	/// ブロックを受け取る
	/// </summary>
	public void BlockSet(Block block)
	{
	}

	/// <summary>
	/// ブロックを別のセルへ移す
	/// </summary>
	public void BlockChange(Cell cell)
	{
	}

	public void PanelDestroy()
	{
	}

	public void BlockDestroy()
	{
	}

	/// <summary>
	/// ブロックをプールに戻す
	/// </summary>
	public void BlockDestroy(GameObject pool)
	{
	}

	public void CoverDestroy()
	{
	}
}
