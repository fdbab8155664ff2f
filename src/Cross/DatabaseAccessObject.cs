///-------------------------------------------------
/// @file 	DatabaseAccessObject.cs
///
/// DatabaseAccessObjectのクラス。全ての基底。
/// データテーブルアクセス用オブジェクトの基底クラスです。
/// 継承先のクラスで最低以下の関数を実装しなければならない。
/// public abstract void LoadDatabaseAccessParameter(out string sql, out object[] element);
/// 
///
///-------------------------------------------------


using System.Collections.Generic;

namespace Cross {

	/// <summary>
	/// Implemented by each DTO type to set one field of a record from a column name and its text
	/// value; DatabaseController.Load creates a DTO instance and uses it to transfer values, so Dto
	/// must derive from this class for rows to load.
	/// </summary>
	public abstract class DataTransferObject<T> {
		public abstract void Transfer(T record, string column, string value);
	}

	/// <summary>
	/// Base for access to one table: subclasses supply the SQL and parameters, and the loaded rows
	/// are cached in table until Load runs again.
	/// </summary>
	public abstract class DatabaseAccessObject<Dto> where Dto : new() {

		#region メンバ
		/// <summary>
		/// Stays null until a Load with non-empty SQL runs. After that it holds the returned list,
		/// which is empty when no rows come back and null when Dto is not a
		/// DataTransferObject&lt;Dto&gt;.
		/// </summary>
		protected List<Dto> table = null;								// Dtoリストテーブル
		protected DatabaseController databaseController;				// データベースコントローラ
		#endregion
		#region 抽象関数

		public abstract void LoadDatabaseAccessParameter(out string sql, out object[] element);
		public abstract void UpdateDatabaseAccessParameter(out string sql, out object[] element, Dto dto);
		#endregion

		#region アクセサ関数
		public DatabaseAccessObject(DatabaseController databaseController) {
			this.databaseController = databaseController;
		}

		/// <summary>
		// DTOテーブルを作成し、Databaseから値を受け取ります。
		/// </summary>
		// 指定したDTOの配列を返します。
		virtual public List<Dto> Table {
			// Loads lazily on the first read only; an already loaded list, even an empty one, is
			// returned without querying again.
			get {
				if (this.table == null) {
					Load();
					if (this.table == null) {
						return null;
					}
				}
				return this.table;
			}
			private set {
				this.table = value;
			}
		}

		/// <summary>
		/// DTOテーブルの初めの行を返します。
		/// </summary>
		virtual public Dto FirstRecord {
			get {
				// Reads only the cached table and never triggers a load, so it yields the default
				// value before Table or Load has run.
				if (this.table == null || 0 >= this.table.Count) {
					return default(Dto);
				}
				return this.table[0];
			}
		}

		/// <summary>
		/// DTOテーブルのクローンを作って返します。
		/// </summary>
		virtual public List<Dto> Clone {
			get {
				if (this.table == null || 0 >= this.table.Count) {
					return null;
				}

				// Builds a new list of the cached entries and drops null ones; an empty or
				// all-null table gives null.
				var result = new List<Dto>();
				for (var i = 0; i < this.table.Count; i++) {
					if (this.table[i] == null) continue;
					result.Add(this.table[i]);
				}

				if (result == null || 0 >= result.Count) {
					return null;
				}
				return result;
			}
		}
		#endregion

		#region 外部更新関数
		/// <summary>
		/// 事前にオーバーライドされた関数からSQL及びパラーメータを取得し、
		/// テーブルの更新を行います。
		/// </summary>
		virtual public List<Dto> Load() {
			string sql;
			object[] element;

			LoadDatabaseAccessParameter(out sql, out element);
			return Load(sql, element);
		}

		/// <summary>
		/// 指定されたSQL及びパラーメータを使って、テーブルの更新を行います。
		/// </summary>
		virtual public List<Dto> Load(string sql, object []element) {
			// Empty SQL returns null and leaves the cached table as it was.
			if (string.IsNullOrEmpty(sql)) {
				return null;
			}
			// Without parameters the SQL runs as is; with them, DatabaseController.ConvertSql
			// substitutes each '?' before the query.
			if (null == element || 0 >= element.Length) {
				this.table = databaseController.Load<Dto>(sql);
			} else {
				this.table = databaseController.Load<Dto>(sql, element);
			}

			return this.table;
		}
		/// <summary>
		/// 指定されたDTOを使って、テーブルの更新を行います。
		/// </summary>
		virtual public List<int> Update(params Dto[] dto) {
			if (null == dto || 0 >= dto.Length) {
				return null;
			}

			var result = new List<int>();
			for (var i = 0; i < dto.Length; i++) {
				if (dto[i] == null) continue;

				string sql;
				object []element;
				UpdateDatabaseAccessParameter(out sql, out element, dto[i]);
				
				// A statement runs only when the subclass gave both SQL and at least one
				// parameter; others are skipped and add no entry to the result.
				if (string.IsNullOrEmpty(sql)) continue;
				if (null == element || 0 >= element.Length) continue;

				// Collects the return code of each executed statement; while the controller is
				// bundling, Execute defers the SQL and returns 0.
				result.Add(databaseController.Execute(sql, element));
			}
			if (null == result || 0 >= result.Count) {
				return null;
			}

			return result;
		}

		/// <summary>
		/// 指定された行を取得し、テーブルの更新を行います。
		/// </summary>
		virtual public List<int> Update(params int[] id) {
			// Ids are row indexes into the cached table, so Load must have filled it first. For
			// example, with 3 rows, ids 0, 2 and 5 update rows 0 and 2 and skip 5.
			if (null == id || 0 >= id.Length || null == this.table || 0 >= this.table.Count) {
				return null;
			}

			var result = new List<int>();
			var length = this.table.Count;
			for (var i = 0; i < id.Length; i++) {

				if (length <= id[i]) continue;

				Dto dto = this.table[id[i]];
				if (dto == null) continue;

				string sql;
				object[] element;
				UpdateDatabaseAccessParameter(out sql, out element, dto);

				if (string.IsNullOrEmpty(sql)) continue;
				if (null == element || 0 >= element.Length) continue;

				result.Add(databaseController.Execute(sql, element));
			}
			if (null == result || 0 >= result.Count) {
				return null;
			}

			return result;
		}

		#endregion

	}
}
