namespace Cross.Android {
	using UnityEngine;

	/// <summary>
	/// 課金ボタン
	/// </summary>
	public class BillingController : MonoBehaviour {
		/// <summary> 購入するユーザー（ログインするまではなし） </summary>
		private static int? userId;

		/// <summary> 購入する商品 </summary>
		[SerializeField]
		protected BillingProductId billingProductId;

		/// <summary>
		/// 購入するユーザーを設定
		/// </summary>
		public static void Initialize(int userId) {
			BillingController.userId = userId;
		}

		/// <summary>
		/// 購入が反映され消費された時（BillingManager だけが呼ぶ）
		/// </summary>
		public virtual void Success(JsonOperation jo) {
		}

		public virtual void Failure(JsonOperation jo) {
		}

		public virtual void Finally(JsonOperation jo) {
		}

		private void OnClick() {
			OnClickExecute();
		}

		/// <summary>
		/// 購入を実行
		/// </summary>
		protected virtual void OnClickExecute() {
			BillingManager.Purchase(userId, billingProductId, Success, Failure, Finally);
		}
	}
}
