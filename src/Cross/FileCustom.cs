/*
 * Opens a FileStream at a path after creating any missing parent directories, either replacing an
 * existing file or opening it as it is; the caller owns and must dispose the returned stream.
 */
using System.IO;
using UnityEngine;

namespace Cross
{
    /// <summary>
    /// ファイルを扱う
    /// </summary>
    public static class FileCustom
    {
        /// <summary>
        /// ファイルを作成
        /// </summary>
        public static FileStream Create(string path)
        {
            return Create(path, true);
        }


        /// <summary>
        /// ファイルを作成
        /// </summary>
        public static FileStream Create(string path, bool force)
        {
            // Null or empty paths give null, not an exception.
            if (string.IsNullOrEmpty(path))
                return null;

            var directoryPath = System.IO.Path.GetDirectoryName(path);
            // A bare file name has no directory part, so no directory is created.
            if (!string.IsNullOrEmpty(directoryPath) && !Directory.Exists(directoryPath))
                Directory.CreateDirectory(directoryPath);

            FileStream stream = null;
            if (File.Exists(path))
            {
                if (force)
                {
                    // With force, File.Create truncates the existing file to zero length.
                    stream = File.Create(path);
                }
                else
                {
                    // 既存のファイルを開く
                    stream = File.Open(path, FileMode.Open);
                }
            }
            else
            {
                stream = File.Create(path);
            }
            return stream;
        }
    }
}
