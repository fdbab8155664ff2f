/*
 * Extends GameObject with prefab loading from Resources, delayed or immediate destruction, and
 * cloning under a chosen parent. Loading and cloning reset the copy's name to the source's, and
 * cloning also restores local scale and position after reparenting. Destroy strips an object down
 * before handing it to Unity's destroy.
 */
using System;
using UnityEngine;

namespace Cross
{
    /// <summary>
    /// ゲームオブジェクトを拡張
    /// </summary>
    public static class GameObjectCustom
    {
        /// <summary>
        /// ゲームオブジェクトを作成 (Resources配下のPrefabからGameObject作成)
        /// </summary>
        /// <param name="path">パス</param>
        /// <returns>ゲームオブジェクトを返す</returns>
        public static GameObject CreateFromResources(string path)
        {
            // path is relative to a Resources folder and has no file extension.
            UnityEngine.Object obj = Resources.Load(path);

            if (obj == null)
            {
                Debug.Log("Prefabが存在しないか、Pathが間違っています。\nPath : " + path);
                return null;
            }
            UnityEngine.Object clone = UnityEngine.Object.Instantiate(obj);

            GameObject gameObject = clone as GameObject;
            if (gameObject == null)
            {
                Debug.Log("指定されたPrefabはGameObjectではありません。");
                return null;
            }
            // Instantiate appends "(Clone)" to the name, so it is set back to the prefab's name.
            gameObject.name = obj.name;
            return gameObject;
        }

        /// <summary>
        /// 次のフレームでゲームオブジェクトを削除
        /// 負荷が高い
        /// </summary>
        public static void Destroy(this GameObject gameObject)
        {
            // Resolves to the two-argument overload in this class, not GameObject.Destroy, with
            // zero delay.
            Destroy(gameObject, 0f);
        }

        /// <summary>
        /// 指定の時間後にゲームオブジェクトを削除
        /// </summary>
        public static void Destroy(this GameObject gameObject, float time)
        {
            if (gameObject == null)
                return;

            // In the editor the object is destroyed at once, which also works outside play mode,
            // where delayed Destroy is not allowed.
            if (Application.isEditor)
            {
                GameObject.DestroyImmediate(gameObject);
                return;
            }

            // 無効化
            gameObject.SetActive(false);

            // 削除予定とわかる名前に変更
            gameObject.name = "__DestroyGameObject";
            // Detached and shrunk to zero, the object no longer follows or affects its old parent
            // while it waits out time seconds.
            gameObject.transform.parent = null;
            gameObject.transform.localScale = Vector3.zero;
            gameObject.transform.localPosition = Vector3.zero;

            // テクスチャがセットされていたら、先に取った方がいい(多分)
            if (gameObject != null && gameObject.renderer != null && gameObject.renderer.material != null)
            {
                gameObject.renderer.material.mainTexture = null;
                gameObject.renderer.material = null;
            }

            // なぜかDestroyがなくならないので
            if (Application.isEditor)
            {
                GameObject.DestroyImmediate(gameObject);
            }
            else
            {
                GameObject.Destroy(gameObject, time);
            }
        }

        /// <summary>
        /// ゲームオブジェクトを複製
        /// </summary>
        public static GameObject Clone(this GameObject gameObject)
        {
            return gameObject.Clone(null);
        }

        /// <summary>
        /// ゲームオブジェクトを複製して、親オブジェクトに引っ付ける
        /// </summary>
        public static GameObject Clone(this GameObject gameObject, Transform parent)
        {
            if (gameObject == null)
            {
                return null;
            }

            GameObject clone = GameObject.Instantiate(gameObject) as GameObject;

            // 名前統一
            clone.name = gameObject.name;

            // 親オブジェクトに引っ付ける
            if (parent == null)
            {
                // Without a parent argument the clone becomes a sibling of the source.
                clone.transform.parent = gameObject.transform.parent;
            }
            else
            {
                clone.transform.parent = parent.transform;
            }

            // スケールと座標をプレハブの持つ値に書き換える
            clone.transform.localScale = gameObject.transform.localScale;
            // Setting parent keeps the world transform and rewrites local values, so the source's
            // local scale and position are copied back afterwards; rotation stays as reparenting
            // left it.
            clone.transform.localPosition = gameObject.transform.localPosition;
            return clone;
        }
    }
}
