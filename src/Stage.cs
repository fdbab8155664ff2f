using UnityEngine;

/// <summary>
/// タイトル設定情報。
/// </summary>
public class Stage
{

	#region Property

	/// <summary>
	/// 小品のインデックスを取得します。
	/// </summary>
	/// <value>The index.</value>
	public int Index { get; private set; }

	#endregion
}
