///-------------------------------------------------
/// @file 	DatabaseController.cs
///
/// DatabaseControllerのクラス。
///
///-------------------------------------------------


using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Community.CsharpSqlite;
using Community.CsharpSqlite.SQLiteClient;

namespace Cross {

	/// <summary>
	/// Owns one SQLite connection for a Unity object. Initialize copies the bundled TextAsset to
	/// storage if needed, opens and keys it, and then either finishes or runs the version update;
	/// Execute, Query and Load then work on that connection until Close.
	/// </summary>
	public abstract class DatabaseController : MonoBehaviour {

		#region 固定値
		/// <summary>
		/// Extension appended to each database file path built by GetDatabaseFilePath.
		/// </summary>
		public const string FileUnit = ".bytes";
		#endregion

		#region 静的メンバ
		[SerializeField]
		protected string databaseName = "database";
		[SerializeField]
		protected TextAsset database;
		/// <summary>
		/// The version this build expects; it is compared with the number in the version text file
		/// to decide whether an update runs.
		/// </summary>
		[SerializeField]
		private int version = 0;
		[SerializeField]
		protected string password = null;
		#endregion

		#region メンバ
		protected Sqlite3.sqlite3 sqlite3;
		protected Type type;
		protected Action<string[], string[]> register;
		/// <summary>
		/// Non-null only while bundling: Execute appends to it instead of running, and
		/// ExecuteBundle runs the joined text.
		/// </summary>
		protected StringBuilder sqlBuilder = null;
		/// <summary>
		/// Callback stored by Initialize and invoked by FinishInitialize.
		/// </summary>
		protected Action finish;
		#endregion

		#region アクセサ関数
		protected int NewDatabaseVersion {
			get {
				return this.version;
			}
		}
		/// <summary>
		/// 現在利用しているデータベースファイルの
		/// バージョンファイルのパスを返します。
		/// </summary>
		public string CurrentDatabaseVersionFilePath {
			get {
				// Gives an empty path when no TextAsset is assigned; otherwise the file sits in
				// the save directory as the configured name plus .txt.
				if (this.database == null) return string.Empty;
				return Utility.SaveStorageDirectory + this.databaseName + ".txt";
			}
		}
		/// <summary>
		/// 現在利用しているデータベースファイルの
		/// バージョンを返します。
		/// </summary>
		public int CurrentDatabaseVersion {
			get {
				string path = this.CurrentDatabaseVersionFilePath;
				// An existing file that is empty or not an integer reads as 1, e.g. "3" gives 3
				// and "abc" gives 1. A missing file is written with NewDatabaseVersion, which is
				// also copied to MainManager and returned.
				if (System.IO.File.Exists(path)) {
					using (var stream = new System.IO.StreamReader(path)) {
						var data = stream.ReadToEnd();
						stream.Close();

						if (string.IsNullOrEmpty(data)) {
							return 1;
						}

						int version = 1;
						if (int.TryParse(data, out version)) {
							return version;
						}
						return 1;
					}
				}
				this.CurrentDatabaseVersion = this.NewDatabaseVersion;
				MainManager.CurrentDatabaseVersion = this.CurrentDatabaseVersion;
				return NewDatabaseVersion;
			}
			set {
				string path = this.CurrentDatabaseVersionFilePath;
				// Creates the file through FileCustom.Create; the writer, opened without append,
				// then replaces its contents with the decimal digits of value.
				using (var stream = FileCustom.Create(path)) {
					stream.Close();
				}

				string s = value.ToString();
				using (var writer = new System.IO.StreamWriter( path, false )) {

					for( var i = 0; s.Length > i; i++ ) {
						writer.Write( s[ i ] );
					}
					writer.Close();
				}
			}
		}
		/// <summary>
		/// 利用しているDatabaseが最新植であるかを返します。
		/// </summary>
		public bool IsNewestDatabase {
			get {
				// True when the stored version is at least the expected one; e.g. expected 2 and
				// stored 1 gives false, and Initialize starts the update.
				return NewDatabaseVersion <= CurrentDatabaseVersion;
			}
		}
		/// <summary>
		/// 利用しているデータベースのパスを格納しています。
		/// </summary>
		public string DatabaseName {
			get;
			private set;
		}
		#endregion

