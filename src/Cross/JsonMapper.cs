using UnityEngine;

using System;

namespace Cross
{
	/// <summary>
	/// Jsonマッパー
	/// </summary>
	public class JsonMapper
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		static JsonMapper()
		{
			// float登録
			LitJson.JsonMapper.RegisterExporter<float>((obj, writer) => writer.Write(System.Convert.ToDouble(obj)));
			LitJson.JsonMapper.RegisterImporter<double, float>(input => System.Convert.ToSingle(input));

			// long登録
			LitJson.JsonMapper.RegisterImporter<int, long>(input => System.Convert.ToInt64(input));
		}

		/// <summary>
		/// Json→オブジェクト
		/// </summary>
		/// <param name="json"></param>
		/// <returns></returns>
		public static T ToObject<T>(string json)
		{
			return LitJson.JsonMapper.ToObject<T>(json);
		}

		/// <summary>
		/// オブジェクト→Json
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public static string ToJson(object obj)
		{
			return LitJson.JsonMapper.ToJson(obj);
		}
	}
}
