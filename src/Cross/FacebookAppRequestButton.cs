/*
 * On click, sends a Facebook app request with the inspector-set title and message and an empty
 * string array, then passes the result to one static handler shared by all instances.
 */
using UnityEngine;

namespace Cross
{
	public class FacebookAppRequestButton : MonoBehaviour 
	{
		[SerializeField] private string title = string.Empty;
		[SerializeField] private string message = string.Empty;

		private static System.Action<FBResult> callbackEvent = null;
		/// <summary>
		/// The setter removes the value before adding it, so assigning a handler that is subscribed
		/// once does not subscribe it again.
		/// </summary>
		public static System.Action<FBResult> CallbackEvent{ private get{ return callbackEvent; } set{ callbackEvent -= value; callbackEvent += value; } }
		
		void OnClick()
		{
			FacebookManager.AppRequest(title, message, Callback, new string[0]);
		}
		
		protected void Callback(FBResult result)
		{
			Debug.Log("AppRequestButton.Callback");

			if(callbackEvent != null) callbackEvent(result);
		}
	}
}
