using UnityEngine;

using System;

namespace Cross
{
	/// <summary>
	/// NGUIボタン
	/// </summary>
	[Serializable]
	public class NGUIButton : MonoBehaviour
	{
		/// <summary>
		/// ラベル
		/// </summary>
		public UILabel label = null;

		/// <summary>
		/// 背景
		/// </summary>
		public UISprite background = null;

		/// <summary>
		/// 当たり判定
		/// </summary>
		public BoxCollider targetCollider = null;

		/// <summary>
		/// クリック時処理
		/// </summary>
		public System.Action clickAction = null;

		/// <summary>
		/// クリック時処理
		/// </summary>
		public System.Action<int> clickActionInt = null;

		/// <summary>
		/// クリック時処理
		/// </summary>
		public System.Action<string> clickActionString = null;

		/// <summary>
		/// GameObjectに対するメソットコール
		/// </summary>
		public CallMethod clickCallMethod;

		/// <summary>
		/// 整数値
		/// </summary>
		public int intValue = 0;

		/// <summary>
		/// 文字列値
		/// </summary>
		public string stringValue = null;

		/// <summary>
		/// クリックイベント
		/// </summary>
		protected void OnClick()
		{
			if (this.clickAction != null)
			{
				this.clickAction.Invoke();
			}

			if(this.clickActionInt != null)
			{
				this.clickActionInt.Invoke(this.intValue);
			}

			if(this.clickActionString != null)
			{
				this.clickActionString.Invoke(this.stringValue);
			}

			// メソット呼び出し
			if(this.clickCallMethod != null && this.clickCallMethod.target != null)
			{
				this.clickCallMethod.Call();
			}
		}

		/// <summary>
		/// オフ
		/// </summary>
		public void Off()
		{
			if(this.targetCollider != null)
			{
				this.targetCollider.enabled = false;
			}
			
			if(this.background != null)
			{
				this.background.color = Color.gray;
			}
			
			if(this.label != null)
			{
				this.label.color = Color.gray;
			}
		}
		
		/// <summary>
		/// オン
		/// </summary>
		public void On()
		{
			if(this.targetCollider != null)
			{
				this.targetCollider.enabled = true;
			}
			
			if(this.background != null)
			{
				this.background.color = Color.white;
			}
			
			if(this.label != null)
			{
				this.label.color = Color.white;
			}
		}
	}
}
