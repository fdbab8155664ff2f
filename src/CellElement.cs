using UnityEngine;

/// <summary>
/// セルに乗る要素 (Panel, Block, Cover) の基底
/// </summary>
public abstract class CellElement<T> : MonoBehaviour
{
	/// <summary>耐久値</summary>
	public int				HitPoint
	{
		get;
		set;
	}

	/// <summary>特殊な種類</summary>
	public virtual T		SpecialType
	{
		get;
		set;
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public abstract void Initialize(int type, int value, T special);

	/// <summary>
	/// 耐久値と特殊な種類の設定
	/// </summary>
	protected virtual void Initialize(int value, T special)
	{
		this.HitPoint = value;
		this.SpecialType = special;
	}
}
