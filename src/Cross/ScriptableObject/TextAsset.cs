/*
 * Holds a list of Unity TextAssets and turns the one with a given name into a Texture2D.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Cross.ScriptableObject
{
    /// <summary>
    /// TextAssetに格納しているリソースを取り出す
    /// </summary>
    public class TextAsset : UnityEngine.ScriptableObject
    {
        public List<UnityEngine.TextAsset> asset;

        public Texture2D GetTexture2D(string name)
        {
            for (var i = 0; i < asset.Count; i++)
            {
                if (asset[i] == null)
                    continue;

                // Names must match exactly, the first match wins, null entries are skipped, and no
                // match returns null.
                if (asset[i].name == name)
                {
                    return TextureCustom.ToTexture2D(asset[i], FilterMode.Trilinear);
                }
            }
            return null;
        }
    }
}
