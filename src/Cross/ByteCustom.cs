using UnityEngine;

namespace Cross
{
    /// <summary>
    /// byteを拡張
    /// </summary>
    public static class ByteCustom
    {
        /// <summary>
        /// byte[] から Texture2D
        /// </summary>
        /// <param name="bytes">bytes</param>
        /// <returns>Texture2D</returns>
        public static Texture2D ToTexture2D(this byte[] bytes)
        {
            return bytes.ToTexture2D(TextureFormat.ARGB32, FilterMode.Trilinear);
        }

        /// <summary>
        /// byte[] から Texture2D
        /// </summary>
        /// <param name="bytes">bytes</param>
        /// <returns>Texture2D</returns>
        public static Texture2D ToTexture2D(this byte[] bytes, TextureFormat textureFormat, FilterMode filterMode)
        {
            if (bytes == null || bytes.Length <= 0)
                return null;
            Texture2D tex = new Texture2D(1, 1, textureFormat, false);
            tex.LoadImage(bytes);
            tex.filterMode = filterMode;

            return tex;
        }
    }
}
