using UnityEngine;

namespace Cross.Android.Analytics
{
	/// <summary>
	/// アナリティクスの送信を管理する.
	/// </summary>
	public class AnalyticsManager : AndroidBase<AnalyticsManager>
	{
		/// <summary>
		/// The identifier.
		/// </summary>
		[SerializeField]
		private string id = string.Empty;

		/// <summary>
		/// 対象のJavaクラス名.
		/// </summary>
		/// <value>The name of the class.</value>
		protected override string ClassName
		{
			get{ return "com.obveza.analytics.AnalyticsManager"; }
		}

		/// <summary>
		/// Gets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		private static string Id
		{
			get
			{
				if( Instance == null ){ return string.Empty; }
				return Instance.id;
			}
		}

		/// <summary>
		/// ページ表示を送信する.
		/// </summary>
		/// <param name="page"> ページ名.</param>
		public static void SendScreenView( string page )
		{
			if(	( Instance == null )||( Skip )||
				( string.IsNullOrEmpty(Id) ) ){ return ; }
			if( !ExistAndroidJavaObject ){ return;	}
			CallStatic( "sendScreenView", Id, page );
		}

		/// <summary>
		/// イベントを送信する.
		/// </summary>
		/// <param name="category">カテゴリ.</param>
		/// <param name="action">アクション.</param>
		/// <param name="label">ラベル.</param>
		public static void SendEvent( string category, string action, string label )
		{
			if(	( Instance == null )||( Skip )||
				( string.IsNullOrEmpty(Id) ) ){ return ; }
			if( !ExistAndroidJavaObject ){ return;	}
			CallStatic( "sendEvent", Id, category, action, label );
		}
	}
}
