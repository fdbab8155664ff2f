/*
 * Manages one SQLite connection through the Community.CsharpSqlite port, kept on a persistent
 * GameObject that is found or created by name. Open copies the database named after databaseFile
 * from streaming assets into the persistent data folder when the copy is missing or
 * overwriteIfExists is set, then opens that copy. Key or Rekey applies a hex key to the open
 * handle, and Close releases it so that Open can be called again.
 */
using System;
using System.IO;
using UnityEngine;
using Community.CsharpSqlite;

namespace Cross.SQLite {

    /// <summary>
    /// 1つのデータベースを使用する為の制御クラス
    /// </summary>
    /// <remarks>
    /// assets下にdatabaseという名前で配置してください。
    /// データーベースファイルはパスワード化されている事を前提としています。
    /// </remarks>
    public class SingleDatabaseSQLiteManager : MonoBehaviour {

        /// <summary> DBファイル名のサフィックス </summary>
        public const string DatabaseFileUnit = ".db";

        /// <summary> データベースファイル </summary>
        public UnityEngine.Object databaseFile = null;

        /// <summary> ローカル保存のファイルを上書きするか否か </summary>
        public bool overwriteIfExists = false;

        string databaseFilePath;
        Sqlite3.sqlite3 db;

        SingleDatabaseSQLiteManager() { }

        static SingleDatabaseSQLiteManager instance = null;
        /// <summary>
        /// Reuses a GameObject named SingleDatabaseSQLiteManager and its component if present,
        /// otherwise creates either; the result is cached in the static field.
        /// </summary>
        public static SingleDatabaseSQLiteManager Instance {
            get {
                if (instance == null) {
                    var go = GameObject.Find("SingleDatabaseSQLiteManager");
                    if (go == null)
                        go = new GameObject("SingleDatabaseSQLiteManager");
                    instance = go.GetComponent<SingleDatabaseSQLiteManager>();
                    if (instance == null)
                        instance = go.AddComponent<SingleDatabaseSQLiteManager>();
                }
                return instance;
            }
        }

        void Start() {
            DontDestroyOnLoad(gameObject);
        }

        public void Open(string filename) {
            // Opening twice without Close throws, so the existing handle is never replaced.
            if (db != null)
                throw new Exception("Error database already open!");

            if (databaseFile == null) {
                Debug.Log("データベースが設定されていません。");
                return;
            }

            // The filename argument does not affect the path: only databaseFile's name plus the
            // .db suffix decides which file is copied and opened.
            var inDatabasePath = Application.streamingAssetsPath + "/" + databaseFile.name + DatabaseFileUnit;
            var outDatabasePath = Application.persistentDataPath + "/" + databaseFile.name + DatabaseFileUnit;

            var fileExists = File.Exists(outDatabasePath);

            if (!fileExists || fileExists && overwriteIfExists)
                File.Copy(inDatabasePath, outDatabasePath, true);

            // Open database
            if (Sqlite3.sqlite3_open(outDatabasePath, out db) != Sqlite3.SQLITE_OK) {
                // Clears the handle on failure so that a later Open is not rejected as already
                // open.
                db = null;
                throw new IOException("Error with opening database " + filename + " !");
			}
        }

        /// <summary>
        /// Uses db as it stands, so this must follow a successful Open.
        /// </summary>
        public void Key(string hexkey) {
            Sqlite3.sqlite3_key(db, hexkey, hexkey.Length);
        }

        public void Rekey(string hexkey) {
            Sqlite3.sqlite3_rekey(db, hexkey, hexkey.Length);
        }

        public Sqlite3.sqlite3 Connection() {
            return db;
        }

        public long LastInsertRowId() {
            if (db == null)
                throw new Exception("Error database not ready!");

            return Sqlite3.sqlite3_last_insert_rowid(db);
        }

        public void Close() {
            if (db != null) {
                Sqlite3.sqlite3_close(db);
                db = null;
            }
        }
    }

}
