/*
 * Restarts the current stage and charges one life when StageId is positive. OnClick first
 * refreshes the star label. It then either spends stamina, saves user row 0 and hands over to the
 * base button's scene change, or shows the life purchase dialog when no stamina is left. A stage
 * whose StageId is zero or less restarts at no cost.
 */
using UnityEngine;

public class RetryButton : SceneChangeButtonCustom {
	public GameObject lifeBuyDialog;
	public UILabel lifeBuyLabel;
	public Animator dialogOpenAnimator;
	public UILabel rainbowStarNumLabel;

	protected override void OnClick() {
		if(MainDatabaseController.User.Table == null) { return; }
		if(MainDatabaseController.User.Table[0] == null) { return; }
		UserDto user = MainDatabaseController.User.Table[0];

		// レインボースターを更新
		if(rainbowStarNumLabel != null) {
			rainbowStarNumLabel.text = user.Money.ToString();
		}

		// On both restart paths Initialize runs before base.OnClick. For positive stages the
		// stamina check comes first, so the scene change starts only after a life has been spent.
		if(GameManager.StageId > 0) {
			if(user.Stamina > 0) {
				UseStamina(user);
				Initialize(GameManager.StageId);
				base.OnClick();
			} else {
				lifeBuyLabel.text = "ライフポイントがありません！";
				this.OpenDialog();
			}
		} else {
			Initialize(GameManager.StageId);
			base.OnClick();
		}
	}

	private void OpenDialog() {
		// The dialog is turned off before the controller is swapped and then turned on again, so
		// the opening animation plays again on every call.
		this.lifeBuyDialog.SetActive(false);
		Animator animator = this.lifeBuyDialog.GetComponent<Animator>();
		animator.runtimeAnimatorController = this.dialogOpenAnimator.runtimeAnimatorController;
		this.lifeBuyDialog.SetActive(true);
	}

	private void UseStamina(UserDto user) {
		// ライフを-1する処理 (24h)
		if(user.Stamina > 0) {
			
			// The use time is recorded only when stamina was at LifeManager.LifeMax, so it marks
			// the first life taken from a full stock.
			if(user.Stamina == LifeManager.LifeMax) {
				user.StaminaUseDatetime = System.DateTime.Now;
			}

			user.Stamina--;
		}
		MainDatabaseController.User.Update(0);
	}
}
