using System;

namespace Cross
{
	/// <summary>
	/// 共通Jsonオブジェクト
	/// </summary>
	[Serializable]
	public class CommonJsonObject
	{
		/// <summary>
		/// ステータス
		/// </summary>
		public bool status = false;

		/// <summary>
		/// 終端かどうか
		/// </summary>
		public bool eof = false;
	}
}
