using System;
using UnityEngine;

namespace Cross
{
    /// <summary>
    /// 1秒あたりに進む量
    /// </summary>
    [Serializable]
    public class SpeedPerTime
    {
        /// <summary>
        /// 1秒あたりに距離の何倍進むか
        /// </summary>
        [SerializeField]
        private float speed;

        /// <summary>
        /// 距離
        /// </summary>
        [SerializeField]
        private float distance;

        public SpeedPerTime(float speed, float distance)
        {
            this.speed = speed;
            this.distance = distance;
        }

        /// <summary>
        /// このフレームで進む量
        /// </summary>
        /// <returns>speed * distance * Time.deltaTime</returns>
        public float Speed()
        {
            return this.speed * this.distance * Time.deltaTime;
        }
    }
}
