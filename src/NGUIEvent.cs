using UnityEngine;

/// <summary>
/// NGUIのEvent
/// </summary>
public class NGUIEvent : MonoBehaviour
{
	[SerializeField] UITweener tweener = null;

	/// <summary>
	///	GameObjectをActiveにトグルする
	/// </summary>
	public void ActiveSwitch()
	{
		if( !this )
			return;

		gameObject.SetActive( !gameObject.activeSelf );
	}

	
	/// <summary>
	///	GameObjectをActiveにする
	/// </summary>
	public void ActiveTrue()
	{
		if( !this )
			return;

		if( !gameObject.activeSelf )
			gameObject.SetActive(true);
	}


	/// <summary>
	///	GameObjectを非Activeにする
	/// </summary>
	public void ActiveFalse()
	{
		if( !this )
			return;

		if( gameObject.activeSelf )
			gameObject.SetActive(false);
	}

	/// <summary>
	/// Tweenを正方向で再生する
	/// </summary>
	public void TweenPlayForward()
	{
		if( tweener == null )
			return;

		tweener.PlayForward();
	}

	/// <summary>
	/// Tweenを逆方向で再生する
	/// </summary>
	public void TweenPlayReverse()
	{
		if( tweener == null )
			return;

		tweener.PlayReverse();
	}
}
