using UnityEngine;

namespace Cross.Android.Analytics
{
    /// <summary>
    /// 画面表示の通知.
    /// </summary>
    public class AnalyticsPageView : MonoBehaviour
    {
        /// <summary>
        /// The page.
        /// </summary>
        public string page = "Title";

		/// <summary>
		/// This function is called when the object becomes enabled and active.
		/// </summary>
		private void OnEnable()
		{
			AnalyticsManager.SendScreenView( this.page );
		}
    }
}
