/*
 * Puts a stage-progress check in front of the inherited ad controller. Both Play overloads and
 * OnEnable return early without calling the base whenever JudgeStage is false.
 */
using UnityEngine;

namespace Cross.Android.Ad
{
    public class AdControllerCustom : AdController
    {
        /// <summary>
        /// ステージ制限の判断
        /// </summary>
        /// <returns>Trueのとき使う</returns>
        protected bool JudgeStage { get { return Status != null && Status.state10 <= GameManager.StageId; } }

        public override void Play()
        {
            if (!JudgeStage) return;
            base.Play();
        }

        public override void Play(bool load, bool show, System.Action<bool> judgeResult, System.Action<bool> loadResult, System.Action<bool> showResult, System.Action<bool> closeResult, System.Action<bool> @finally)
        {
            if (!JudgeStage) return;
            base.Play(load, show, judgeResult, loadResult, showResult, closeResult, @finally);
        }

        protected override void OnEnable()
        {
            if (!JudgeStage) return;
            base.OnEnable();
        }
    }
}
