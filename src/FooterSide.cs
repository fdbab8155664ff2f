/*
 * Hides the footer sprite, by setting alpha to 0, while the tutorial, game over, clear or pause
 * flag is set. Otherwise it shows the sprite in yellow at 0.7 alpha. Returning early skips
 * reassigning a colour that is already set.
 */
using UnityEngine;

public class FooterSide : MonoBehaviour {
	


	[SerializeField]
	private UISprite		sprite;
	[SerializeField]
	private CellManager		cellManager;


	void OnEnable()
	{

	}

	void Update()
	{
		if(cellManager.TutorialFlg || cellManager.GameOverFlg || cellManager.ClearFlg || cellManager.PauseFlg)
		{
			if(sprite.color == new Color(1,1,1,0))
			{
				return;
			}

			sprite.color=new Color(1,1,1,0);		

		}
		else
		{
			if(sprite.color == new Color(1,1,0,0.7f))
			{
				return;
			}

			sprite.color=new Color(1,1,0,0.7f);		
		}

	}

}
