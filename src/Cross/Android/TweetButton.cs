/*
 * Opens a tweet of a language-specific text when OnClick runs at play time, passing target and
 * method with the text to TwitterManager.Tweet, or shows a language-specific alert when the app
 * check fails. Set is the shared step: in play mode it copies jpText or usText into text, and in
 * the editor it rebuilds both dialog parameters.
 */
using UnityEngine;

namespace Cross.Android
{
	[ExecuteInEditMode]
	public class TweetButton : MonoBehaviour
	{
		#region Variable
		#region Serialize Field
		[SerializeField]
		protected int type;
		[SerializeField]
		protected GameObject target;
		[SerializeField]
		protected AlertDialog.Parameter jpDialog;
		[SerializeField]
		protected AlertDialog.Parameter usDialog;
		[SerializeField]
		protected bool @default = false;
		[SerializeField]
		protected string text = string.Empty;
		[SerializeField]
		protected string method = string.Empty;
		#endregion

		#region Public Field
		public string jpText = string.Empty;
		public string usText = string.Empty;
		#endregion
		#endregion

		#region Event Method
		protected void OnValidate()
		{
			// Each inspector edit clears @default and reruns Set, so editor-side edits to jpDialog
			// or usDialog are replaced by the fixed messages.
			@default = false;
			Set();
		}

		protected void Awake()
		{
			// Target defaults to this object only outside play mode, which runs here because of
			// ExecuteInEditMode.
			if(Application.isPlaying)
				return;
			if(target == null)
				target = gameObject;
		}
		#endregion

		#region Virtual Method
		protected virtual void Set()
		{
			if(Application.isPlaying)
			{
				if(Utility.Japanese)
					text = jpText;
				else
					text = usText;
			}
			else
			{
				jpDialog = new AlertDialog.Parameter(R.drawable.ic_dialog_alert,
				                                     "Twitterがインストールされていません。", string.Empty, new AlertDialog.Parameter.Button("OK"));
                usDialog = new AlertDialog.Parameter(R.drawable.ic_dialog_alert,
                                                     "Twitter is not installed.", string.Empty, new AlertDialog.Parameter.Button("OK"));
			}
		}

		private void Result(string param)
		{
            //通信をする

            TwitterService.Tweet(Utility.GenerateId, type, null, null, null);
		}

		protected virtual void OnClick()
		{
			// Set runs first so text matches the current language before tweeting.
			Set();
			if(Application.isPlaying)
			{
				if(TwitterManager.IsExistApplication)
					TwitterManager.Tweet(text, target, method);
				else if(Utility.Japanese)
				{
					if(jpDialog != null)
						AlertDialog.Show(jpDialog);
				}
				else
				{
					if(usDialog != null)
						AlertDialog.Show(usDialog);
				}
			}
		}
		#endregion
	}
}
