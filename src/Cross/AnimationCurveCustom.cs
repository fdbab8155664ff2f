/*
 * Plays a serialized AnimationCurve from Update, passing its value each frame to an update
 * callback and finally finish.y to a finish callback. DeltaTime holds elapsed seconds while
 * playing and is null when idle.
 */
using System;
using UnityEngine;

namespace Cross
{
    /// <summary>
    /// AnimationCurveをGCせずに対応
    /// Vector2で終了値を調整可能
    /// </summary>
	public class AnimationCurveCustom : MonoBehaviour
    {
        [SerializeField]
        protected AnimationCurve animationCurve;
        Action<float> updateEvent;
        Action<float> finishEvent;

        [SerializeField]
        protected Vector2 finish = Vector2.zero;
        public float? DeltaTime { get; private set; }

        /// <summary>
        /// 再生
        /// </summary>
        /// <param name="update">更新時のイベント</param>
        /// <param name="finish">終了時のイベント</param>
        public virtual void Play(Action<float> update, Action<float> finish)
        {
            // Calling Play again restarts from zero; update must not be null, since it runs at
            // once with the value at time 0.
            DeltaTime = 0;
            updateEvent = update;
            finishEvent = finish;

            // 初回コール
            updateEvent(animationCurve.Evaluate(0));
        }

        protected virtual void Update()
        {
            if (!DeltaTime.HasValue || animationCurve == null)
                return;

            DeltaTime += Time.deltaTime;
            float deltaTime = DeltaTime.Value;
            if (updateEvent != null)
            {
                updateEvent(animationCurve.Evaluate(deltaTime));
            }

            // finish.x is the end time: with finish (1, 0.5) the frame at 1.02 s still gets the
            // curve value at 1.02, then the finish callback gets 0.5 once, because the cleared
            // DeltaTime makes later frames return early.
            if (DeltaTime != null && finish.x <= DeltaTime.Value)
            {
                DeltaTime = null;
            }

            if (!DeltaTime.HasValue && finishEvent != null)
            {
                finishEvent(finish.y);
            }
        }
    }
}
