/*
 * A cover that sits on a cell. Initialization passes value and special to the base class and sets
 * the sprite by cover type. The rainbow type also turns on its animation object.
 */
using UnityEngine;

public class Cover : CellElement<Cover.Special>
{
	public enum Special
	{
		None,																								// なし
	}
	public enum Type
	{
		None,																								//なし
		Rainbow,			//レインボー
		UFO,				//UFO
	}

	[SerializeField]
	private UISprite		sprite;

	//レインボー用
	[SerializeField]
	public Animator			rainbowAnim;
	[SerializeField]
	public Animator			rainbowChild;

	public Type				CoverType
	{
		get;
		private set;
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public override void Initialize(int type, int value, Special special)
	{
		base.Initialize(value, special);
		// An int outside the Type range matches no case and leaves the sprite unchanged.
		CoverType = (Type)type;

		switch (CoverType)
		{
			// なし
			case Type.None:
			sprite.spriteName = "#";
			break;
			
			//レインボー
			case Type.Rainbow:
			sprite.spriteName = "#";
			rainbowAnim.gameObject.SetActive(true);
			break;

			//UFO
			case Type.UFO:
			sprite.spriteName = "#";
			break;
		}
	}
}
