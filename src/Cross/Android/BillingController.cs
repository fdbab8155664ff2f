namespace Cross.Android {
	using UnityEngine;

	/// <summary>
	/// 課金ボタン
	/// </summary>
	public class BillingController : MonoBehaviour {
		/// <summary> 購入する商品 </summary>
		[SerializeField]
		protected BillingProductId billingProductId;

		/// <summary>
		/// 購入するユーザーを設定
		/// </summary>
		public static void Initialize(int userId) {
		}

		public virtual void Success(JsonOperation jo) {
		}

		public virtual void Failure(JsonOperation jo) {
		}

		public virtual void Finally(JsonOperation jo) {
		}

		/// <summary>
		/// 購入を実行
		/// </summary>
		protected virtual void OnClickExecute() {
		}
	}
}
