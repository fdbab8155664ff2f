/*
 * Picks the bundled database that matches the country code, then on startup rebuilds and refills
 * the master tables. It reports progress and yields frames so the work spreads over several
 * updates. FinishInitialize then records the login, seeds stage progress for a new player and
 * publishes one loaded DAO per table through static properties, which stay null until that point.
 * The user record is written back on pause and quit. ChangeLanguage reads character, skill and
 * chat rows from another language's database and replaces them in the current one.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Cross;

public class MainDatabaseController : DatabaseController {

    /// <summary>
    /// A pair of language databases assigned in the inspector. GetDatabase compares codes
    /// case-insensitively, so "jp" and "JP" both give japanese, and any code matching neither, null
    /// included, falls back to english.
    /// </summary>
    [Serializable] public class DatabasePool {
        [SerializeField]
        public TextAsset japanese;

        [SerializeField]
        public TextAsset english;

        public TextAsset GetDatabase(string countryCode) {
            if (string.Equals(countryCode, CountryCode.JP.ToString(), StringComparison.OrdinalIgnoreCase)) {
                return this.japanese;
            }

            if (string.Equals(countryCode, CountryCode.US.ToString(), StringComparison.OrdinalIgnoreCase)) {
                return this.english;
            }

            return this.english;
		}
	}
	
	#region メンバ変数：アクセサ
	
	/// <summary>ユーザー・テーブルの操作ツール</summary>
	public static UserDao User { get; private set; }

    /// <summary>ステージ・テーブルの操作ツール</summary>
    public static StageDao Stage { get; private set; }

    /// <summary>キャラクター・テーブルの操作ツール</summary>
    public static CharacterDao Character { get; private set; }

	/// <summary>アチーブメント・テーブルの操作ツール</summary>
	public static AchieveDao Achieve { get; private set; }

	/// <summary>ヒント・テーブルの操作ツール</summary>
	public static HintDao Hint { get; private set; }

	/// <summary>チャット・テーブルの操作ツール</summary>
	public static ChatDao Chat { get; private set; }

	/// <summary>コレクション・テーブルの操作ツール</summary>
	public static CollectionDao Collection { get; private set; }

    /// <summary>レベル・テーブルの操作ツール</summary>
    public static LevelDao Level { get; private set; }

    #endregion
    #region メンバ変数：Unity定義

    /// <summary>データベース情報のプール</summary>
    [SerializeField]
    protected DatabasePool databasePool = null;

    /// <summary>
    /// Number of span calls between a progress report and a yielded frame. At 1 every call reports
    /// and yields; at 3 it would be every third call.
    /// </summary>
    protected const int UpdateSpan = 1;

	#endregion
	#region メンバ変数：非参照型

	/// <summary>進捗度表示用ハンドラ</summary>
	private Action<int, int> updateDatabase = null;

	/// <summary>
	/// These DAOs read through the controller passed to UpdateDatabase and hold the master rows in
	/// memory while the tables are rebuilt and refilled.
	/// </summary>
	private StageDao stage = null;
	private CharacterDao character = null;
    private AchieveDao achieve = null;
    private HintDao hint = null;
    private ChatDao chat = null;
    private CollectionDao collection = null;
    private LevelDao level = null;

    #endregion
    #region publicメソッド

	/// <summary>
	/// Stores the progress handler before starting the base initialization, because UpdateDatabase
	/// reports through it with the running count and the total.
	/// </summary>
	public void Initialize(Action finish, Action<int, int> updateDatabase) {
		this.updateDatabase = updateDatabase;
        base.Initialize(finish);
	}

    #endregion
    #region protectedメソッド：実装

    /// <summary>
    /// The passed database is ignored and the asset comes from the pool by Utility.CountryCode.
    /// With no pool or no asset, the base is never started, and finish, which only the base
    /// receives, is never called.
    /// </summary>
    protected override void Initialize(TextAsset database, Action finish) {
        if (this.databasePool == null) {
            return;
        }

        var countryDatabase = this.databasePool.GetDatabase(Utility.CountryCode);

        if (countryDatabase == null) {
            return;
        }

        base.Initialize(countryDatabase, finish);
    }

    /// <summary>
    /// Loads every master DAO through the passed controller, drops and recreates mst_character and
    /// mst_stage, and applies version-gated schema changes. It then replaces all master rows
    /// through this controller's Execute before starting the base coroutine. If any DAO loads with
    /// a null table, the coroutine stops silently and the base step is never reached.
    /// </summary>
    protected override IEnumerator UpdateDatabase(DatabaseController databaseController) {
        // Only a MainDatabaseController source is handled; any other type ends the coroutine at
        // once.
        var origin = databaseController as MainDatabaseController;
        if (origin == null) {
            yield break;
        }
        
        this.stage = new StageDao(origin);
        this.stage.Load();
        if (this.stage == null || this.stage.Table == null) {
            yield break;
        }

        this.character = new CharacterDao(origin);
        this.character.Load();
        if (this.character == null || this.character.Table == null) {
            yield break;
        }

        this.achieve = new AchieveDao(origin);
        this.achieve.Load();
        if (this.achieve == null || this.achieve.Table == null) {
            yield break;
        }

        this.hint = new HintDao(origin);
        this.hint.Load();
        if (this.hint == null || this.hint.Table == null) {
            yield break;
        }

        this.chat = new ChatDao(origin);
        this.chat.Load();
        if (this.chat == null || this.chat.Table == null) {
            yield break;
        }

        this.collection = new CollectionDao(origin);
        this.collection.Load();
        if (this.collection == null || this.collection.Table == null) {
            yield break;
        }

        this.level = new LevelDao(origin);
        this.level.Load();
        if (this.level == null || this.level.Table == null) {
            yield break;
        }

        // Collects the skill of each character whose skill has an Id, so mst_skill is filled from
        // the character rows rather than from a DAO of its own.
        var all = 0;
        var skill = new List<CharacterDto.Skill>();
        if (this.character != null) {
			this.character.Load();
			if (this.character.Table != null && this.character.Table.Count > 0) {
				all = this.character.Table.Count;
				for (int i = 0, iMax = this.character.Table.Count;i < iMax;i++) {
					if (this.character.Table[i] == null || this.character.Table[i].skill == null ||
						!this.character.Table[i].skill.Id.HasValue) {
						continue;
					}

					skill.Add(this.character.Table[i].skill);
					all++;
				}
			}
		}

        var bonusColumn = string.Empty;
        // CurrentDatabaseVersion gates one-time migrations: below 8 the user table gains
        // bonus_datetime, and below 11 mst_hint is created. Otherwise the strings stay empty and
        // the loop below skips them.
        if (CurrentDatabaseVersion < 8) {
            bonusColumn =
                "ALTER TABLE tbl_user ADD COLUMN bonus_datetime[DATETIME];";
        }

        var hintTable = string.Empty;
        if (CurrentDatabaseVersion < 11) {
            hintTable =
                " CREATE TABLE [mst_hint] ( " +
                " [id] INTEGER PRIMARY KEY AUTOINCREMENT, " +
                " [description] TEXT " +
                " ); ";
        }

        // These run only after every DAO has loaded, so the character and stage rows are already
        // held in memory when their tables are dropped, and the loops below write them back.
        var remake = new string[] {
            " DROP TABLE mst_character ; ",
            " CREATE TABLE [mst_character] ( " +
            " [id] INTEGER PRIMARY KEY AUTOINCREMENT, " +
            " [skill_id] INTEGER," +
            " [stamina] INTEGER, " +
            " [name] TEXT," +
            " [planet] TEXT, " +
            " [sex] TEXT, " +
            " [mind] TEXT, " +
            " [description] TEXT, " +
            " [get] TEXT " +
            " ); ",
            " DROP TABLE mst_stage ; ",
            " CREATE TABLE [mst_stage] ( " +
            " [id] INTEGER PRIMARY KEY AUTOINCREMENT, " +
            " [world] INTEGER, " +
            " [no] INTEGER, " +
            " [score] INTEGER, " +
            " [moves] INTEGER, " +
            " [star2] INTEGER, " +
            " [star3] INTEGER, " +
            " [color1] INTEGER, " +
            " [color2] INTEGER, " +
            " [color3] INTEGER, " +
            " [color4] INTEGER, " +
            " [ufo] INTEGER, " +
            " [tutorial] INTEGER, " +
            " [version] INTEGER, " +
            " [map] TEXT " +
            " ); ",
            bonusColumn,
            hintTable,
        };

        // This is the total passed to the progress handler: stage rows, character rows, skills,
        // achievement, hint, chat, collection and level rows, and one per schema statement.
        var total = this.stage.Table.Count + this.character.Table.Count + skill.Count + remake.Length
            + this.achieve.Table.Count + this.hint.Table.Count + this.chat.Table.Count + this.collection.Table.Count + this.level.Table.Count;
		var spanCount = 0;
		var updateCount = 0;

        // Counts calls; once UpdateSpan is reached it resets, reports the running count against
        // total and returns true so the caller yields a frame.
        Func<bool> span = () => {
            spanCount += 1;

            var reached = spanCount >= UpdateSpan;

            if (reached) {
                spanCount = 0;

                if (this.updateDatabase != null) {
                    updateCount += 1;
                    this.updateDatabase(updateCount, total);
                }
            }

            return reached;
        };

        yield return null;

        // Empty entries are not executed but still call span, so they count toward the progress
        // like real statements.
        if (remake != null) {
            for (int i = 0, iMax = remake.Length;i < iMax;i++) {
                if (!string.IsNullOrEmpty(remake[i])) {
                    this.Execute(remake[i]);
                }
                if (span()) {
                    yield return null;
                }
            }
        }

        // // // // // // // // // // // // // // // // //
        // ステージ情報のマスター登録

        if (this.stage.Table.Count > 0) {
            for (int i = 0, iMax = this.stage.Table.Count;i < iMax;i++) {
                var dto = this.stage.Table[i];

                // Null rows are skipped before span is called, so they do not advance the progress
                // count.
                if (dto == null || dto.master == null) {
                    continue;
                }

                // Because id is the primary key created above, replace into overwrites any row
                // with the same id. Values bind in the order of the column list.
                this.Execute(
                    " replace into mst_stage(id, world, no, score, moves, star2, star3, color1, color2, color3, color4, ufo, tutorial, version, map)" +
                    "  values (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)" +
                    "  ; ",
                    dto.master.Id,
                    dto.master.World,
                    dto.master.No,
                    dto.master.Score,
                    dto.master.Moves,
					dto.master.Star2,
					dto.master.Star3,
					dto.master.Color1,
					dto.master.Color2,
					dto.master.Color3,
					dto.master.Color4,
					dto.master.Ufo,
					dto.master.Tutorial,
					dto.master.Version,
					dto.master.Map
                );

                if (span()) {
                    yield return null;
                }
            }
        }

		// キャラクター情報のマスター情報
		if (this.character.Table.Count > 0) {
			for (int i = 0, iMax = this.character.Table.Count;i < iMax;i++) {
				var dto = this.character.Table[i];
				if (dto == null || dto.master == null) {
					continue;
				}
				
				this.Execute(
					" replace into mst_character(id, skill_id, stamina, name, planet, sex, mind, description, get)" +
					"  values (?, ?, ?, ?, ?, ?, ?, ?, ?)" +
					"  ; ",
					dto.master.Id,
					dto.master.SkillId,
					dto.master.Stamina,
					dto.master.Name,
					dto.master.Planet,
					dto.master.Sex,
					dto.master.Mind,
					dto.master.Description,
					dto.master.Get
				);

				if (span()) {
					yield return null;
				}
			}
		}
		// スキル情報のマスター情報
		if (skill.Count > 0) {
			for (int i = 0, iMax = skill.Count;i < iMax;i++) {
				// Skills were filtered for a non-null Id when collected, so each entry here can be
				// bound directly.
				this.Execute(
					" replace into mst_skill(id, name, description)" +
					"  values (?, ?, ?)" +
					"  ; ",
					skill[i].Id,
					skill[i].Name,
					skill[i].Description
				);

				if (span()) {
					yield return null;
				}
			}
		}
		
		// チャレンジ情報のマスター登録
		if (this.achieve.Table.Count > 0) {
			for (int i = 0, iMax = this.achieve.Table.Count;i < iMax;i++) {
				var dto = this.achieve.Table[i];
				if (dto == null || dto.master == null) {
					continue;
				}
				
				this.Execute(
					" replace into mst_achievement(id, type, value, present_id)" +
					"  values (?, ?, ?, ?)" +
					"  ; ",
					dto.master.Id,
					dto.master.Type,
					dto.master.Value,
					dto.master.PresentId
				);

				if (span()) {
					yield return null;
				}
			}
		}

		// ヒント情報のマスター登録
		if (this.hint.Table.Count > 0) {
			for (int i = 0, iMax = this.hint.Table.Count;i < iMax;i++) {
				var dto = this.hint.Table[i];
				if (dto == null || dto.master == null) {
					continue;
				}
				
				this.Execute(
					" replace into mst_hint(id, description)" +
					"  values (?, ?)" +
					"  ; ",
					dto.master.Id,
					dto.master.Description
				);

				if (span()) {
					yield return null;
				}
			}
		}

		// チャット情報のマスター登録
		if (this.chat.Table.Count > 0) {
			for (int i = 0, iMax = this.chat.Table.Count;i < iMax;i++) {
				var dto = this.chat.Table[i];
				if (dto == null || dto.master == null) {
					continue;
				}
				
				this.Execute(
					" replace into mst_chat(id, content, int01, int02, int03)" +
					"  values (?, ?, ?, ?, ?)" +
					"  ; ",
					dto.master.Id,
					dto.master.Content,
					dto.master.Int01,
					dto.master.Int02,
					dto.master.Int03
				);

				if (span()) {
					yield return null;
				}
			}
		}

		// コレクション情報のマスター登録
		if (this.collection.Table.Count > 0) {
			for (int i = 0, iMax = this.collection.Table.Count;i < iMax;i++) {
				var dto = this.collection.Table[i];
				if (dto == null || dto.master == null) {
					continue;
				}
				
				this.Execute(
					" replace into mst_collection(id, type, value)" +
					"  values (?, ?, ?)" +
					"  ; ",
					dto.master.Id,
					dto.master.Type,
					dto.master.Value
				);

				if (span()) {
					yield return null;
				}
			}
		}

        // レベル情報のマスター登録
        if (this.level.Table.Count > 0) {
            for (int i = 0, iMax = this.level.Table.Count; i < iMax; i++) {
                var dto = this.level.Table[i];
                if (dto == null || dto.master == null) {
                    continue;
                }

                this.Execute(
                    " replace into mst_level(id, level, star, value)" +
                    "  values (?, ?, ?, ?)" +
                    "  ; ",
                    dto.master.Id,
                    dto.master.Level,
                    dto.master.Star,
                    dto.master.Value
                );

                if (span()) {
                    yield return null;
                }
            }
        }

        // // // // // // // // // // // // // // // // //
        // データベースの初期化処理

        base.StartCoroutine(base.UpdateDatabase(databaseController));
    }

    #endregion
	#region protectedメソッド：拡張

    /// <summary>
    /// Reads the single user row. If there is none, Register inserts one; otherwise the login time
    /// is stamped, a non-null login count is raised by one and the record is saved, while a null
    /// count stays null. The DAO is then reloaded so User reflects the stored row, including one
    /// just registered.
    /// </summary>
    protected override void FinishInitialize() {
		var dao = new UserDao(this);
		dao.Load();
		
		// レコードが存在しなければ登録処理を走らせる
		if (dao.Table == null || dao.Table.Count <= 0 ||
			dao.Table[0] == null || !dao.Table[0].Id.HasValue) {
            dao.Register();
        } else {
            // ユーザー情報が存在する場合は最終ログイン時間とログイン回数を記録する
            dao.FirstRecord.LoginDatetime = DateTime.Now;
            var loginCount = dao.FirstRecord.LoginCount;
            if (loginCount.HasValue) {
                dao.FirstRecord.LoginCount = loginCount.Value + 1;
            }
            dao.Update(0);
        }
		User = dao;
        User.Load();


        // ステージ情報の初期化
        var stage = new StageDao(this);
        stage.Load();
        // When no progress row is joined to the first stage, two rows are written: id 1 for stage
        // 1 and id -1 for stage -1. The table is then reloaded; ReleaseStage already reloads, so
        // this Load repeats it.
        if (stage.Table == null || stage.Table.Count <= 0 ||
            stage.Table[0] == null || stage.Table[0].table == null ||
            !stage.Table[0].table.Id.HasValue) {
            // 初プレイ時は第1ステージの情報を登録する
            stage.ReleaseStage(1, 1);
            stage.ReleaseStage(-1, -1);
            stage.Load();
		}
        Stage = stage;

        // キャラクター情報の初期化
        var chara = new CharacterDao(this);
        chara.Load();
		Character = chara;

        // チャレンジ情報の初期化
        var challe = new AchieveDao(this);
        challe.Load();
		Achieve = challe;

        // ヒント情報の初期化
        var hint = new HintDao(this);
        hint.Load();
		Hint = hint;

        // チャット情報の初期化
        var chat = new ChatDao(this);
        chat.Load();
		Chat = chat;

		// コレクション情報の初期化
		var collection = new CollectionDao(this);
		collection.Load();
		Collection = collection;

        // レベル情報の初期化
        var level = new LevelDao(this);
        level.Load();
        Level = level;

        // Runs last, after every static accessor has been assigned.
        base.FinishInitialize();
    }
    
    #endregion
	#region MonoBehaviorメソッド

    /// <summary>
    /// Saves the user record on both pausing and resuming, since the flag is not checked. Nothing
    /// is saved before User has been assigned.
    /// </summary>
    protected virtual void OnApplicationPause(bool pause) {
        if (User != null) {
            User.Update(0);
        }
    }

    protected virtual void OnApplicationQuit() {
        if (User != null) {
            User.Update(0);
        }
    }

    #endregion

	/// <summary>
	/// Runs the copy as a coroutine on this component and returns at once. Progress comes through
	/// update and completion through finish.
	/// </summary>
	public void ChangeLanguage(string countryCode, Action<int, int> update, Action finish) {
        StartCoroutine(this.ChangeLanguageThread(countryCode, update, finish));
    }

    /// <summary>
    /// Opens the other language's bundled database as a temporary source and reads its character,
    /// skill and chat rows into memory. It then deletes the source and replaces those rows in the
    /// current database, reporting progress as it goes. If the pool, asset, file path or source is
    /// missing, the coroutine ends without calling finish.
    /// </summary>
    protected IEnumerator ChangeLanguageThread(string countryCode, Action<int, int> update, Action finish) {
        if (this.databasePool == null) {
            yield break;
        }

        var database = this.databasePool.GetDatabase(countryCode);
        if (database == null) {
            yield break;
        }

        var path = this.GetDatabaseFilePath(database);
        if (string.IsNullOrEmpty(path)) {
            yield break;
        }

        yield return null;

        // The source is a separate controller, and it is closed, deleted and destroyed below once
        // its rows are read.
        var source = this.CreateDatabaseController(database, true);
        if (source == null) {
            yield break;
        }

        var current = 0;
        var max = 0;
        var spanCount = 0;
        var sql = string.Empty;

        // 言語別データベースからキャラクター情報とスキル情報を読み込む
        var character = new CharacterDao(source);
        var skill = new List<CharacterDto.Skill>();
        if (character != null) {
            character.Load();
            if (character.Table != null && character.Table.Count > 0) {
                // max counts every character row, each skill with an Id and, below, every chat
                // row. For 12 characters with 10 skills and 30 chat rows it is 52.
                max += character.Table.Count;
                for (int i = 0, iMax = character.Table.Count;i < iMax;i++) {
                    if (character.Table[i] == null || character.Table[i].skill == null ||
                        !character.Table[i].skill.Id.HasValue) {
                        continue;
                    }

                    skill.Add(character.Table[i].skill);
                    max++;
                }
            }
        }

        // 言語別データベースからチャット情報を読み込む
        var chat = new ChatDao(source);
        if (chat != null) {
            chat.Load();
            if (chat.Table != null && chat.Table.Count > 0) {
                max += chat.Table.Count;
            }
        }

        // 読み込み用のデータベースを破棄する
        if (source != null) {
            source.Close();
            source.DeleteDatabase();
            GameObjectCustom.Destroy(source.gameObject);
        }

        // Unlike the startup lambda, this one does not count. spanCount rises only when a row is
        // actually written, so skipped rows never report or yield. With UpdateSpan at 1, each
        // written row reports current against max and yields a frame.
        Func<bool> span = () => {
            if (spanCount < UpdateSpan) {
                return false;
            }

            spanCount = 0;

            if (update != null) {
                update(current, max);
            }

            return true;
        };

        yield return null;

        // キャラクター情報のマスター情報
        if (character != null && character.Table != null && character.Table.Count > 0) {
            // The statement is built once per section and reused for every row.
            sql = " replace into mst_character(id, skill_id, stamina, name, planet, sex, mind, description, get)" +
                  "  values (?, ?, ?, ?, ?, ?, ?, ?, ?)" +
                  "  ; ";
            for (int i = 0, iMax = character.Table.Count;i < iMax;i++) {
                var dto = character.Table[i];
                if (dto != null && dto.master != null) {
                    this.Execute(
                        sql,
                        dto.master.Id,
                        dto.master.SkillId,
                        dto.master.Stamina,
                        dto.master.Name,
                        dto.master.Planet,
                        dto.master.Sex,
                        dto.master.Mind,
                        dto.master.Description,
                        dto.master.Get
                    );
                    spanCount++;
                    current++;
                }

                if (span()) {
                    yield return null;
                }
            }
        }

        // スキル情報のマスター情報
        if (skill != null && skill.Count > 0) {
            sql = " replace into mst_skill(id, name, description)" +
                  "  values (?, ?, ?)" +
                  "  ; ";
            for (int i = 0, iMax = skill.Count;i < iMax;i++) {
                if (skill[i] != null && skill[i].Id.HasValue) {
                    this.Execute(
                        sql,
                        skill[i].Id,
                        skill[i].Name,
                        skill[i].Description
                    );
                    spanCount++;
                    current++;
                }

                if (span()) {
                    yield return null;
                }
            }
        }

        // チャット情報のマスター登録
        if (chat != null && chat.Table != null && chat.Table.Count > 0) {
            sql = " replace into mst_chat(id, content, int01, int02, int03)" +
                  "  values (?, ?, ?, ?, ?)" +
                  "  ; ";
            for (int i = 0, iMax = chat.Table.Count;i < iMax;i++) {
                var dto = chat.Table[i];
                if (dto != null && dto.master != null) {
                    this.Execute(
                        sql,
                        dto.master.Id,
                        dto.master.Content,
                        dto.master.Int01,
                        dto.master.Int02,
                        dto.master.Int03
                    );
                    spanCount++;
                    current++;
                }

                if (span()) {
                    yield return null;
                }
            }
        }

        // Reached only after all three sections have run, so every early exit above skips it.
        if (finish != null) {
            finish();
        }
    }
}
