using UnityEngine;

namespace Cross.Android.Analytics
{
    /// <summary>
    /// Analytics button.
    /// </summary>
    public class AnalyticsButton : MonoBehaviour
    {
        /// <summary>
        /// The category.
        /// </summary>
        public string category = "Title";
        /// <summary>
        /// The action.
        /// </summary>
        public string action = "Click";
        /// <summary>
        /// The label.
        /// </summary>
        public string label = "Title_Play";

		/// <summary>
		/// This function is called when the button is clicked.
		/// </summary>
		private void OnClick()
		{
			AnalyticsManager.SendEvent( this.category, this.action, this.label );
		}
    }
}
