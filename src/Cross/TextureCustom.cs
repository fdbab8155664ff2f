using UnityEngine;

namespace Cross
{
    /// <summary>
    /// Textureを拡張
    /// </summary>
    public static class TextureCustom
    {
        /// <summary>
        /// TextAsset から Texture2D
        /// </summary>
        /// <param name="asset">画像のbytesを格納したTextAsset</param>
        /// <param name="filterMode">filterMode</param>
        /// <returns>Texture2D</returns>
        public static Texture2D ToTexture2D(this TextAsset asset, FilterMode filterMode)
        {
            if (asset == null)
                return null;
            return asset.bytes.ToTexture2D(TextureFormat.ARGB32, filterMode);
        }
    }
}
