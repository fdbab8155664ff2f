using System;

using UnityEngine;

/// <summary>
/// 画像名定義
/// </summary>
public static class ImageName
{
    /// <summary>
    /// キャラクター関連
    /// </summary>
    public static class Character
    {
        /// <summary>画像</summary>
        public const String Image = "chara_";
        /// <summary>アイコン</summary>
        public const String Icon = "chara_icon_";
        /// <summary>アイコン無</summary>
        public const String IconEmpty = "chara_icon_empty";
    }
}
