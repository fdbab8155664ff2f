/*
 * A board cell element that sets its sprite from a panel type, a value and a special kind. Any
 * special kind other than None gives a well sprite numbered by that kind, in place of the type's
 * sprite. Types other than Panel become rotating when they have a special kind and a positive
 * value. Setting SpecialType later also redraws the well only for rotating cells.
 */
using UnityEngine;

public class Panel : CellElement<Panel.Special>
{
	public enum Special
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

	[SerializeField]
	private UISprite		sprite;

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

	/// <summary>特殊な種類 (回る井戸は向きの絵も変わる)</summary>
	public override Special	SpecialType
	{
		get { return base.SpecialType; }
		set
		{
			base.SpecialType = value;
			// Only rotating wells change their picture when the kind changes. Other cells keep
			// their sprite.
			if (this.RotateFlg)
			{
				this.sprite.spriteName = "well_" + (int)value;
			}
		}
	}

	/// <summary>
	/// 初期化
	/// value: Panelは残りの枚数 それ以外は1で井戸が回転する
	/// </summary>
	public override void Initialize(int type, int value, Special special)
	{
		// The base receives value and special before the type is known.
		base.Initialize(value, special);
		this.PanelType = (Type)type;
		if (this.PanelType != Type.Panel)
		{
			// For Panel, RotateFlg is not set here, so it keeps whatever it held before. For other
			// types, for example Through with Restrict2 and value 1, it becomes true.
			this.RotateFlg = special != Special.None && value > 0;
		}

		switch (this.PanelType)
		{
			case Type.None:		this.sprite.spriteName = "cell";				break;
			case Type.Empty:	this.sprite.spriteName = string.Empty;		break;
			case Type.Hall:		this.sprite.spriteName = "hall";				break;
			// For a Panel the value is the number left, so value 3 selects "panel_3".
			case Type.Panel:	this.sprite.spriteName = "panel_" + value;	break;
			case Type.Through:	this.sprite.spriteName = "through";			break;
			case Type.Through2:	this.sprite.spriteName = "through_2";		break;
			case Type.Through3:	this.sprite.spriteName = "through_3";		break;
		}
		// 井戸
		if (special != Special.None)
		{
			// The well overrides the sprite from the switch, so Restrict2 gives "well_2" whatever
			// the type.
			this.sprite.spriteName = "well_" + (int)special;
		}
	}
}
