/*
 * Opens its stage directly through the StageSelectManager on click, without moving the map marker
 * first.
 */
using UnityEngine;

public class SpecialStageButton : MonoBehaviour
{
	[SerializeField]
	private StageSelectManager ssm;

	public int stageNumber = 1;

	private void OnClick()
	{
		ssm.OnClickStageIcon(this.stageNumber);
	}
}
