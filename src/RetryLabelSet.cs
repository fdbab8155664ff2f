/*
 * Sets the text of the restart confirmation each time the dialog is enabled. The Japanese text
 * also mentions spending a life when StageId is positive, while the English text is the same in
 * both cases.
 */
using UnityEngine;

public class RetryLabelSet : MonoBehaviour {
	[SerializeField] private UILabel label;

	void OnEnable () {
		if(GameManager.StageId > 0) {
			if(Utility.Japanese) {
				label.text = "ライフを消費して\nステージを最初から始めますか？";

			} else {
				label.text = "Do you start the stage from the beginning?";
			}
		} else {
			if(Utility.Japanese) {
				label.text = "ステージを最初から始めますか？";
			} else {
				label.text = "Do you start the stage from the beginning?";
			}
		}
	}
}
