/*
 * Extension methods that set or add to one coordinate of a Transform's local or world position.
 * Each one reads the position, edits it, and writes it back.
 */
using UnityEngine;

namespace Cross
{
    /// <summary>
    /// Transformを拡張
    /// </summary>
    public static class TransformCustom
    {
        /// <summary>
        /// ローカル座標を設定
        /// </summary>
        public static void SetLocalPosition(this Transform transform, float x, float y, float z)
        {
            transform.localPosition = new Vector3(x, y, z);
        }

        /// <summary>
        /// ローカル座標のXを設定
        /// </summary>
        public static void SetLocalPositionX(this Transform transform, float x)
        {
            // localPosition returns a Vector3 copy because Vector3 is a struct. Editing position.x
            // alone would not move the object, so the write-back below is required.
            var position = transform.localPosition;
            position.x = x;
            transform.localPosition = position;
        }

        /// <summary>
        /// ローカル座標のYを設定
        /// </summary>
        public static void SetLocalPositionY(this Transform transform, float y)
        {
            var position = transform.localPosition;
            position.y = y;
            transform.localPosition = position;
        }

        /// <summary>
        /// ローカル座標のXに加算
        /// </summary>
        public static void AddLocalPositionX(this Transform transform, float x)
        {
            // Adds to the current value, so calling this with 5 on an x of 10 leaves x at 15.
            var position = transform.localPosition;
            position.x += x;
            transform.localPosition = position;
        }

        /// <summary>
        /// ワールド座標のXに加算
        /// </summary>
        public static void AddPositionX(this Transform transform, float x)
        {
            // Works on the world position, which includes parent transforms, unlike the local
            // variants above.
            var position = transform.position;
            position.x += x;
            transform.position = position;
        }
    }
}
