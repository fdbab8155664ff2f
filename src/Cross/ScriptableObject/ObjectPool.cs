/*
 * Holds a list of assets in a ScriptableObject and looks up textures in it by name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Cross.ScriptableObject {
    // これらを使用すると、シリアライズされるオブジェクトのメモリ使用量が2倍にならずに、高価な操作（ファイルアクセス、ネットワーク操作などのディスクI / Oを含むオペレーション）のオーバーヘッドを最小化することによりパフォーマンスを向上させることができます。
    // Asset として使用できるリソースの格納

    public class ObjectPool : UnityEngine.ScriptableObject {
        /// <summary> ゲームオブジェクトのポール </summary>
        public List<Object> asset;

        /// <summary> Texture2Dのポール </summary>
        public Texture2D GetTexture2D(string name) {
            // Linear search that returns the first non-null entry with a matching name that is a
            // Texture2D, or null when none matches.
            for (int i = 0; i < asset.Count; i++) {
                if (asset[i] == null) continue;
                if (asset[i].name == name && asset[i] is Texture2D) {
                    return asset[i] as Texture2D;
                }
            }
            return null;
        }
    }
}
