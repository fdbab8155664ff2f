/*
 * Toggles the Facebook login state on click and shows the objects in loginActiveOffList only while
 * logged out. OnEnable registers Switch with the manager for init, login and logout completion,
 * then runs it once so visibility matches the current state. When SetActive completes, Callback
 * refreshes visibility. Only if the user is then logged in does it invoke the handlers in the
 * static callbackList, which all instances share.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Cross
{
	public class FacebookLoginButton : MonoBehaviour 
	{
		private static List<System.Action<FBResult>> callbackList;
		public List<GameObject> loginActiveOffList;

		void OnEnable()
		{
			FacebookManager.InitCompleteExecuteAndRegister(Switch);
			FacebookManager.LoginCompleteRegister((FBResult fbr)=>
			{
				Switch();
			});
			FacebookManager.LogoutCompleteRegister(Switch);
			Switch();
		}
		
		void OnClick()
		{
			// Passes the opposite of the current login state, with Callback to run on completion.
			FacebookManager.SetActive(!FB.IsLoggedIn, Callback);
		}
		
		protected void Switch()
		{
			if(loginActiveOffList == null || loginActiveOffList.Count <= 0) return;
			
			for(int i = 0; i < loginActiveOffList.Count; ++i)
			{
				if(loginActiveOffList[i] == null) continue;
				
				loginActiveOffList[i].SetActive(!FB.IsLoggedIn);
			}
		}
		
		protected void Callback(FBResult result)
		{
			Switch();

			if(!FB.IsLoggedIn) return;

			if(callbackList != null && callbackList.Count > 0)
			{
				// Walks backwards so that RemoveAt does not shift entries that have not been
				// checked yet.
				for(int i = callbackList.Count - 1; i >= 0; --i)
				{
					if(callbackList[i] == null) callbackList.RemoveAt(i);
				}
				
				if(callbackList.Count > 0)
				{
					// imax is fixed before the loop, so handlers added during this loop are not
					// called this round. Each call is wrapped so that one throwing handler is
					// logged and the rest still run.
					for(int i = 0, imax = callbackList.Count; i < imax; ++i)
					{
						try
						{
							callbackList[i](result);
						}catch(System.Exception e)
						{
							Debug.LogError(e);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// 重複チェックしてコールバックリストに登録する
		/// </summary>
		/// <param name="callback"></param>
		public static void CallbackUniqueRegister(System.Action<FBResult> callback)
		{
			if(callback == null) return;
			
			if(callbackList == null) 
				callbackList = new List<System.Action<FBResult>>();
			
			if(callbackList.Count <= 0)
			{
				CallbackAddRegister(callback);
					
			}else
			{
				for(int i = 0, imax = callbackList.Count; i < imax; ++i)
				{
					if(callbackList[i] == null) continue;
					
					// Delegate == compares method and target, so a handler for the same method on
					// the same object counts as a duplicate.
					if(callbackList[i] == callback) return;
				}
				
				CallbackAddRegister(callback);
			}
			
		}
		
		/// <summary>
		/// コールバックリストに登録する
		/// </summary>
		/// <param name="callback"></param>
		public static void CallbackAddRegister(System.Action<FBResult> callback)
		{
			if(callback == null) return;
			
			if(callbackList == null) 
				callbackList = new List<System.Action<FBResult>>();
			
			// No duplicate check here: a handler added twice is called twice per login.
			callbackList.Add(callback);
		}
	}
}
