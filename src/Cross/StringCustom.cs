/*
 * String helpers that cut a prefix or suffix and pass null through unchanged.
 */
namespace Cross
{
    /// <summary>
    /// stringを拡張
    /// </summary>
    public static class StringCustom
    {
        /// <summary>
        /// 左からlength文字を取り出す 足りなければ全部
        /// </summary>
        public static string SubstringLeft(string text, int length)
        {
            if (text == null)
                return null;
            // For "abcdef" and length 3 this gives "abc"; a length of 6 or more returns the whole
            // text.
            return length < text.Length ? text.Substring(0, length) : text;
        }

        /// <summary>
        /// 右からlength文字を取り出す 足りなければ全部
        /// </summary>
        public static string SubstringRight(string text, int length)
        {
            if (text == null)
                return null;
            // For "abcdef" and length 2 the start index is 6 - 2 = 4, giving "ef".
            return length < text.Length ? text.Substring(text.Length - length) : text;
        }
    }
}