		#region データベース取得関数
		/// <summary>
		/// 指定されたTextAssetから、データベースのパスを作成して
		/// 返します。
		/// </summary>
		/// <returns></returns>
		protected string GetDatabaseFilePath(TextAsset database) {
			return GetDatabaseFilePath(database, string.Empty);
		}
		/// <summary>
		/// 指定されたTextAsset、及び追加文字列から、データベースのパスを
		/// 作成して返します。
		/// </summary>
		protected string GetDatabaseFilePath(TextAsset database, string add) {
			if (database == null) return string.Empty;
			// The asset name plus the suffix becomes the file name, e.g. "master" and "_origin"
			// give SaveStorageDirectory + "master_origin.bytes".
			string fileName = database.name + add;
			return GetDatabaseFilePath(fileName);
		}
		/// <summary>
		/// 指定されたファイル名から、データベースのパスを作成して
		/// 返します。
		/// </summary>
		protected string GetDatabaseFilePath(string fileName) {
			string directoryPath = Utility.SaveStorageDirectory;
			string filePath = directoryPath + fileName + DatabaseController.FileUnit;
			return filePath;
		}
		#endregion

		#region DataBase作成
		/// <summary>
		/// データベースを作成します。
		/// </summary>
		virtual public void Initialize(Action finish) {
			this.Initialize(database, finish);
		}
		/// <summary>
		/// Reuses whatever finish callback an earlier call stored.
		/// </summary>
		virtual public void Initialize(TextAsset database) {
			this.Initialize(database, finish);
		}
		virtual protected void Initialize(TextAsset database, Action finish) {

			this.finish = finish;

			// The path comes from databaseName, not from the asset's name. Existence is checked
			// before Initialize may create the file, so isExist tells whether a copy was already
			// on disk.
			var filePath = this.GetDatabaseFilePath(this.databaseName);
			var isExist = System.IO.File.Exists(filePath);
			if (!this.Initialize(database, filePath)) {
				this.FinishInitialize();
				return;
			}

			var isDebubBuile = UnityEngine.Debug.isDebugBuild;
			// An existing copy is keyed with the empty string in debug builds and with the
			// password otherwise; if reading sqlite_master then fails, the connection is reopened
			// and keyed the other way. A fresh copy is instead rekeyed for the build type.
			if (isExist) {
				if (isDebubBuile) {
					this.Key(this.sqlite3, string.Empty);
				} else {
					this.Key(this.sqlite3, this.password);
				}
				if (!this.Query("select * from sqlite_master;", null)) {
					// Close runs VACUUM and drops the handle before the file is reopened.
					Close();
					sqlite3 = this.Open(filePath);
					if (sqlite3 == null) {
						this.FinishInitialize();
						return;
					}
					if (isDebubBuile) {
						this.Key(this.sqlite3, this.password);
					} else {
						this.Key(this.sqlite3, string.Empty);
					}
				}
			} else {
				if (isDebubBuile) {
					this.Rekey(this.sqlite3, string.Empty);
				} else {
					this.Rekey(this.sqlite3, password);
				}
			}

			// A current version ends initialization here; otherwise UpdateDatabaseStart builds a
			// second controller from the asset, and the update coroutine calls FinishInitialize
			// once that copy exists.
			if (this.IsNewestDatabase) {
				this.FinishInitialize();
			} else {
				this.UpdateDatabaseStart();
			}
		}
		virtual protected bool Initialize(TextAsset database, string path) {
			return Initialize(database, path, false);
		}
		virtual protected bool Initialize(TextAsset database, string path, bool force) {
			// Gives false when both asset and path are missing. Otherwise the file is copied from
			// the asset when it is absent or force is set, then opened, and the result reports
			// whether a handle was obtained.
			if (database == null && string.IsNullOrEmpty(path)) {
				return false;
			}
			this.database = database;
			if (!System.IO.File.Exists(path) || force) {
				Create(path);
			}
			sqlite3 = Open(path);

			return (sqlite3 != null);
		}
		virtual protected void FinishInitialize() {
			// Compacts the open database with VACUUM before handing control to the finish
			// callback.
			if (sqlite3 != null) {
				Execute(" VACUUM; ");
			}
			if (this.finish != null) {
				this.finish();
			}
		}
		/// <summary>
		/// データベース作成
		/// </summary>
		public void Create(string path) {
			// Overwrites path with the asset bytes. DatabaseName, used by DeleteDatabase, is set
			// only if the file exists afterwards, because FileCopy logs failures instead of
			// throwing.
			this.FileCopy(path, database.bytes);
			if (System.IO.File.Exists(path)) {
				this.DatabaseName = path;
				return;
			}
		}
		/// <summary>
		/// データベースオープン
		/// </summary>
		public Sqlite3.sqlite3 Open(string path) {
			Sqlite3.sqlite3 sqlite3 = null;
			// Any result other than SQLITE_OK is reported by logging the path and returning null
			// instead of a handle.
			if (Sqlite3.sqlite3_open(path, out sqlite3) != Sqlite3.SQLITE_OK) {
				sqlite3 = null;
				Debug.Log(path);
				Debug.Log("DatabaseController.Open()が失敗しました");
				return sqlite3;
			}
			return sqlite3;
		}
		/// <summary>
		/// データベースをクローズ
		/// </summary>
		public void Close() {
			if (sqlite3 == null) {
				return;
			}
			Execute(" VACUUM; ");
			Sqlite3.sqlite3_close(sqlite3);
			// Clearing the handle makes a later Close, e.g. from OnApplicationQuit after
			// OnDestroy, return at once.
			sqlite3 = null;
		}
		/// <summary>
		/// 暗号化されたデータベースのOpenするためのキーをセットする
		/// </summary>
		private int Key(Sqlite3.sqlite3 sqlite3, string hexkey) {
			// The key length passed is the string length, with 0 for a null key.
			return Sqlite3.sqlite3_key(sqlite3, hexkey, (hexkey == null ? 0 : hexkey.Length));
		}
		/// <summary>
		/// データベースを暗号化するためのキーをセットする
		/// </summary>
		private int Rekey(Sqlite3.sqlite3 sqlite3, string hexkey) {
			return Sqlite3.sqlite3_rekey(sqlite3, hexkey, (hexkey == null ? 0 : hexkey.Length));
		}
		#endregion

