/*
 * Schedules a local Android notification for the moment life will be fully recovered when the app
 * pauses or quits, and cancels pending notifications on start and on resume. The Japanese
 * parameter set is used unless Utility.Japanese is false, in which case the English one is used.
 */
using UnityEngine;
using Cross.Android;

public class NotificationController : MonoBehaviour {
	
	private readonly Notification.Parameter[] Parameters = new Notification.Parameter[]{
		new Notification.Parameter(0, "体力が全回復したよ♪今すぐパズリアンズで遊ぼう！", "パズリアンズ", "体力が全回復したよ♪今すぐパズリアンズで遊ぼう！", 0),
		new Notification.Parameter(0, "Life was all recovered.", "Puzzliens", "Life was all recovered.", 0)
	};

	void Start()
	{
		this.InitNotification();
	}

	private void SetNotification()
	{
		if (Parameters == null || Parameters.Length <= 0)
		{
			return;
		}

		var param = Parameters[0];

		if (!Utility.Japanese && Parameters.Length >= 2)
		{
			param = Parameters[1];
		}

		//最初から体力が満タンならば登録しない
		if (LifeManager.RecoveryTimerRealTime == 0.0f) return;

		if (param != null && LifeSwitch.LifeNoticeSave && LifeManager.LifeNumRealTime < LifeManager.LifeMax)
		{
			//ライフ全部が回復する時間
			float time = LifeManager.LifeMax - LifeManager.LifeNumRealTime - 1;
			time *= LifeManager.OneRecoveryTime;
			time += LifeManager.RecoveryTimerRealTime;
			//ミリ秒単位に変換
			long timeLong = (long)(time * 1000);
			Notification.SetNotificationSchedule(param.id, param.ticker, param.title, param.text, timeLong);
		}
	}

	private void InitNotification()
	{
		// 登録されているローカル通知をキャンセル
		Notification.CancelNotificationAll();

		// ローカル通知予定を解除
		for (int i = 0, count = Parameters.Length; i < count; i++)
		{
			Notification.CancelNotificationSchedule(i);
		}
	}

	/**
	 * Pauseで来た制御後、ローカルPush通知予約を行ってからPause（フォアグラウンドからバックグラウンドへ切り替え）状態にさせます。
	 * Resumeで来た場合は、すでにローカルPush通知が発火してしまっている可能性があるので、ローカルPush通知予約を解除いたします。
	 */
	void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			this.SetNotification();
		}
		else
		{
			this.InitNotification();
		}
	}

	/**
	 * Pauseで来た制御を行わずアプリを終了した場合、こちらに来ます。
	 * なので、ローカルPush通知予約を行ってから、アプリを終了させます。
	 */
	void OnApplicationQuit()
	{
		this.SetNotification();
	}
}
