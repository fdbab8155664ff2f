using UnityEngine;


namespace Cross.Android
{
	/// <summary>
	/// LINE送信ボタン
	/// </summary>
	[ExecuteInEditMode]
	public class LineSendMessageButton : MonoBehaviour
	{
		/// <summary>
		/// タイプ
		/// </summary>
		[SerializeField]
		protected int type = 0;

		/// <summary>
		/// 送信テキスト
		/// </summary>
		public string text = string.Empty;

		/// <summary>
		/// ターゲット
		/// </summary>
		[SerializeField]
		protected GameObject target = null;

		/// <summary>
		/// メソッド名
		/// </summary>
		[SerializeField]
		protected string method = string.Empty;

		/// <summary>
		/// アプリ未インストールならダイアログを出す
		/// </summary>
		[SerializeField]
		protected AlertDialog.Parameter dialog = null;

		/// <summary>
		/// デフォルトで作られたか
		/// </summary>
		[SerializeField]
		protected bool @default = false;

		//================================================================================
		// アクション
		//================================================================================

		/// <summary>
		/// 起動時呼び出し
		/// </summary>
		protected void Awake()
		{
			if (Application.isPlaying)
			{
				return;
			}

			// 対象を設定
			if (this.target == null)
			{
				this.target = this.gameObject;
			}
		}

		/// <summary>
		/// プロパティ バリデーション
		/// </summary>
		protected void OnValidate()
		{
			@default = false;
			this.Set();
		}

		/// <summary>
		/// セットされた時
		/// </summary>
		protected virtual void Set()
		{
			// 再生シーン
			if (Application.isPlaying)
			{
				if (!this.gameObject.activeSelf)
				{
					// 無効なら有効に
					this.gameObject.SetActive(true);
				}
			}
			// エディタ
			else
			{
				this.dialog = new AlertDialog.Parameter(R.drawable.ic_dialog_alert, "Lineがインストールされていません。", string.Empty, new AlertDialog.Parameter.Button("OK", null, string.Empty, string.Empty), null, null);
			}
		}

		//================================================================================
		// オーバーライド
		//================================================================================

		/// <summary>
		/// 処理共通
		/// </summary>
		/// <param name="param"></param>
		private void Result(string param)
		{
			LineService.SendMessage(
				Utility.GenerateId,
				this.type,
				null,
				null,
				null);
		}

		/// <summary>
		/// クリックイベント
		/// </summary>
		protected virtual void OnClick()
		{
			Set();

			if (Application.isPlaying)
			{
				// LINEがインストールされている
				if (LineManager.IsExistApplication)
				{
					LineManager.SendMessage(this.text, this.target, this.method);
				}
				// LINEがインストールされていない
				else if (this.dialog != null)
				{
					AlertDialog.Show(this.dialog);
				}
			}
		}
	}
}
