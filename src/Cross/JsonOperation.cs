/*
 * Runs one HTTP request through Unity's WWW and reports the outcome through lists of callbacks.
 * The constructor stores the url, the optional time limit and the first callbacks, and turns flat
 * key/value arguments into the post dictionary and a WWWForm. Start opens the request and runs
 * ConnectThread as a coroutine on the JsonManager. ConnectThread polls once per frame, sorts the
 * result into success, WWW error, non-JSON body or timeout, runs the matching callbacks, and runs
 * the finally callbacks last. GetJson parses the body on demand and caches it per requested type.
 */
using UnityEngine;

using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cross
{
	/// <summary>
	/// Json操作
	/// </summary>
	public class JsonOperation
	{
		/// <summary>
		/// 規定タイムアウト時間
		/// </summary>
		public const float DefaultTimeLimit = 30f;

		/// <summary>
		/// 処理モード
		/// </summary>
		public enum Mode
		{
			/// <summary> 無し </summary>
			None,
			/// <summary> 通信処理 </summary>
			Connect,
			/// <summary> 成功 </summary>
			Success,
			/// <summary> 失敗 </summary>
			Failure,
		}

		/// <summary>
		/// ステータス
		/// </summary>
		public enum Status
		{
			/// <summary> 保留 </summary>
			Pending,
			/// <summary> エラー </summary>
			Error,
			/// <summary> WWWエラー </summary>
			WWWError,
			/// <summary> メンテナンス </summary>
			Maintenance,
			/// <summary> サーバーエラー </summary>
			ServerError,
			/// <summary> 通信不良 </summary>
			DeficitJson,
			/// <summary> タイムアウト </summary>
			TimeOut,
		}

		/// <summary>
		/// WWWオブジェクト
		/// </summary>
		private WWW www = null;

		/// <summary>
		/// Formオブジェクト
		/// </summary>
		private WWWForm form = null;

		/// <summary>
		/// URL
		/// </summary>
		private string url = null;

		/// <summary>
		/// Post
		/// </summary>
		private Dictionary<string, object> post = null;

		/// <summary>
		/// Json
		/// </summary>
		private object json = null;

		/// <summary>
		/// 成功関数
		/// </summary>
		private List<Action<JsonOperation>> success = null;

		/// <summary>
		/// 失敗関数
		/// </summary>
		private List<Action<JsonOperation>> failure = null;

		/// <summary>
		/// 後関数
		/// </summary>
		private List<Action<JsonOperation>> @finally = null;

		/// <summary>
		/// 追加判定
		/// </summary>
		private Func<JsonOperation, bool> addJudge = null;

		/// <summary>
		/// 登録済み
		/// </summary>
		private bool isRegister = false;

		/// <summary>
		/// サーバー送信
		/// </summary>
		private object send = null;

		/// <summary>
		/// 通信マネージャ
		/// </summary>
		private JsonManager manager = null;

		/// <summary>
		/// Jsonの型
		/// </summary>
		private Type jsonType = null;

		/// <summary>
		/// 現在のモード
		/// </summary>
		public JsonOperation.Mode CurrentMode
		{
			get;
			private set;
		}

		/// <summary>
		/// 終了したか
		/// </summary>
		public bool IsComplete
		{
			get;
			// Set to false when ConnectThread begins and to true in its finally block, so it is
			// still false while success and failure callbacks run.
			private set;
		}

		/// <summary>
		/// 結果ステータス
		/// </summary>
		public JsonOperation.Status CurrentStatus
		{
			get;
			// Start resets this to Pending; ConnectThread sets WWWError, DeficitJson or TimeOut on
			// failure and leaves it unchanged on success.
			private set;
		}

		/// <summary>
		/// 時間制限
		/// </summary>
		public float? TimeLimit
		{
			get;
			// Stored exactly as passed; null means ConnectThread never times out, and
			// DefaultTimeLimit is not applied here.
			private set;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="url"></param>
		/// <param name="success"></param>
		/// <param name="failure"></param>
		/// <param name="finally"></param>
		/// <param name="parameter"></param>
		public JsonOperation(JsonManager manager, string url, float? timeLimit, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, params object[] parameter)
		{
			// On a null manager or an empty url every field stays unset, so a later Start only
			// logs and returns.
			if (manager == null)
			{
				Debug.Log("JsonManagerの参照がありません。");
				return;
			}
			else if (string.IsNullOrEmpty(url))
			{
				Debug.Log("urlが設定されていません。");
				return;
			}

			// 制限時間
			this.TimeLimit = timeLimit;

			// マネージャ
			this.manager = manager;

			// url
			this.url = url;

			// Action
			if (success != null)
			{
				// Each list is created only when its callback is given; AddAction and
				// ActionListExecute both accept a null list.
				this.success = new List<Action<JsonOperation>>();
				this.success.Add(success);
			}

			if (failure != null)
			{
				this.failure = new List<Action<JsonOperation>>();
				this.failure.Add(failure);
			}

			if (@finally != null)
			{
				this.@finally = new List<Action<JsonOperation>>();
				this.@finally.Add(@finally);
			}

			// parameter is a flat key/value sequence: ("device_id", id, "type", "3") becomes two
			// post entries and two form fields, while no parameters leave form null so Start
			// issues a GET.
			if (parameter != null && parameter.Length > 0)
			{
				DictionaryToWWWForm(ref this.form, ref post, parameter);
			}
			else
			{
				this.form = null;
			}
		}

		/// <summary>
		/// 起動
		/// </summary>
		public void Start()
		{
			if (manager == null)
			{
				Debug.Log("JsonManagerの参照がありません。");
				return;
			}

			// wwwクラス
			if (form == null)
			{
				this.www = new WWW(this.url);
			}
			else
			{
				// With a form the request is a POST; calling Start again replaces the WWW, and the
				// cached json is cleared below so GetJson cannot return the previous response's
				// object.
				this.www = new WWW(this.url, this.form);
			}

			// 消去
			this.json = null;

			// ステータス
			this.CurrentStatus = Status.Pending;
			// State is set before StartCoroutine, which runs ConnectThread up to its first yield
			// at once, so any result it records is not overwritten afterwards.
			this.CurrentMode = Mode.Connect;

			// 通信実行
			manager.StartCoroutine(ConnectThread());
		}

		/// <summary>
		/// フォームへのActionパラメータ追加
		/// </summary>
		/// <param name="parameter"></param>
		/// <returns></returns>
		private List<Action<JsonOperation>> AddAction(List<Action<JsonOperation>> list, params Action<JsonOperation>[] collection)
		{
			if (collection == null || collection.Length <= 0)
			{
				return list;
			}

			if (list == null || list.Count <= 0)
			{
				list = new List<Action<JsonOperation>>();
			}

			for (int i = 0; i < collection.Length; i++)
			{
				if (collection[i] == null)
				{
					continue;
				}

				list.Add(collection[i]);
			}

			return list;
		}

		/// <summary>
		/// フォームへのActionパラメータ追加
		/// </summary>
		/// <param name="parameter"></param>
		public void AddSuccess(params Action<JsonOperation>[] success)
		{
			// Callbacks added after Start still run if added before completion, because
			// ActionListExecute reads the field when the request finishes.
			this.success = AddAction(this.success, success);
		}

		/// <summary>
		/// フォームへのActionパラメータ追加
		/// </summary>
		/// <param name="parameter"></param>
		public void AddFailure(params Action<JsonOperation>[] failure)
		{
			this.failure = AddAction(this.failure, failure);
		}

		/// <summary>
		/// フォームへのActionパラメータ追加
		/// </summary>
		/// <param name="parameter"></param>
		public void AddFinally(params Action<JsonOperation>[] @finally)
		{
			this.@finally = AddAction(this.@finally, @finally);
		}

		/// <summary>
		/// フォームへのパラメータ追加
		/// </summary>
		/// <param name="parameter"></param>
		public void AddWWWForm(params string[] parameter)
		{
			if (parameter == null || parameter.Length <= 0)
			{
				return;
			}

			// Merges into post, replacing values of keys already present, then rebuilds the whole
			// form.
			DictionaryToWWWForm(ref this.form, ref post, parameter);
		}

		/// <summary>
		/// フォームからのパラメータ消去
		/// </summary>
		/// <param name="parameter"></param>
		public void RemoveAtWWWForm(params string[] parameter)
		{
			if (parameter == null || parameter.Length <= 0)
			{
				return;
			}

			if (post == null)
			{
				return;
			}

			for (int i = 0; i < parameter.Length; i++)
			{
				if (string.IsNullOrEmpty(parameter[i]))
				{
					continue;
				}
				else if (!post.ContainsKey(parameter[i]) || post[parameter[i]] == null)
				{
					continue;
				}

				this.post.Remove(parameter[i]);
			}

			// http作成
			this.form = new WWWForm();

			// The form is rebuilt even when every key was removed, giving an empty WWWForm rather
			// than null, so Start still takes the form branch.
			foreach (string param in post.Keys)
			{
				this.form.AddField(param, post[param].ToString());
			}
		}

		/// <summary>
		/// ディクショナリーからWWW型の作成
		/// </summary>
		/// <param name="form"></param>
		/// <param name="post"></param>
		/// <param name="parameter"></param>
		private void DictionaryToWWWForm(ref WWWForm form, ref Dictionary<string, object> post, params object[] parameter)
		{
			if (parameter == null || parameter.Length <= 0)
			{
				Debug.Log("formが設定されていません。");
				return;
			}

			if (post == null)
			{
				post = new Dictionary<string, object>();
			}

			// An odd count such as ("a", "1", "b") logs an error and adds nothing; form keeps its
			// previous value, though post has already been created.
			if (parameter.Length % 2 != 0)
			{
				Debug.LogError("Hash requires an even number of arguments!");
			}
			else
			{
				// 追加
				for (int i = 0; i < parameter.Length - 1; i += 2)
				{
					// A null value skips its pair, so it cannot clear an earlier value for that
					// key.
					if (parameter[i + 1] == null)
					{
						continue;
					}

					// A later pair overwrites an earlier one: ("type", "1", "type", "2") leaves
					// type as "2".
					post[parameter[i].ToString()] = parameter[i + 1];
				}

				// http作成
				form = new WWWForm();

				// The form is rebuilt from the whole dictionary, so fields from earlier calls are
				// kept.
				foreach (string param in post.Keys)
				{
					if (post[param] == null)
					{
						form.AddField(param, (string)null);
						continue;
					}

					form.AddField(param, post[param].ToString());
				}
			}
		}

		/// <summary>
		/// jsonか
		/// </summary>
		/// <returns></returns>
		public bool IsJson()
		{
			// Checks only that the text starts with { and ends with }; the body is not parsed
			// here, so a top-level array such as [1] returns false.
			if (www == null)
			{
				return false;
			}
			else if (string.IsNullOrEmpty(www.text))
			{
				return false;
			}
			else if (StringCustom.SubstringLeft(www.text, 1) != "{" || StringCustom.SubstringRight(www.text, 1) != "}")
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Json取得
		/// </summary>
		/// <returns></returns>
		public T GetJson<T>()
		{
			// Returns default(T) until the request has finished without a WWW error and its body
			// passes IsJson.
			if (www == null)
			{
				return default(T);
			}
			else if (!www.isDone)
			{
				return default(T);
			}
			else if (!string.IsNullOrEmpty(www.error))
			{
				return default(T);
			}
			else if (string.IsNullOrEmpty(www.text))
			{
				return default(T);
			}
			else if (!IsJson())
			{
				return default(T);
			}

			// The parsed object is cached together with its type: asking again for the same T
			// skips parsing, while a different T parses again and replaces the cache.
			if (json != null && jsonType == typeof(T))
			{
				return (T)json;
			}

			Debug.Log(www.text);

			// Jsonオブジェクト化
			try
			{
				// LitJson is called directly, so the float and long converters registered in
				// Cross.JsonMapper's static constructor are in place only once that class has been
				// used.
				json = LitJson.JsonMapper.ToObject<T>(www.text);
				jsonType = typeof(T);
			}
			catch
			{
				// A parse error is only logged; json may still hold an earlier object, which the
				// type test below then accepts or rejects.
				Debug.Log("Jsonのオブジェクト化に失敗");
				Debug.Log(www.text);
			}

			if (json is T)
			{
				return (T)json;
			}
			else
			{
				Debug.Log("Jsonキャスト失敗 : " + typeof(T).Name);
			}

			return default(T);
		}

		/// <summary>
		/// デバックログ
		/// </summary>
		public void DebugLog()
		{
			// ConnectThread calls this on every finished request, logging the url, the body or the
			// error, and each posted pair.
			if (www == null)
			{
				Debug.Log("wwwの参照がありません。");
				return;
			}

			// URL
			Debug.Log(www.url);

			// エラー
			if (string.IsNullOrEmpty(www.error))
			{
				Debug.Log(www.text);
			}
			else
			{
				Debug.Log(www.error);
			}

			if (post == null)
			{
				return;
			}

			// 送信
			foreach (var name in post.Keys)
			{
				Debug.Log(name + " : " + post[name]);
			}
		}

		/// <summary>
		/// 通信スレッド
		/// </summary>
		public IEnumerator ConnectThread()
		{
			// 開始時間
			DateTime startTime = DateTime.Now;

			// Elapsed time is wall-clock time from DateTime.Now, measured from the coroutine's
			// first step and checked once per frame.
			try
			{
				// 完了か
				IsComplete = false;

				while (www != null)
				{
					// 通信完了したら抜ける
					if (www.isDone)
					{
						DebugLog();

						// 追加判定
						if (addJudge != null && addJudge(this))
						{
							// エラーまたはjson形式なら失敗扱い
							if (!string.IsNullOrEmpty(www.error) || IsJson())
							{
								CurrentMode = Mode.Failure;
								ActionListExecute(failure);
								break;
							}
						}

						// エラー
						if (!string.IsNullOrEmpty(www.error))
						{
							// The WWW error is checked before the body shape, so an error response
							// carrying a JSON body still counts as failure.
							CurrentStatus = Status.WWWError;
							CurrentMode = Mode.Failure;
							ActionListExecute(failure);
							break;
						}
						// Json
						else if (IsJson())
						{
							// Success leaves CurrentStatus at Pending.
							CurrentMode = Mode.Success;
							ActionListExecute(success);
							break;
						}
						// 通信失敗
						else
						{
							// Finished without a WWW error, but the body does not look like a JSON
							// object.
							CurrentStatus = Status.DeficitJson;
							CurrentMode = Mode.Failure;
							Debug.Log("Jsonのデシリアライズに失敗しました・");
							ActionListExecute(failure);
							break;
						}
					}

					// タイムオーバー
					if (TimeLimit.HasValue && TimeLimit.Value <= (DateTime.Now - startTime).TotalSeconds)
					{
						// 追加判定を通過させる
						if (addJudge != null)
						{
							addJudge(this);
						}

						// Reached only on a frame where the request is not yet done, since a
						// finished request breaks earlier; with TimeLimit 30 this fires on the
						// first frame at least 30 seconds after start.
						CurrentStatus = Status.TimeOut;
						CurrentMode = Mode.Failure;
						ActionListExecute(failure);

						Debug.Log("タイムアウトしました。");
						break;
					}

					yield return null;
				}
			}
			// finallyを保証する
			finally
			{
				// 完了か
				IsComplete = true;
				// Runs after every break and also if a callback throws, so finally callbacks
				// always see IsComplete as true.
				ActionListExecute(@finally);
			}
		}

		/// <summary>
		/// アクション配列実行
		/// </summary>
		/// <param name="action"></param>
		private void ActionListExecute(List<Action<JsonOperation>> action)
		{
			if (action == null || action.Count <= 0)
			{
				return;
			}

			for (int i = 0; i < action.Count; i++)
			{
				if (action[i] == null)
				{
					continue;
				}

				// Callbacks run in insertion order, null entries skipped, each receiving this
				// operation.
				action[i](this);
			}
		}
	}
}
