/*
 * Shows one of three help pages as tabs. Each Push method activates its page, hides the other two,
 * raises its own button to depth top (39) and lowers the other buttons to bottom (-2). The button
 * depths therefore record which tab is selected. Update hides every page while the dialog's scale
 * is not one, and shows the selected page again once it is.
 */
using UnityEngine;

public class HelpDialog : MonoBehaviour
{
	[SerializeField]
	GameObject howToPlayObject;
	[SerializeField]
	GameObject gimmickObject;
	[SerializeField]
	GameObject clearConditionObject;
	[SerializeField]
	UISprite howToPlayButton;
	[SerializeField]
	UISprite gimmickButton;
	[SerializeField]
	UISprite clearConditionButton;

	int top = 39;
	int bottom = -2;

	public void HowToPlayPush()
	{
		howToPlayObject.SetActive(true);
		gimmickObject.SetActive(false);
		clearConditionObject.SetActive(false);
		howToPlayButton.depth = top;
		gimmickButton.depth = bottom;
		clearConditionButton.depth = bottom;
	}

	public void GimmickPush()
	{
		howToPlayObject.SetActive(false);
		gimmickObject.SetActive(true);
		clearConditionObject.SetActive(false);
		howToPlayButton.depth = bottom;
		gimmickButton.depth = top;
		clearConditionButton.depth = bottom;
	}

	public void ClearConditionPush()
	{
		howToPlayObject.SetActive(false);
		gimmickObject.SetActive(false);
		clearConditionObject.SetActive(true);
		howToPlayButton.depth = bottom;
		gimmickButton.depth = bottom;
		clearConditionButton.depth = top;
	}

	void Update()
	{
		// A scale other than (1,1,1) is treated as the dialog being closed or still animating.
		// After this check, pages are only ever activated, never hidden.
		if(gameObject.transform.localScale != new Vector3(1, 1, 1))
		{
			howToPlayObject.SetActive(false);
			gimmickObject.SetActive(false);
			clearConditionObject.SetActive(false);

			return;
		}

		if(howToPlayButton.depth == top)
		{
			howToPlayObject.SetActive(true);
		}
		if(gimmickButton.depth == top)
		{
			gimmickObject.SetActive(true);
		}
		if(clearConditionButton.depth == top)
		{
			clearConditionObject.SetActive(true);
		}
	}
}
