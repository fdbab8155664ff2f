/*
 * One board block: Initialize sets its type, colour number and hit points and picks its sprite,
 * and MoveCheck, run each frame, slides it back to its cell's centre and applies a pending colour
 * swap. The static IsExistColor and IsExistMove sort types for the board code. CellManager reads
 * and writes the public flag fields while it resolves slashes, rocks, satellites and rainbows.
 */
using UnityEngine;

public class Block : CellElement<Block.Special>
{
	public enum Special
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
	/// <summary>
	/// The block's own counter, set from value alongside the inherited HitPoint; satellites and
	/// novas count it down.
	/// </summary>
	public int				hitPoint;
	public int				mosBomCount;
	public bool				moveAlready;
	public bool				moveFlg;
	/// <summary>
	/// Set on every present block by CellManager.FirstSet and cleared when a rock acts, so a rock
	/// acts at most once per pass.
	/// </summary>
	public bool				firstFlg;
	/// <summary>
	/// Set when a satellite takes a hit and cleared each frame by CellManager.Init, so a satellite
	/// loses at most one point per frame.
	/// </summary>
	public bool				breakFlg;
	/// <summary>
	/// This flag, changeTimer and blockNewColor hold a delayed sprite swap that MoveCheck applies
	/// when the timer runs out.
	/// </summary>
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
	/// セルの位置へ戻る速さ
	/// </summary>
	private const float MoveSpeed = 600f;

	/// <summary>
	/// つながる色か
	/// </summary>
	public static bool IsExistColor(Type type)
	{
		// Types 1 to 5 and 7 pass. Type 6 is turned into a real colour in Cell.BlockInitialize
		// before a block is initialised, and 8 and up are obstacles.
		return type >= Type.Red && type <= Type.All && type != Type.normal;
	}

	/// <summary>
	/// 落ちるか
	/// </summary>
	public static bool IsExistMove(Type type)
	{
		switch (type)
		{
			case Type.Satelite:
			case Type.Increase:
			case Type.Rock:
			case Type.Nova:
			case Type.Invince:
				// These five stay where they are; every other type, bombs and aliens included,
				// returns true.
				return false;
		}
		return true;
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public override void Initialize(int type, int value, Special special)
	{
		base.Initialize(value, special);
		this.BlockType = (Type)type;
		this.hitPoint = value;
		// ColorNum is 0 for any non-colour type, so a Rock gets 0 and Green gets 3.
		this.ColorNum = IsExistColor(this.BlockType) ? type : 0;

		// A satellite's sprite follows its remaining hits (value 2 gives eisei_2), so
		// re-initialising it after a hit updates the picture.
		switch (this.BlockType)
		{
			// 衛星
			case Type.Satelite:	this.sprite.spriteName = "eisei_" + value;	break;
			// 爆弾
			case Type.Bomb:		this.sprite.spriteName = "bom_1";			break;
			// カビ
			case Type.Increase:	this.sprite.spriteName = "kabi";			break;
			// 岩
			case Type.Rock:		this.sprite.spriteName = "rock";			break;
			// ノヴァ
			case Type.Nova:		this.sprite.spriteName = "nova";			break;
			// 宇宙人
			case Type.Oct:		this.sprite.spriteName = "oct";				break;
			// 蚊爆弾
			case Type.MosBomb:
				this.mosBomCount = value;
				this.sprite.spriteName = "bom_2";
				break;
			// 壊れない
			case Type.Invince:	this.sprite.spriteName = "invince";			break;
			// 色
			default:
				if (special == Special.Flag)
				{
					this.sprite.spriteName = "flag_" + this.ColorNum;
				}
				else if (special == Special.Rocket)
				{
					this.sprite.spriteName = "rocket_" + this.ColorNum;
				}
				else
				{
					// A plain colour block shows its unheld sprite, e.g. Green becomes chara3_1.
					this.SpriteSet(false);
				}
				break;
		}

		// 爆弾の残りカウント
		if (this.bombLabelCopy != null)
		{
			// The label is given value for every block but is shown only on bombs.
			this.bombLabelCopy.text = string.Empty + value;
			this.bombLabelCopy.gameObject.SetActive(this.BlockType == Type.Bomb);
		}
	}

	/// <summary>
	/// 使用状態に
	/// </summary>
	public void Use()
	{
		this.IsUse = true;
	}

	/// <summary>
	/// ホールド中の画像にする
	/// </summary>
	public void SpriteSet(bool hold)
	{
		// Held gives chara{n}_2, otherwise chara{n}_1, with n the colour number.
		this.sprite.spriteName = "chara" + this.ColorNum + (hold ? "_2" : "_1");
	}

	/// <summary>
	/// セルの位置へ移動
	/// </summary>
	public void MoveCheck()
	{
		if (this.transform.localPosition != Vector3.zero)
		{
			// At 600 units per second, a block 30 units off takes 0.05 seconds, about three frames
			// at 60 fps.
			this.transform.localPosition = Vector3.MoveTowards(this.transform.localPosition, Vector3.zero, MoveSpeed * Time.deltaTime);
		}

		// 色変え
		if (this.colorChangeFlg)
		{
			this.changeTimer -= Time.deltaTime;
			// The swap happens on the first frame the timer reaches zero; CellManager.InitFinal
			// uses it to keep the old colour on screen for 0.5 seconds.
			if (this.changeTimer <= 0)
			{
				this.sprite.spriteName = this.blockNewColor;
				this.colorChangeFlg = false;
			}
		}
	}
}