		#region バンドル
		public void Bundle() {
			this.sqlBuilder = new StringBuilder();
		}
		public void Unbundle() {
			this.sqlBuilder = null;
		}
		/// <summary>
		/// Returns 0 when not bundling or when nothing was queued; the bundle is cleared either
		/// way, so each Bundle call batches one run.
		/// </summary>
		public int ExecuteBundle() {
			if (this.sqlBuilder == null) return 0;

			var sql = this.sqlBuilder.ToString();
			int result = 0;
			if (!string.IsNullOrEmpty(sql)) {
				result = ExecuteSql(this.sqlite3, this.sqlBuilder.ToString());
			}
			this.sqlBuilder = null;
			return result;
		}
		#endregion

		#region SQLを作るための可変型システム
		public int Execute(string sql, params object[] obj) {
			if (sqlite3 == null) {
				return 0;
			}
			sql = ConvertSql(sql, obj);
			if (string.IsNullOrEmpty(sql)) {
				return 0;
			}
			// While bundling, statements are joined with a single space and 0 is returned; the
			// caller gets no result code until ExecuteBundle.
			if (this.sqlBuilder == null) {
				return ExecuteSql(sqlite3, sql);
			}
			if (this.sqlBuilder.Length <= 0) {
				this.sqlBuilder.Append(sql);
			} else {
				this.sqlBuilder.Append(" " + sql);
			}
			return 0;
		}
		/// <summary>
		/// SQL文を実行。
		/// </summary>
		protected int ExecuteSql(Sqlite3.sqlite3 sqlite3, string sql) {
			if (sqlite3 == null || string.IsNullOrEmpty(sql)) {
				return 0;
			}
			// Any direct run ends bundling and drops statements that were queued but not yet
			// executed.
			this.sqlBuilder = null;

			string errorMessage = string.Empty;
			Debug.Log(sql);
			// Errors are only logged; the caller sees them through the returned code.
			int result = Sqlite3.exec(sqlite3, sql, null, null, ref errorMessage);
			if (!string.IsNullOrEmpty(errorMessage)) {
				Debug.LogError(errorMessage);
			}
			return result;
		}

		public class Cell {
			public Cell(string column, object value) {
				this.Column = column;
				this.Value = value;
			}
			public string Column {
				get;
				private set;
			}
			public object Value {
				get;
				private set;
			}
		}

