// Stand-in for the C# SQLite API (Community.CsharpSqlite): the members the game calls, handing on to the native
// SQLite of the NuGet package SQLitePCLRaw.bundle_e_sqlite3. There is no cipher provider here: sqlite3_key and
// sqlite3_rekey accept the key and return SQLITE_OK, doing nothing, so every database file stays plain.
using System;
using SQLitePCL;

namespace Community.CsharpSqlite
{
	public class Sqlite3
	{
		public const int SQLITE_OK = 0;

		/// <summary> Called once per result row: (argument, column count, string[] values, string[] column names). </summary>
		public delegate int dxCallback(object pCallbackArg, Int64 argc, object p2, object p3);

		/// <summary> An open database connection. </summary>
		public class sqlite3
		{
			internal SQLitePCL.sqlite3 handle;
			internal bool closed;
		}

		static Sqlite3()
		{
			Batteries_V2.Init();
		}

		public static int sqlite3_open(string filename, out sqlite3 ppDb)
		{
			SQLitePCL.sqlite3 handle;
			int result = raw.sqlite3_open(filename, out handle);
			if (result != SQLITE_OK)
			{
				if (handle != null) raw.sqlite3_close(handle);
				ppDb = null;
				return result;
			}
			ppDb = new sqlite3 { handle = handle };
			return result;
		}

		public static int sqlite3_close(sqlite3 db)
		{
			if (db == null) return SQLITE_OK;
			if (db.closed) return raw.SQLITE_MISUSE;
			db.closed = true;
			return raw.sqlite3_close(db.handle);
		}

		public static int sqlite3_key(sqlite3 db, string pKey, int nKey)
		{
			return SQLITE_OK;
		}

		public static int sqlite3_rekey(sqlite3 db, string pKey, int nKey)
		{
			return SQLITE_OK;
		}

		public static long sqlite3_last_insert_rowid(sqlite3 db)
		{
			return raw.sqlite3_last_insert_rowid(db.handle);
		}

		/// <summary>
		/// Runs every statement of zSql in turn, calling xCallback for each row, as sqlite3_exec does.
		/// On an error pzErrMsg gets the message and the error code is returned.
		/// </summary>
		public static int exec(sqlite3 db, string zSql, dxCallback xCallback, object pArg, ref string pzErrMsg)
		{
			pzErrMsg = null;
			if (db == null || db.closed)
			{
				pzErrMsg = raw.sqlite3_errstr(raw.SQLITE_MISUSE).utf8_to_string();
				return raw.SQLITE_MISUSE;
			}
			string sql = zSql ?? string.Empty;
			while (sql.Trim().Length > 0)
			{
				sqlite3_stmt statement;
				string tail;
				int result = raw.sqlite3_prepare_v2(db.handle, sql, out statement, out tail);
				if (result != SQLITE_OK)
				{
					pzErrMsg = raw.sqlite3_errmsg(db.handle).utf8_to_string();
					return result;
				}
				sql = tail ?? string.Empty;
				if (statement == null || statement.IsInvalid) continue;
				using (statement)
				{
					string[] columns = null;
					while ((result = raw.sqlite3_step(statement)) == raw.SQLITE_ROW)
					{
						if (xCallback == null) continue;
						int count = raw.sqlite3_column_count(statement);
						if (columns == null)
						{
							columns = new string[count];
							for (int i = 0; i < count; i++) columns[i] = raw.sqlite3_column_name(statement, i).utf8_to_string();
						}
						var values = new string[count];
						for (int i = 0; i < count; i++)
						{
							values[i] = raw.sqlite3_column_type(statement, i) == raw.SQLITE_NULL ? null : raw.sqlite3_column_text(statement, i).utf8_to_string();
						}
						if (xCallback(pArg, count, values, columns) != 0)
						{
							pzErrMsg = raw.sqlite3_errstr(raw.SQLITE_ABORT).utf8_to_string();
							return raw.SQLITE_ABORT;
						}
					}
					if (result != raw.SQLITE_DONE)
					{
						pzErrMsg = raw.sqlite3_errmsg(db.handle).utf8_to_string();
						return result;
					}
				}
			}
			return SQLITE_OK;
		}
	}
}

namespace Community.CsharpSqlite.SQLiteClient
{
	// The game only imports this namespace; a namespace reaches another assembly through a type in it.
	internal static class Namespace
	{
	}
}
