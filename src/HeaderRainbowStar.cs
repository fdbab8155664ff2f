/*
 * While startDialog is active, raises the panel to depth 3 and greys the button; otherwise it
 * restores depth 1 and white. The early returns skip writes that would change nothing.
 */
using UnityEngine;

public class HeaderRainbowStar : MonoBehaviour
{
	[SerializeField]
	UIPanel panel;
	[SerializeField]
	GameObject startDialog;
	[SerializeField]
	UISprite buttonSprite;

	void Update()
	{
		if(startDialog.activeSelf)
		{
			if(panel.depth == 3)
			{
				return;
			}
			panel.depth = 3;
			buttonSprite.color = new Color(0.5f, 0.5f, 0.5f);
		}
		else
		{
			if(panel.depth == 1)
			{
				return;
			}
			panel.depth = 1;
			buttonSprite.color = new Color(1f, 1f, 1f);
		}
	}
}