		/// <summary>
		/// SQL文を作成する。
		/// </summary>
		public string ConvertSql(string sql, params object[] obj) {
			if (string.IsNullOrEmpty(sql)) {
				return string.Empty;
			}
			if (null == obj || 0 >= obj.Length) {
				return sql;
			}

			// Every '?' in the text counts as a placeholder, including any inside quoted literals.
			// The count must equal the number of arguments, or the error is logged and null is
			// returned.
			char specifyCharacter = '?';
			int parameterNumber = 0;
			for (int i = 0; i < sql.Length; i++) {
				if (sql[i] != specifyCharacter) continue;

				parameterNumber++;
			}

			if (null != obj && parameterNumber != obj.Length) {
				Debug.LogError("SQL error : " + specifyCharacter + " = " + parameterNumber + ", obj = " + obj.Length);
				sql = null;
				return sql;
			}

			if (null != obj && 0 < obj.Length) {
				// Splitting on '?' gives one more block than there are placeholders. Each block is
				// followed by its argument, and the last block is appended alone. For example, "id
				// = ? and name = ?" with 5 and "O'K" becomes "id = 5 and name = 'O''K'".
				string[] sqlBlock = sql.Split(specifyCharacter);
				sql = string.Empty;

				var objLength = obj.Length;
				for (int i = 0, length = sqlBlock.Length; i < length; i++) {
					if (i < objLength) {
						if (null == obj[i]) {
							sql = sql + sqlBlock[i] + "null";
							continue;
						}

						// Only int is written unquoted. DateTime becomes a quoted yyyy-MM-dd
						// HH:mm:ss string, null becomes the literal null, and anything else is
						// quoted with its single quotes doubled.
						if (typeof(int) == obj[i].GetType()) {
							sql = sql + sqlBlock[i] + obj[i].ToString().Replace("'", "''");
						} else if (typeof(DateTime) == obj[i].GetType()) {
							sql = sql + sqlBlock[i] + "'" + ((DateTime)obj[i]).ToString("yyyy-MM-dd HH:mm:ss") + "'";
						} else {
							sql = sql + sqlBlock[i] + "'" + obj[i].ToString().Replace("'", "''") + "'";
						}
					} else {
						sql += sqlBlock[i];
					}
				}
			}

			return sql;
		}
		#endregion

