// Stand-in for NGUI 3's UISprite: an atlas sprite, kept by name.
using UnityEngine;

public class UISprite : UIBasicSprite
{
	[SerializeField] protected string mSpriteName;

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}
