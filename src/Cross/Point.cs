/*
 * An int two-dimensional coordinate that Unity can serialize, filled by constructor, by copying
 * another Point, or from a Vector2.
 */
using System;
using UnityEngine;

namespace Cross
{
    /// <summary>
    /// int型の座標
    /// </summary>
    [Serializable]
    public struct Point
    {
        public int x;
        public int y;

        public Point(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// Pointの値を設定
        /// </summary>
        /// <param name="point">point</param>
        public void Set(Point point)
        {
            this.x = point.x;
            this.y = point.y;
        }

        /// <summary>
        /// Vector2の値を切り捨てて設定
        /// </summary>
        /// <param name="vector">vector</param>
        public void Set(Vector2 vector)
        {
            // The int cast truncates toward zero, so (1.7, -1.7) becomes (1, -1), not (1, -2).
            this.x = (int)vector.x;
            this.y = (int)vector.y;
        }
    }
}
