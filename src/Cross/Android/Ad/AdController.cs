using System;
using UnityEngine;

namespace Cross.Android.Ad
{
    /// <summary>
    /// 広告を一つ表示する
    /// </summary>
    public class AdController : MonoBehaviour
    {
        /// <summary>ネイティブから返ってくるID</summary>
        public string Id { get; private set; }

        /// <summary>広告の設定</summary>
        public AdTable.Status Status { get; private set; }

        public virtual void Play()
        {
        }

        public virtual void Play(bool load, bool show, Action<bool> judgeResult, Action<bool> loadResult, Action<bool> showResult, Action<bool> closeResult, Action<bool> @finally)
        {
        }

        protected virtual void OnEnable()
        {
        }

        public void Close()
        {
        }

        #region ネイティブからのコールバック
        public void OnLoadStart()
        {
        }

        public void OnLoadSuccess()
        {
        }

        public void OnLoadFailure()
        {
        }

        public void OnShowStart()
        {
        }

        public void OnShowSuccess()
        {
        }

        public void OnShowFailure()
        {
        }

        public void OnCloseStart()
        {
        }

        public void OnCloseSuccess()
        {
        }

        public void OnCloseFailure()
        {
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
