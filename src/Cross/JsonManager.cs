using UnityEngine;

using System;

namespace Cross
{
	/// <summary>
	/// Json管理
	/// </summary>
	public class JsonManager : Singleton<JsonManager>
	{
		///********************
		///
		/// 静的メソッド
		/// 
		///********************

		/// <summary>
		/// json生成
		/// </summary>
		/// <param name="url"></param>
		/// <param name="timeLimit"></param>
		/// <param name="success"></param>
		/// <param name="failure"></param>
		/// <param name="finally"></param>
		/// <param name="parameter"></param>
		/// <returns></returns>
		public static JsonOperation Create(string url, float? timeLimit, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, params object[] parameter)
		{
			if (Singleton<JsonManager>.Instance == null)
			{
				Debug.Log("JsonManagerが見つかりませんでした。");
				return null;
			}

			return Singleton<JsonManager>.Instance.Connect(url, timeLimit, success, failure, @finally, parameter);
		}

		/// <summary>
		/// json生成
		/// </summary>
		/// <param name="url"></param>
		/// <param name="success"></param>
		/// <param name="failure"></param>
		/// <param name="finally"></param>
		/// <param name="parameter"></param>
		/// <returns></returns>
		public static JsonOperation Create(string url, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, params object[] parameter)
		{
			return Create(url, null, success, failure, @finally, parameter);
		}

		/// <summary>
		/// json生成
		/// </summary>
		/// <param name="url"></param>
		/// <param name="success"></param>
		/// <param name="parameter"></param>
		/// <returns></returns>
		public static JsonOperation Create(string url, Action<JsonOperation> success, params string[] parameter)
		{
			return Create(url, success, null, null, parameter);
		}

		/// <summary>
		/// json生成
		/// </summary>
		/// <param name="url"></param>
		/// <param name="parameter"></param>
		/// <returns></returns>
		public static JsonOperation Create(string url, params string[] parameter)
		{
			return Create(url, null, null, null, parameter);
		}

		///********************
		///
		/// メソッド
		/// 
		///********************

		/// <summary>
		/// json生成
		/// </summary>
		/// <param name="url"></param>
		/// <param name="timeLimit"></param>
		/// <param name="success"></param>
		/// <param name="failure"></param>
		/// <param name="finally"></param>
		/// <param name="parameter"></param>
		/// <returns></returns>
		public JsonOperation Connect(string url, float? timeLimit, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, params object[] parameter)
		{
			if (string.IsNullOrEmpty(url))
			{
				Debug.Log("urlが設定されていません。");
				return null;
			}

			return new JsonOperation(this, url, timeLimit, success, failure, @finally, parameter);
		}

		/// <summary>
		/// json生成
		/// </summary>
		/// <param name="url"></param>
		/// <param name="success"></param>
		/// <param name="failure"></param>
		/// <param name="finally"></param>
		/// <param name="parameter"></param>
		/// <returns></returns>
		public JsonOperation Connect(string url, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, params object[] parameter)
		{
			return Connect(url, null, success, failure, @finally, parameter);
		}

		/// <summary>
		/// json生成
		/// </summary>
		/// <param name="url"></param>
		/// <param name="success"></param>
		/// <param name="parameter"></param>
		/// <returns></returns>
		public JsonOperation Connect(string url, System.Action<JsonOperation> success, params string[] parameter)
		{
			return Connect(url, success, null, null, parameter);
		}

		/// <summary>
		/// json生成
		/// </summary>
		/// <param name="url"></param>
		/// <param name="parameter"></param>
		/// <returns></returns>
		public JsonOperation Connect(string url, params string[] parameter)
		{
			return Connect(url, null, null, null, parameter);
		}
	}
}
