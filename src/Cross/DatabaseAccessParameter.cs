///-------------------------------------------------
/// @file 	DatabaseAccessParameter.cs
///
/// DatabaseAccessParameterのクラス。
/// パラメータクラスです。sqlの発行に必要なパラメータを管理します。
///
///-------------------------------------------------


using UnityEngine;

namespace Cross {
	/// <summary>
	/// DatabaseAccessParameterクラス。
	/// </summary>
	public class DatabaseAccessParameter<T> where T : new() {
		/// <summary>
		/// Element stays at its default when only SQL is given.
		/// </summary>
		public DatabaseAccessParameter(string sql) {
			this.Sql = sql;
		}
		public DatabaseAccessParameter(string sql, T element) {
			this.Sql = sql;
			this.Element = element;
		}
		public string Sql {
			get;
			private set;
		}
		/// <summary>
		/// Both properties are set only through the constructors, so a parameter object is fixed
		/// once it is built.
		/// </summary>
		public T Element {
			get;
			private set;
		}
	}
}
