/*
 * Lets code outside a MonoBehaviour run an action after the next physics step, after a delay, or
 * at the end of the current frame. It does this by starting coroutines on one shared host
 * component. The host is created on first use as a GameObject named "Coroutine" carrying
 * MonoBehaviourCustom, kept across scene loads, and rebuilt if it has been destroyed. Each public
 * method wraps the action in a coroutine that yields the matching Unity wait and then invokes it.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Cross
{
    /// <summary>
    /// MonoBehaviourの継承していない場所でCoroutineを扱えるように
    /// </summary>
	public static class CoroutineCustom
	{
		static MonoBehaviour monoBehaviour = null;
		static MonoBehaviour Target
		{
			get
			{
				// Unity's overloaded null check also catches a destroyed host, so a new one is
				// made instead of starting coroutines on a dead object.
				if (monoBehaviour == null)
				{
					GameObject gameObject = new GameObject("Coroutine");
					// Without this, loading a scene would destroy the host and stop every pending
					// action.
					GameObject.DontDestroyOnLoad(gameObject);
					monoBehaviour = gameObject.AddComponent<MonoBehaviourCustom>();
				}
				return monoBehaviour;
			}
		}

        /// <summary>
        /// FixedUpdate実行
        /// </summary>
        /// <param name="action">実行したいイベント</param>
        public static void WaitForFixedUpdate(Action action)
        {
            Target.StartCoroutine(WaitForFixedUpdateThread(action));
        }
        /// <summary>
        /// FixedUpdate実行起動コルーチン
        /// </summary>
        /// <param name="action">実行したいイベント</param>
        private static IEnumerator WaitForFixedUpdateThread(Action action)
        {
            yield return new WaitForFixedUpdate();
            // A null action is allowed; the coroutine just waits and ends.
            if (action != null)
                action();
        }

		/// <summary>
		/// 1フレーム後に実行
		/// </summary>
		/// <param name="action">実行したいイベント</param>
		public static void WaitForSeconds(Action action)
		{
			WaitForSeconds(action, 0f);
		}

		/// <summary>
		/// Seconds秒後に実行
		/// </summary>
		/// <param name="action">実行したいイベント</param>
		/// <param name="seconds">秒</param>
		public static void WaitForSeconds(Action action, float seconds)
		{
			Target.StartCoroutine(WaitForSecondsThread(action, seconds));
		}

		/// <summary>
		/// Second秒後に実行起動コルーチン
		/// </summary>
		/// <param name="action">実行したいイベント</param>
		/// <param name="seconds">秒</param>
		private static IEnumerator WaitForSecondsThread(Action action, float seconds)
		{
			yield return new WaitForSeconds(seconds);
			if (action != null)
				action();
        }

        /// <summary>
        /// 描画直後に実行
        /// </summary>
        /// <param name="action">実行したいイベント</param>
        public static void WaitForEndOfFrame(Action action)
        {
            Target.StartCoroutine(WaitForEndOfFrameThread(action));
        }

        /// <summary>
        /// 描画直後に実行
        /// </summary>
        /// <param name="action">実行したいイベント</param>
        private static IEnumerator WaitForEndOfFrameThread(Action action)
        {
            yield return new WaitForEndOfFrame();
            if (action != null)
                action();
        }
    }
}
