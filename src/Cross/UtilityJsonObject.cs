using System;

namespace Cross
{
	/// <summary>
	/// ユーティリティのJsonオブジェクト
	/// </summary>
	[Serializable]
	public class UtilityJsonObject : CommonJsonObject
	{
		/// <summary>
		/// 合計
		/// </summary>
		public int count = 0;

		/// <summary>
		/// サーバーからの正誤結果
		/// </summary>
		public bool result = false;
	}
}
