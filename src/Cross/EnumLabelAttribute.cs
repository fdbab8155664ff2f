/*
 * Lets enum fields carry a display label through EnumLabelAttribute and reads it back with the
 * ToLabel extension. ToLabel finds the field named by the value's ToString and takes its first
 * such attribute. ThrowIf is the chaining helper ToLabel uses to turn a missing attribute into an
 * exception.
 */
using System;
using System.Linq;
using UnityEngine;

namespace Cross
{
    /// <summary>
    /// Enumに対しての属性を付与するための属性
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    public sealed class EnumLabelAttribute : Attribute
    {
        /// <summary>
        /// ラベルを得ます。
        /// </summary>
        public string Label { get; private set; }
        /// <summary>
        /// ラベル属性作成処理
        /// </summary>
        /// <param name="label">ラベル名</param>
        public EnumLabelAttribute(string label)
        {
            Label = label;
        }
    }

    /// <summary>
    /// Enum専用拡張メソッド
    /// </summary>
    public static class Ext
    {

        /// <summary>
        /// 指定した条件が成立する場合に指定した例外を投げます。
        /// </summary>
        /// <typeparam name="T">データの型</typeparam>
        /// <param name="value">データ</param>
        /// <param name="predicate">例外が投げられるか判定する処理</param>
        /// <param name="exception">投げる例外</param>
        /// <returns>渡した値データを返します。</returns>
        public static T ThrowIf<T>(this T value, Func<T, bool> predicate, Exception exception)
        {
            // The exception object is built by the caller before this check, so it is created even
            // when nothing is thrown.
            if (predicate(value))
            {
                throw exception;
            }
            return value;
        }

        /// <summary>
        /// ラベル名を取得します
        /// </summary>
        /// <returns>ラベル名</returns>
        public static string ToLabel(this Enum value)
        {
            // A field without the attribute yields null from FirstOrDefault, which ThrowIf turns
            // into an ArgumentException before Label is read.
            return ((EnumLabelAttribute)
                value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(EnumLabelAttribute), false)
                .Cast<EnumLabelAttribute>()
                .FirstOrDefault())
                .ThrowIf(a => a == null, new ArgumentException("属性が設定されていません。"))
                .Label;
        }

    }
}
