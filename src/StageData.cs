using UnityEngine;

/// <summary>
/// Title data.
/// </summary>
public class StageData
{
	#region Constant
	
	/// <summary>
	/// 最後にクリアした番号
	/// </summary>
	const string CurrentStageKey = "StageData.CurrentStageKey";
	#endregion
	#region Source
	/// <summary>
	/// csvファイル用データ配列
	/// </summary>
	static readonly string[] Source = new string[]
	{
	};
	#endregion
	#region Cache
	/// <summary>
	/// 作品一覧にある小品の数を取得。
	/// </summary>
	/// <value>The stage count.</value>
	public static int StageCount
	{
		get
		{
			if (Source == null || Source.Length <= 0)
				return 0;
			
			return Source.Length;
		}
	}

	/// <summary>
	/// 最後にクリアした小品番号
	/// </summary>
	/// <value>The index of the range.</value>
	public static int CurrentStage
	{
		get { return PlayerPrefs.GetInt(CurrentStageKey, 1); }
		set { PlayerPrefs.SetInt(CurrentStageKey, value); PlayerPrefs.Save(); }
	}


	/// <summary>
	/// 最後にクリアした小品番号
	/// </summary>
	/// <value>The index of the range.</value>
	public static int AddCurrentStage()
	{
		var stage = CurrentStage;
		if (StageCount <= stage)
			return -1;

		stage++;
		CurrentStage = stage;
		return stage;
	}

	#endregion
	#region Resources
	/// <summary>
	/// 作品インデックス番号で小品情報を取得。
	/// </summary>
	/// <returns>指定インデックスが範囲外の場合はnull</returns>
	/// <param name="stage"></param>
	public static Stage LoadStage(int stage)
	{
		if (Source == null || stage < 1 || Source.Length < stage)
			return null;

		return StageData.Deserialize(stage, Source[stage - 1]);
	}
	#endregion

	/// <summary>
	/// シリアライズ用文字列から小品情報を生成。
	/// </summary>
	/// <returns></returns>
	/// <param name="source">Source.</param>
	public static Stage Deserialize(int index, string source)
	{
		return Deserialize(index, false, false, false, false, 0f, 0, string.Empty, source);
	}
	
	/// <summary>
	/// シリアライズ用文字列から小品情報を生成。
	/// </summary>
	/// <returns></returns>
	/// <param name="source">Source.</param>
	public static Stage Deserialize(int index, bool status, bool favorite, bool clear, bool @try, float rate
	                                , int myRate, string userName, string source)
	{
		if (string.IsNullOrEmpty(source))
			return null;
		
		var stage = new Stage();

		return stage;
	}
	
	/// <summary>
	/// 小品情報をシリアライズ用文字列へ変換
	/// </summary>
	public static string Serialize(Stage stage)
	{
		if (stage == null)
			return string.Empty;

		var text = string.Empty;
		
		return text;
	}
	
}
