/*
 * Shows or hides the loading overlay through the registered singleton. It does nothing while there
 * is no instance or no view.
 */
using UnityEngine;

/// <summary>
/// 読み込み中の表示
/// </summary>
public class Loading : Cross.Singleton<Loading>
{
	/// <summary>読み込み中に画面を覆うもの</summary>
	[SerializeField]
	private GameObject view;

	public static void On()
	{
		// Returns quietly when no Loading is in the scene or its view is unassigned.
		if (Instance == null || Instance.view == null) return;
		Instance.view.SetActive(true);
	}

	/// <summary>
	/// 呼び出し元の形の引数を受ける（表示は On() と同じ）
	/// </summary>
	public static void On(bool first, bool second, object option)
	{
		On();
	}

	public static void Off()
	{
		if (Instance == null || Instance.view == null) return;
		Instance.view.SetActive(false);
	}
}
