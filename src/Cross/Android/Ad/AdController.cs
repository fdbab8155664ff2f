/*
 * Drives one native ad through a lottery, then load, show and close. Awake gives the component an
 * Id, and OnEnable registers it with AdManager and starts Play. Play asks AdManager.Judge for a
 * variant and, when the draw wins, stores the caller's callbacks and asks the Java side to load.
 * Native results come back through AdManager, which finds this controller by Id and calls the
 * matching On method. Those methods chain a successful load into show, and Finish runs the final
 * callback once and clears the stored ones.
 */
using System;
using UnityEngine;

namespace Cross.Android.Ad
{
    /// <summary>
    /// 広告を一つ表示する
    /// </summary>
    public class AdController : MonoBehaviour
    {
        /// <summary>呼び出すJavaクラス</summary>
        private const string ClassName = "com.obveza.ad.AdController";

        /// <summary>IDの通し番号</summary>
        private static int count = 0;

        /// <summary>広告の設定</summary>
        [SerializeField]
        private AdSetting setting = AdSetting.None;

        /// <summary>
        /// Set by Play together with the four callbacks below; tells OnLoadSuccess whether to
        /// request show or finish right away. The callbacks stay until Finish clears them.
        /// </summary>
        private bool show;
        private Action<bool> loadResult;
        private Action<bool> showResult;
        private Action<bool> closeResult;
        private Action<bool> @finally;

        /// <summary>ネイティブから返ってくるID</summary>
        public string Id { get; private set; }

        /// <summary>広告テーブルにあるこの広告の設定（日本以外では id+1000 があればそちら）</summary>
        public AdTable.Status Status
        {
            get { return AdManager.FindStatus((int)this.setting); }
        }

        private void Awake()
        {
            // The counter is static and pre-incremented, so numbers run 1, 2, 3 across all
            // controllers: the third controller to wake, with setting X, gets "X_3". Awake runs
            // before OnEnable, so the Id exists before registration.
            this.Id = this.setting + "_" + (++count);
        }

        public virtual void Play()
        {
            // Default run: draw, load and show, with no callbacks.
            this.Play(true, true, null, null, null, null, null);
        }

        /// <summary>
        /// 広告テーブルで抽選し、当たればネイティブで読み込んで表示する
        /// </summary>
        public virtual void Play(bool load, bool show, Action<bool> judgeResult, Action<bool> loadResult, Action<bool> showResult, Action<bool> closeResult, Action<bool> @finally)
        {
            // Judge calls back synchronously with the drawn variant and the table entry; only the
            // variant is used here.
            AdManager.Judge(this.setting, (int variant, AdTable.Status status) =>
            {
                if (judgeResult != null) judgeResult(variant > 0);
                // A losing draw (variant 0) or a draw-only call with load false ends here. Finally
                // gets whether the draw won, and no callbacks are kept.
                if (variant <= 0 || !load)
                {
                    if (@finally != null) @finally(variant > 0);
                    return;
                }
                // Storing replaces the callbacks of any earlier Play whose native result has not
                // arrived yet.
                this.show = show;
                this.loadResult = loadResult;
                this.showResult = showResult;
                this.closeResult = closeResult;
                this.@finally = @finally;
                // The native results for this load come back tagged with this.Id.
                this.Call("load", this.Id, (int)this.setting, variant);
            });
        }

        protected virtual void OnEnable()
        {
            AdManager.RegisterAdController(this);
            // Every enable, including a re-enable, starts a full Play. Registering twice adds no
            // duplicate.
            this.Play();
        }

        public void Close()
        {
            this.Call("close", this.Id);
        }

        /// <summary>
        /// ネイティブを呼ぶ 結果はAdManagerのGameObjectにIDつきで返ってくる
        /// </summary>
        private void Call(string method, params object[] args)
        {
            // Without an AdManager nothing is sent and no result will come back, so a stored
            // finally callback then never runs.
            if (AdManager.GameObject == null) return;
            // The AdManager GameObject's name goes first so results can be routed back;
            // Call("close", Id) passes [name, Id].
            object[] all = new object[args.Length + 1];
            all[0] = AdManager.GameObject.name;
            args.CopyTo(all, 1);
            // Any exception from the Java call is discarded, so a failed call produces no callback
            // at all.
            try
            {
                new AndroidJavaClass(ClassName).CallStatic(method, all);
            }
            catch
            {
            }
        }

        private void Finish(bool result)
        {
            // The callbacks are cleared before f runs, so if f starts a new Play, the callbacks it
            // stores are not wiped.
            Action<bool> f = this.@finally;
            this.loadResult = this.showResult = this.closeResult = this.@finally = null;
            if (f != null) f(result);
        }

        #region ネイティブからのコールバック
        /// <summary>
        /// These native events are received through AdManager but need no action here.
        /// </summary>
        public void OnLoadStart()
        {
        }

        public void OnLoadSuccess()
        {
            if (this.loadResult != null) this.loadResult(true);
            // With show requested, Finish waits for close success or show failure.
            if (this.show) this.Call("show", this.Id);
            else this.Finish(true);
        }

        public void OnLoadFailure()
        {
            if (this.loadResult != null) this.loadResult(false);
            this.Finish(false);
        }

        public void OnShowStart()
        {
        }

        public void OnShowSuccess()
        {
            // A shown ad does not finish here; Finish(true) follows on close success.
            if (this.showResult != null) this.showResult(true);
        }

        public void OnShowFailure()
        {
            if (this.showResult != null) this.showResult(false);
            this.Finish(false);
        }

        public void OnCloseStart()
        {
        }

        public void OnCloseSuccess()
        {
            if (this.closeResult != null) this.closeResult(true);
            this.Finish(true);
        }

        public void OnCloseFailure()
        {
            // A failed close keeps the callbacks, so finally has not run yet and a later close
            // success can still finish.
            if (this.closeResult != null) this.closeResult(false);
        }

        public void OnClickAd()
        {
        }

        public void OnLeaveApplication()
        {
        }

        public void OnReturnFromAd()
        {
        }
        #endregion
    }
}
