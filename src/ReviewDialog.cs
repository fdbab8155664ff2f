/*
 * Shows a native rating alert in Japanese or English and saves the player's answer in PlayerPrefs.
 * Show chooses the parameter set by Utility.Japanese. The alert's three buttons reach this
 * GameObject through the method names Positive, Neutral and Negative. The first opens the store
 * page and sets appRateFlg to 1, the second only sets appRateFlg, and the third stores 6 under
 * appRateSave; each one saves PlayerPrefs at once.
 */
using UnityEngine;
using Cross.Android;

public class ReviewDialog : MonoBehaviour {
	[SerializeField] private AlertDialog.Parameter japanese;
	[SerializeField] private AlertDialog.Parameter english;
	#pragma warning disable
	[SerializeField] private bool reset;
	#pragma warning restore
	private void OnValidate() {
		// Ticking reset in the inspector rebuilds both parameter sets. Title and message are kept,
		// the drawable is set to R.drawable.none and the buttons get empty labels. The flag clears
		// itself, so the rebuild runs once per tick.
		if(reset) {
			reset = false;
			// The strings Positive, Neutral and Negative must keep matching the names of the
			// private methods below.
			japanese = new AlertDialog.Parameter(R.drawable.none, japanese.Title, japanese.Message, new AlertDialog.Parameter.Button(string.Empty, this.gameObject, "Positive", string.Empty), new AlertDialog.Parameter.Button(string.Empty, this.gameObject, "Neutral", string.Empty), new AlertDialog.Parameter.Button(string.Empty, this.gameObject, "Negative", string.Empty));
			english = new AlertDialog.Parameter(R.drawable.none, english.Title, english.Message, new AlertDialog.Parameter.Button(string.Empty, this.gameObject, "Positive", string.Empty), new AlertDialog.Parameter.Button(string.Empty, this.gameObject, "Neutral", string.Empty), new AlertDialog.Parameter.Button(string.Empty, this.gameObject, "Negative", string.Empty));
		}
	}

	/// <summary>
	/// ダイアログを開きます。
	/// </summary>
	public void Show() {
		Debug.Log("Review::::");
		if(Utility.Japanese) {
			AlertDialog.Show(japanese);
		} else {
			AlertDialog.Show(english);
		}
	}

	/// <summary>
	/// １つ目のボタンクリック。
	/// </summary>
	private void Positive() {
		Application.OpenURL("market://details?id=com.obveza.puzzliens");
		PlayerPrefs.SetInt("appRateFlg",1);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// ２つ目のボタンクリック。
	/// </summary>
	private void Neutral() {
		PlayerPrefs.SetInt("appRateFlg",1);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// ３つ目のボタンクリック。
	/// </summary>
	private void Negative() {
		PlayerPrefs.SetInt("appRateSave",6);
		PlayerPrefs.Save();
	}
}
