/*
 * Stand-in for the Facebook SDK's namespace: its delegates, the HTTP method enum, the platform
 * interface with its iOS component and component factory, and the hidden component that runs
 * the stand-in's answers on a later frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook
{
	public delegate void InitDelegate();
	public delegate void FacebookDelegate(FBResult result);
	public delegate void HideUnityDelegate(bool isUnityShown);

	public enum HttpMethod
	{
		GET,
		POST,
	}

	public interface IFacebook
	{
	}

	public class IOSFacebook : MonoBehaviour, IFacebook
	{
	}

	public class FBComponentFactory
	{
		private const string Name = "UnityFacebookSDKPlugin";

		public static T GetComponent<T>() where T : MonoBehaviour
		{
			GameObject go = GameObject.Find(Name);
			if (go == null)
			{
				go = new GameObject(Name);
				UnityEngine.Object.DontDestroyOnLoad(go);
			}
			T component = go.GetComponent<T>();
			if (component == null)
				component = go.AddComponent<T>();
			return component;
		}
	}

	// Holds the answers and runs each one or two frames after the call, never in the frame of
	// the call, so a caller always finishes its own work before its callback comes.
	internal class FacebookLater : MonoBehaviour
	{
		private static FacebookLater runner;
		private readonly List<Action> queued = new List<Action>();
		private readonly List<Action> due = new List<Action>();

		public static void Call(Action action)
		{
			if (runner == null)
			{
				GameObject go = new GameObject("FacebookLater");
				DontDestroyOnLoad(go);
				runner = go.AddComponent<FacebookLater>();
			}
			runner.queued.Add(action);
		}

		void Update()
		{
			Action[] now = this.due.ToArray();
			this.due.Clear();
			this.due.AddRange(this.queued);
			this.queued.Clear();
			foreach (Action action in now)
				action();
		}
	}
}

// Imported by the game's Facebook code (Cross/FacebookService.cs) and nothing from it is used;
// a namespace reaches another assembly only through a type, hence this empty class.
namespace Common
{
	internal static class NamespaceMarker
	{
	}
}
