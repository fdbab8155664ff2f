/*
 * Keeps labels showing the player's rainbow star count, the Money field of user row 0, and spends
 * stars at fixed prices. Update calls Initialize every frame, so the row is re-read and any active
 * labels are refreshed continuously. GetRainbowStarNum and RainbowStarUse call Initialize first
 * when no row is cached yet. RainbowStarUse subtracts a price and saves row 0 through
 * MainDatabaseController, and ShopDialogOpen plays a dialog's opening animation.
 */
using UnityEngine;

public class RainbowStarControll : MonoBehaviour {
	public enum Price {
		Heart,
		Moves,
		SkillGauge
	}
	[SerializeField] private UILabel rainbowStarNumLabel;
	[SerializeField] private UILabel rainbowStarNumLabelContinue;
	[SerializeField] private Animator rainbowStarDialog;
	[SerializeField] private Animator dialogOpenAnim;
	private UserDto user;
	
	/// <summary>
	/// Amounts subtracted by RainbowStarUse: Heart and Moves cost 10 stars each, SkillGauge costs
	/// 5.
	/// </summary>
	public readonly int HeartPrice = 10;
	public readonly int MovesPrice = 10;
	public readonly int SkillGaugePrice = 5;

	public void Initialize() {
		if(MainDatabaseController.User.Table == null) { return; }
		if(MainDatabaseController.User.Table[0] == null) { return; }
		user = MainDatabaseController.User.Table[0];
		// A label is written only while it is active, and a null Money is shown as 0.
		if(rainbowStarNumLabel != null && rainbowStarNumLabel.gameObject.activeSelf) {
			int dispNum = 0;
			if(GetRainbowStarNum() != null) {
				dispNum = (int)GetRainbowStarNum();
			} else { dispNum = 0; }

			rainbowStarNumLabel.text = dispNum.ToString();
		}

		if(rainbowStarNumLabelContinue != null && rainbowStarNumLabelContinue.gameObject.activeSelf) {
			int dispNum = 0;
			if(GetRainbowStarNum() != null) {
				dispNum = (int)GetRainbowStarNum();
			} else { dispNum = 0; }
			
			rainbowStarNumLabelContinue.text = dispNum.ToString();
		}
	}

	private void Update() {
		Initialize();
	}

	public int? GetRainbowStarNum() {
		if(user == null) { Initialize(); }
		return user.Money;
	}

	public void RainbowStarUse(Price price) {
		if(user == null) { Initialize(); }
		switch(price) {
			case Price.Heart:
				user.Money -= HeartPrice;
				break;
			case Price.Moves:
				user.Money -= MovesPrice;
				break;
			case Price.SkillGauge:
				user.Money -= SkillGaugePrice;
				break;
		}
		MainDatabaseController.User.Update(0);
	}

	public void ShopDialogOpen() {
		if(rainbowStarDialog != null  &&  dialogOpenAnim != null) {
			// The controller is cleared before it is assigned, so the assignment always replaces
			// it, even with the same controller, before the dialog is shown.
			rainbowStarDialog.runtimeAnimatorController = null;
			rainbowStarDialog.runtimeAnimatorController = dialogOpenAnim.runtimeAnimatorController;
			rainbowStarDialog.gameObject.SetActive(true);
		}
	}
}
