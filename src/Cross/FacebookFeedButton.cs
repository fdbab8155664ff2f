/*
 * Posts a Facebook feed item on click, with the link name and description taken from either the
 * Japanese or the US title and text. Set copies the chosen pair into the serialized fields on
 * validate, enable and click, so inspector edits and the current language are both picked up.
 */
using UnityEngine;

namespace Cross
{
	public class FacebookFeedButton : MonoBehaviour 
	{
		[SerializeField] protected string linkName;
		[SerializeField] protected string linkDescription;
		[SerializeField] protected string imageUrl;

		[SerializeField] protected bool errorDialog;

		public string jpTitle = string.Empty;
		public string jpText = string.Empty;
		public string usTitle = string.Empty;
		public string usText = string.Empty;

		void OnValidate()
		{
			Set();
		}
		
		void OnEnable()
		{
			Set();
		}
		
		protected void Set()
		{
			// 言語別
			if(Utility.Japanese)
			{
				linkName = jpTitle;
				linkDescription = jpText;
			}else
			{
				linkName = usTitle;
				linkDescription = usText;
			}
		}

		/// <summary>
		/// Set runs again here so the language check is current at click time. It is virtual so
		/// subclasses can change the post.
		/// </summary>
		protected virtual void OnClick()
		{
			Set();
			FacebookManager.Feed(linkName, linkDescription, imageUrl, Callback);
		}

		private void Callback(FBResult result)
		{
			Debug.Log("FacebookFeedButton.Callback");
		}
	}
}
