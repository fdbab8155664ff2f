using UnityEngine;

public class Block : CellElement<Block.k>
{
	public enum k
	{
		None,				//なし
		Flag,				//旗
		Rocket,				//ロケット
	}
	public enum Type
	{
		Red			= 1,	//赤
		Blue		= 2,	//青
		Green		= 3,	//緑
		Yellow		= 4,	//黄
		Purple		= 5,	//紫
		normal		= 6,	//ステージの色からランダム
		All			= 7,	//全色
		Satelite	= 8,	//衛星
		Bomb		= 9,	//爆弾
		Increase	= 10,	//カビ
		Rock		= 11,	//岩
		Nova		= 12,	//ノヴァ
		Oct			= 13,	//宇宙人
		MosBomb		= 14,	//蚊爆弾
		Invince		= 15,	//壊れない
	}

	[SerializeField]
	public UISprite			sprite;

	/// <summary>爆弾の残りカウント表示</summary>
	public UILabel			bombLabelCopy;

	/// <summary>スラッシュの種類 0:なし 1:縦 2:右上 3:左上 4:リング</summary>
	public int				slash;
	public GameObject		slashObject;
	public int				hitPoint;
	public int				mosBomCount;
	public bool				moveAlready;
	public bool				moveFlg;
	public bool				firstFlg;
	public bool				breakFlg;
	public bool				colorChangeFlg;
	public float			changeTimer;
	public string			blockOldColor;
	public string			blockNewColor;

	public Type				BlockType
	{
		get;
		private set;
	}

	/// <summary>色番号</summary>
	public int				ColorNum
	{
		get;
		private set;
	}

	/// <summary>使用中か</summary>
	public bool				IsUse
	{
		get;
		private set;
	}

	/// <summary>
	/// つながる色か
	/// </summary>
	public static bool IsExistColor(Type type)
	{
		return false;
	}

	/// <summary>
	/// 落ちるか
	/// </summary>
	public static bool IsExistMove(Type type)
	{
		return false;
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public override void Initialize(int type, int value, k special)
	{
	}

	/// <summary>
	/// 使用状態に
	/// </summary>
	public void Use()
	{
	}

	/// <summary>
	/// ホールド中の画像にする
	/// </summary>
	public void SpriteSet(bool hold)
	{
	}

	/// <summary>
	/// セルの位置へ移動
	/// </summary>
	public void MoveCheck()
	{
	}
}
