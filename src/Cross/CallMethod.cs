/*
 * Stores a target GameObject, a method name and a default string argument, serializable for the
 * inspector, and invokes that method on the target through Unity's SendMessage.
 */
using System;
using UnityEngine;

namespace Cross
{
    /// <summary>
    /// 指定したオブジェクトにメソッドをコールする
    /// </summary>
	[System.Serializable]
	public class CallMethod
	{
		public GameObject target;
		public string methodName;
		public string stringParam;

		public CallMethod() { }

		public CallMethod(GameObject target, string methodName)
		{
			Set(target, methodName, string.Empty);
		}

		public CallMethod(GameObject target, string methodName, string stringParam)
		{
			Set(target, methodName, stringParam);
		}

		private void Set(GameObject target, string methodName, string stringParam)
		{
			this.target = target;
			this.methodName = methodName;
			this.stringParam = stringParam;
		}

        /// <summary>
        /// メソッドをコールする
        /// </summary>
		public void Call()
		{
			Call(stringParam);
		}

        /// <summary>
        /// メソッドをコールする
        /// </summary>
        /// <param name="stringParam">パラメータ</param>
		public void Call(string stringParam)
		{
			// The object cast selects the Call(object) overload; without it this call would
			// resolve back to itself.
			Call((object)stringParam);
		}

        /// <summary>
        /// メソッドをコールする
        /// </summary>
        /// <param name="value">パラメータ</param>
		public void Call(object value)
		{
			// A missing target or method name makes the call do nothing, and DontRequireReceiver
			// keeps a missing method from logging an error.
			if (target == null || string.IsNullOrEmpty(methodName))
			{
				return;
			}
			target.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
		}
	}
}