		#region  クエリ関連
		/// <summary>
		/// SQL文を実行。クエリの場合はregisterActionがコールバックされる。
		/// </summary>
		public bool Query(string sql, Action<string[], string[]> register) {
			if (string.IsNullOrEmpty(sql)) {
				return false;
			}
			if (sqlite3 == null) {
				return false;
			}
			// The callback is kept in a field because QueryCallback, which exec invokes for each
			// result row, forwards every row to it.
			this.register = register;
			Debug.Log(sql);
			string message = string.Empty;
			Sqlite3.exec(sqlite3, sql, QueryCallback, null, ref message);
			// Success is judged by whether exec set an error message, not by its return code.
			if (!string.IsNullOrEmpty(message)) {
				Debug.Log(message);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Sqlite3.exec()でクエリの場合のレスポンスが返却される
		/// </summary>
		private int QueryCallback(object send, long count, object azVals, object azCols) {
			string[] columns = (string[])azCols;
			string[] values = (string[])azVals;
			// Rows with no columns, or with column and value counts that differ, return nonzero,
			// which asks exec to stop processing further rows.
			if (null == columns || 0 >= columns.Length || null == values || 0 >= values.Length || columns.Length != values.Length) {
				return 1;
			}
			if (null != this.register) {
				this.register(columns, values);
			}
			return 0;
		}
		#endregion

		#region　ユーティリティ
		protected virtual void FileCopy(string path, byte[] bytes) {
			try {
				var directory = System.IO.Path.GetDirectoryName(path);
				if (false == System.IO.Directory.Exists(directory)) {
					System.IO.Directory.CreateDirectory(directory);
				}

				// FileMode.Create replaces an existing file. Any failure, including in creating
				// the directory, is caught and only logged.
				var stream = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write);
				stream.Write(bytes, 0, bytes.Length);
				stream.Close();
			} catch {
				Debug.Log("データベース読み込み失敗");
			}
		}
		#endregion

		#region destructor
		void OnDestroy() {
			Close();
		}
		void OnApplicationQuit() {
			Close();
		}
		#endregion

		#region データベース更新
		private void UpdateDatabaseStart() {

			// Builds a second controller of the same type on a copy whose file name ends in
			// "_origin", forced to be copied fresh from the asset.
			var dc = this.CreateDatabaseController(this.database, "origin", true);
			if (dc == null) {
				return;
			}

			// StartCoroutine runs the coroutine up to its first yield before returning, so the
			// base UpdateDatabase completes before the copy is closed and, outside debug builds,
			// its file is deleted.
			StartCoroutine(UpdateDatabase(dc));

			dc.Close();

			if (false == UnityEngine.Debug.isDebugBuild) {
				dc.DeleteDatabase();
			}
		}
		/// <summary>
		/// Subclasses can override this to work with the given copy. The base only destroys that
		/// copy's GameObject, records the new version and finishes initialization.
		/// </summary>
		virtual protected IEnumerator UpdateDatabase(DatabaseController databaseController) {

			if (databaseController != null) {
				GameObjectCustom.Destroy(databaseController.gameObject);
				databaseController = null;
				this.CurrentDatabaseVersion = this.NewDatabaseVersion;
			}

			this.FinishInitialize();
			yield break;
		}
		#endregion

		#region データベースアクセス
		/// <summary>
		/// テーブルから行を取得する
		/// TDTOで指定したテーブルから、cには有効な列を返す
		/// </summary>
		public List<Dto> Load<Dto>(string sql, params object[] obj) where Dto : new() {

			if (string.IsNullOrEmpty(sql)) {
				return null;
			}
			List<Dto> table = new List<Dto>();
			// The DTO instance also transfers the values, so a Dto not derived from
			// DataTransferObject<Dto> makes Load return null.
			DataTransferObject<Dto> transferObject = new Dto() as DataTransferObject<Dto>;
			if (transferObject == null) {
				return null;
			}

			sql = ConvertSql(sql, obj);
			// The query's result is not checked; a failed query returns the list built so far,
			// which may be empty.
			this.Query(sql, (columns, values) => {
				
				Dto record = new Dto();
				for (var i = 0; i < columns.Length; i++) {
					// Empty column names or values are skipped, which leaves that field at its
					// default. A Transfer that throws is logged, and the record is still added.
					if (string.IsNullOrEmpty(columns[i])) continue;
					if (string.IsNullOrEmpty(values[i])) continue;

					try {
						transferObject.Transfer(record, columns[i], values[i]);
					} catch {
						Debug.Log("Parse failured. column : " + (string.IsNullOrEmpty(columns[i]) ? "null" : columns[i]) + " value : " + (string.IsNullOrEmpty(values[i]) ? "null" : values[i]));
					}
					
				}
				table.Add(record);
			});
			return table;
		}
		#endregion

		#region データベース構築
		protected DatabaseController CreateDatabaseController(TextAsset database, bool force) {
			return this.CreateDatabaseController(database, string.Empty, force);
		}
		protected DatabaseController CreateDatabaseController(TextAsset database, string name, bool force) {

			// The child object is kept across scene loads and gets a component of this instance's
			// runtime type, so subclass overrides apply to it too.
			GameObject obj = new GameObject(name);
			DontDestroyOnLoad(obj);
			obj.transform.parent = gameObject.transform;

			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			obj.transform.localRotation = default(Quaternion);

			DatabaseController dc = obj.AddComponent(this.GetType()) as DatabaseController;
			if (dc == null) {
				GameObjectCustom.Destroy(obj);
				return null;
			}

			string path = string.Empty;
			if (string.IsNullOrEmpty(name)) {
				path = this.GetDatabaseFilePath(database);
			} else {
				// Both ASCII and full-width spaces are removed from the name before it becomes
				// part of the file name.
				path = this.GetDatabaseFilePath(database, "_" + name.Replace(" ", string.Empty).Replace("　", string.Empty));
			}

			// A failed open destroys the created object and yields null.
			if (false == dc.Initialize(database, path, force)) {
				GameObjectCustom.Destroy(obj);
				return null;
			}

			return dc;
		}
		#endregion

		#region データベースを削除
		public void DeleteDatabase() {
			this.DeleteDatabase(this.DatabaseName);
		}
		protected void DeleteDatabase(string path) {
			// Does nothing when no path was recorded, that is, when Create never produced a file
			// on this instance.
			if (string.IsNullOrEmpty(path)) return;
			System.IO.File.Delete(path);
		}
		#endregion
	}
}
