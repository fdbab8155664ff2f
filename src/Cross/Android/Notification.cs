/*
 * Schedules and cancels local notifications through a Java class, choosing a Japanese or English
 * list of Parameter entries by Utility.CountryCode. The Use flag is stored in PlayerPrefs. When it
 * is on, the list is scheduled whenever the app pauses or quits; pause, resume and quit first
 * cancel what was scheduled, and start does so when Use is on. Each entry's delay text and unit
 * are turned into an absolute millisecond time by Init just before it is sent. Native calls are
 * skipped when the Java object cannot be created.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Cross.Android {

    public class Notification : AndroidBase<Notification> {

        /// <summary> 呼び出すJavaパッケージ </summary>
        protected override string ClassName { get { return "com.obveza.notification.Notification"; } }

        /// <summary> Android標準プレイヤーデータ </summary>
        public const string UseKey = "Notification.UseKey";

        /// <summary>
        /// Milliseconds since the Unix epoch in UTC, the scale that Java's System.currentTimeMillis
        /// uses, so the times sent to the Java side line up with its clock.
        /// </summary>
        private static long CurrentTimeMillis { get { return (long)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds; } }

        /// <summary> 通知のパラメータ（日本語） </summary>
        [SerializeField] List<Parameter> jpParameter;

        /// <summary> 通知のパラメータ（英語） </summary>
        [SerializeField] List<Parameter> usParameter;

        /// <summary>
        /// Default for Use when nothing has been saved to PlayerPrefs yet.
        /// </summary>
        [SerializeField] bool use = true;

        public static bool Use {
            get {
                if (Instance == null) return false;

                // The saved value overrides the serialized field and is copied back into it, so
                // the field only matters before the first save.
                Instance.use = PlayerPrefs.GetInt(UseKey, Instance.use ? 1 : 0) == 1;

                return Instance.use;
            }
            set {
                // Schedules or cancels right away, before the choice is saved. With no instance,
                // nothing is scheduled or cancelled, but the choice is still stored.
                if (value) SetNotification();
                else CancelNotification();
                PlayerPrefs.SetInt(UseKey, value ? 1 : 0);
                PlayerPrefs.Save();
                if (Instance != null) Instance.use = value;
            }
        }
        void Start() {
            // Clears schedules left from the previous session when notifications are on; they are
            // set again on pause or quit.
            if (Use) CancelNotification();
        }

        void OnApplicationPause(bool pause) {
            // Cancels on both pause and resume, so a resume clears entries set at pause, and a
            // pause replaces earlier entries rather than adding to them; only the pausing call
            // reschedules.
            CancelNotification();
            if ( Use && pause) SetNotification();
        }

        void OnApplicationQuit() {
            CancelNotification();
            if (Use) SetNotification();
        }

        #region 【スケジュールのセットアップ】

        /// <summary>
        /// スケジュールプッシュの情報を更新します。
        /// 実行する場合はONを明示的に指定しないと実行されません。
        /// </summary>
        static void SetNotification() {
            #region 【エラー処理】

            if (Instance == null) return;

            #endregion

            // Selects jpParameter when Utility.CountryCode equals the name of CountryCode.JP,
            // otherwise usParameter. CancelNotification uses the same rule, so it cancels the ids
            // this method set.
            var sched = Utility.CountryCode == CountryCode.JP.ToString() ? Instance.jpParameter : Instance.usParameter;

            #region 【エラー処理】
            
            if (sched == null || sched.Count <= 0) return;
            
            #endregion

            for (int i = 0, n = sched.Count; i < n; i++) {
                if (sched[i] == null) continue;
                var parameter = sched[i];
                // Init recomputes when and time from the current clock, so each scheduling
                // measures the delay from now rather than from an earlier call.
                parameter.Init();
                SetNotificationSchedule(parameter.id, parameter.ticker, parameter.title, parameter.text, parameter.when, parameter.time);
            }
        }

        /// <summary>
        /// スケジュールプッシュをキャンセルします。
        /// </summary>
        static void CancelNotification() {
            #region 【エラー処理】

            if (Instance == null) return;

            #endregion

            // Clears displayed notifications first, then unregisters each scheduled id from the
            // selected list, skipping null entries.
            CancelNotificationAll();
            var sched = Utility.CountryCode == CountryCode.JP.ToString() ? Instance.jpParameter : Instance.usParameter;

            #region 【エラー処理】

            if (sched == null || sched.Count <= 0) return;
            
            #endregion

            for (int i = 0, n = sched.Count; i < n; i++) {
                if (sched[i] == null) continue;
                var parameter = sched[i];
                CancelNotificationSchedule(parameter.id);
            }
        }

        #endregion

        #region 【スケジュールのセットアップ】

        /// <summary>
        /// スケジュールプッシュを設定します。
        /// 再起動・時間変更に対応しています。
        /// </summary>
        /// <param name="parameter"> 通知情報 </param>
        /// <returns> なし </returns>
        public static void SetNotificationSchedule(Parameter parameter) {

            #region 【エラー処理】

            if (parameter == null) return;

            #endregion

            // Sends the entry's stored when and time as they are, without calling Init, so the
            // caller must have set them.
            SetNotificationSchedule(parameter.id, parameter.ticker, parameter.title, parameter.text, parameter.when, parameter.time);
        }

        /// <summary>
        /// スケジュールプッシュを設定します。
        /// 再起動・時間変更に対応しています。
        /// </summary>
        /// <param name="id"> 通知ID </param>
        /// <param name="ticker"> ティッカー </param>
        /// <param name="title"> タイトル </param>
        /// <param name="text"> テキスト </param>
        /// <param name="delay"> 実行時刻 </param>
        /// <returns> なし </returns>
        public static void SetNotificationSchedule(int id, string ticker, string title, string text, long delay) {
            // Converts a relative delay into an absolute time used for both when and time; for
            // example, a delay of 60000 schedules the notification one minute from now.
            var time = CurrentTimeMillis + delay;
            SetNotificationSchedule(id, ticker, title, text, time, time);
        }

        /// <summary>
        /// スケジュールプッシュを設定します。
        /// 再起動・時間変更に対応しています。
        /// </summary>
        /// <param name="id"> 通知ID </param>
        /// <param name="ticker"> ティッカー </param>
        /// <param name="title"> タイトル </param>
        /// <param name="text"> テキスト </param>
        /// <param name="when"> 実行時刻 </param>
        /// <param name="time"> 登録時間 </param>
        /// /// <returns> なし </returns>
        public static void SetNotificationSchedule(int id, string ticker, string title, string text, long when, long time) {
            #region 【対応機種】

            // Returns without a native call when the Java object cannot be created. Call repeats
            // the same check and also swallows Java exceptions.
            if (!ExistAndroidJavaObject || Skip) return;

            #endregion

            Call("setNotificationSchedule", id, ticker, title, text, when, time);
        }

        #endregion

        /// <summary>
        /// 表示している通知を全て消します。
        /// </summary>
        /// <returns> なし </returns>
        public static void CancelNotificationAll() {
            #region 【対応機種】

            if (!ExistAndroidJavaObject || Skip) return;

            #endregion

            Call("cancelNotificationAll");
        }

        /// <summary>
        /// 表示している通知の中から指定したIDの物を消します。
        /// </summary>
        /// <param name="id"> 通知ID </param>
        /// <returns> なし </returns>
        public static void CancelNotification(int id) {
            #region 【対応機種】

            if (!ExistAndroidJavaObject || Skip) return;

            #endregion

            Call("cancelNotification", id);
        }

        /// <summary>
        /// スケジュールプッシュを解除します。
        /// </summary>
        /// <param name="id"> 通知ID </param>
        /// /// <returns> なし </returns>
        public static void CancelNotificationSchedule(int id) {
            #region 【対応機種】

            if (!ExistAndroidJavaObject || Skip) return;

            #endregion

            Call("cancelNotificationSchedule", id);
        }

        #region 【内部構造 - Parameter】

        [System.Serializable]
        public class Parameter {

            /// <summary> 通知ID </summary>
            public int id;

            /// <summary> ティッカー </summary>
            public string ticker;

            /// <summary> タイトル </summary>
            public string title;

            /// <summary> テキスト </summary>
            public string text;

            /// <summary> 実行予定時刻 </summary>
            public string delay;
            /// <summary>
            /// The unit in which Init reads the delay text.
            /// </summary>
            public DelayType delayType;

            /// <summary> 実行予定時刻 </summary>
            public long when;

            /// <summary> 発行指定時刻 </summary>
            public long time;

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="id"> 通知ID </param>
            /// <param name="ticker"> ティッカー </param>
            /// <param name="title"> タイトル </param>
            /// <param name="text"> テキスト </param>
            /// <param name="delay"> 実行時刻 </param>
            public Parameter(int id, string ticker, string title, string text, long delay) {
                this.id = id;
                this.ticker = ticker;
                this.title = title;
                this.text = text;
                // The same conversion as the static overload: a relative delay in milliseconds
                // becomes an absolute time stored in both fields.
                var time = CurrentTimeMillis + delay;
                this.when = time;
                this.time = time;
            }

            public Parameter(int id, string ticker, string title, string text, long when, long time) {
                this.id = id;
                this.ticker = ticker;
                this.title = title;
                this.text = text;
                this.when = when;
                this.time = time;
            }

            /// <summary>
            /// 値を文字列から変換します。
            /// フィールド変数が設定されていなければ何もしません。
            /// </summary>
            public void Init() {
                long ms = 0;
                // A null, empty or non-numeric delay leaves when and time untouched, so their
                // serialized or constructor values are what gets scheduled.
                if (!long.TryParse(delay, out ms)) return;

                // Scales the count to milliseconds, with a month taken as 30 days and a year as
                // 365. For example, "2" with Hour gives 2 × 3,600,000 = 7,200,000 ms. The
                // arithmetic is done in long because ms is long.
                switch (delayType) {
                case DelayType.Second:
                    ms = ms * 1000;
                    break;
                case DelayType.Minute:
                    ms = ms * 1000 * 60;
                    break;
                case DelayType.Hour:
                    ms = ms * 1000 * 60 * 60;
                    break;
                case DelayType.Day:
                    ms = ms * 1000 * 60 * 60 * 24;
                    break;
                case DelayType.Week:
                    ms = ms * 1000 * 60 * 60 * 24 * 7;
                    break;
                case DelayType.Month:
                    ms = ms * 1000 * 60 * 60 * 24 * 30;
                    break;
                case DelayType.Year:
                    ms = ms * 1000 * 60 * 60 * 24 * 365;
                    break;
                }
                var time = CurrentTimeMillis + ms;
                this.when = time;
                this.time = time;
            }

            public enum DelayType {
                Second,
                Minute,
                Hour,
                Day,
                Week,
                Month,
                Year
            }
        }

        #endregion
    }
}
