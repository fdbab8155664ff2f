namespace Cross.Android {
	/// <summary>
	/// 購入情報
	/// </summary>
	public class BillingPurchaseInfo {
		/// <summary>
		/// 消費した後の問い合わせ
		/// </summary>
		public class ConsumeAfterQuery {
		}
	}
}
