using UnityEngine;

public class Cover : CellElement<Cover.l>
{
	public enum l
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
	public override void Initialize(int type, int value, l special)
	{
		base.Initialize(value, special);
		var BarType = (Type)type;
		CoverType = (Type)type;

		switch (BarType)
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
