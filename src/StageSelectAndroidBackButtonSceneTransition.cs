/*
 * Ignores the Android back button while the start dialog is shown; otherwise the base transition
 * runs.
 */
using UnityEngine;

public class StageSelectAndroidBackButtonSceneTransition : AndroidBackButtonSceneTransition
{
	[SerializeField] private StartDialog startDialog;
	
	protected override void Execute ()
	{
		if (startDialog != null && startDialog.gameObject.activeSelf)
		{
			return;
		}
		
		base.Execute ();
	}
}
