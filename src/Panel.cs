using UnityEngine;

public class Panel : CellElement<Panel.ab>
{
	public enum ab
	{
		None,				//なし
		Restrict1,			//縦だけつながる
		Restrict2,			//右上だけつながる
		Restrict3,			//左上だけつながる
	}
	public enum Type
	{
		None		= 0,	//なし
		Empty		= 1,	//穴
		Hall		= 2,	//ブラックホール
		Panel		= 3,	//パネル
		Through		= 4,	//すり抜け
		Through2	= 5,	//すり抜け左下
		Through3	= 6,	//すり抜け右下
	}

	public Type				PanelType
	{
		get;
		private set;
	}

	/// <summary>回転する</summary>
	public bool				RotateFlg
	{
		get;
		private set;
	}

	/// <summary>回転数</summary>
	public int				rotetaQuarter;

	/// <summary>
	/// 初期化
	/// </summary>
	public override void Initialize(int type, int value, ab special)
	{
	}
}
