/*
 * Gathers static null-and-empty checks for arrays, lists, Hashtables and string dictionaries. It
 * also has builders that turn flat key, value, key, value argument lists into a Hashtable or
 * Dictionary, and List extensions that append or strip null entries. The builders and list helpers
 * run the IsNullOrEmpty checks first and return null, or the list as given, on empty input, so
 * callers must expect null rather than an empty collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Cross
{
    /// <summary>
    /// パイプ文字で繋ぐ形だと制限にかかるっぽいので
    /// オーバーロードでいろいろ持たせた
    /// </summary>
    public static class CollectionsCustom
    {

        public static bool IsNullOrEmpty<T>(T[] collection)
        {
            return collection == null || collection.Length == 0;
        }
        public static bool IsNullOrEmpty<T>(T[,] collection)
        {
            return collection == null || collection.Length == 0;
        }
        public static bool IsNullOrEmpty<T>(List<T> collection)
        {
            return collection == null || collection.Count == 0;
        }
        public static bool IsNullOrEmpty(Hashtable collection)
        {
            return collection == null || collection.Count == 0;
        }

        /// <summary>
        /// True when the array is null, the index is past its end, or the slot holds null.
        /// </summary>
        public static bool IsNullOrExist<T>(T[] collection, int index)
        {
            return collection == null || collection.Length <= index || collection[index] == null;
        }

        public static bool IsNullOrEmpty<T>(List<T> collection, int index)
        {
            return collection == null || collection.Count <= index || collection[index] == null;
        }
        /// <summary>
        /// Hashtable's indexer returns null for a missing key, so absent keys and null values both
        /// count as empty.
        /// </summary>
        public static bool IsNullOrEmpty(Hashtable collection, object index)
        {
            return collection == null || collection[index] == null;
        }

        /// <summary>
        /// ContainsKey is checked first because Dictionary's indexer throws for a missing key.
        /// </summary>
        public static bool IsNullOrEmpty(Dictionary<string, string> collection, string index)
        {
            return collection == null || !collection.ContainsKey(index) || collection[index] == null;
        }

        public static Type[] ToCollection<Type>(params Type[] type)
        {
            return type;
        }

        /// <summary>
        /// Returns null, not an empty list, when no items are given.
        /// </summary>
        public static List<Type> ToList<Type>(params Type[] type)
        {
            if (IsNullOrEmpty<Type>(type))
                return null;
            return new List<Type>(type);
        }

        /// <summary>
        /// 簡易連結リスト(ハッシュテーブル)作成
        /// </summary>
        /// <param name="obj">ハッシュテーブルのKey&Valueに代入するobject</param>
        /// <returns>ハッシュテーブル</returns>
        public static Hashtable CollectionToHashtable(params object[] obj)
        {
            if (IsNullOrEmpty<object>(obj))
                return null;

            // Capacity is half the argument count, one slot per pair; 6 arguments give room for 3
            // entries.
            Hashtable table = new Hashtable((int)(obj.Length * 0.5f));
            if (obj.Length % 2 != 0)
            {
                Debug.LogError("Hash requires an even number of arguments!");
                return null;				// Hash must be made up of key/value pairs.
            }
            int i = 0;
            // Pairs are read two at a time: obj[0] is the first key, obj[1] its value, and so on;
            // a repeated key makes Hashtable.Add throw.
            while (i < obj.Length - 1)
            {
                table.Add(obj[i], obj[i + 1]);
                i += 2;
            }
            return table;
        }

        /// <summary>
        /// 簡易連結リスト(ハッシュテーブル)作成
        /// </summary>
        /// <param name="text">ハッシュテーブルのKey&Valueに代入するString</param>
        /// <returns>ハッシュテーブル</returns>
        public static Hashtable CollectionToHashtable(params string[] text)
        {
            if (IsNullOrEmpty<string>(text))
                return null;

            Hashtable table = new Hashtable((int)(text.Length * 0.5f));
            if (text.Length % 2 != 0)
            {
                Debug.LogError("Hash requires an even number of arguments!");
                return null;				// Hash must be made up of key/value pairs.
            }
            int i = 0;
            while (i < text.Length - 1)
            {
                table.Add(text[i], text[i + 1]);
                i += 2;
            }
            return table;
        }

        /// <summary>
        /// Same pairing as the Hashtable builders, but Dictionary.Add throws on a null key as well
        /// as on a repeated one.
        /// </summary>
        public static Dictionary<string, string> CollectionToDictionary(params string[] text)
        {
            if (IsNullOrEmpty<string>(text))
                return null;

            var table = new Dictionary<string, string>();
            if (text.Length % 2 != 0)
            {
                Debug.LogError("Hash requires an even number of arguments!");
                return null;				// Hash must be made up of key/value pairs.
            }
            int i = 0;
            while (i < text.Length - 1)
            {
                table.Add(text[i], text[i + 1]);
                i += 2;
            }
            return table;
        }

        /// <summary>
        /// Adds pairs into the caller's dictionary, creating it through the ref when null. Empty
        /// input returns null and leaves table untouched, while an odd count returns null even
        /// after a null table has been replaced with a new one.
        /// </summary>
        public static Dictionary<string, string> CollectionToDictionary(
            ref Dictionary<string, string> table, params string[] text)
        {
            if (IsNullOrEmpty<string>(text))
                return null;

            if (table == null)
                table = new Dictionary<string, string>();
            if (text.Length % 2 != 0)
            {
                Debug.LogError("Hash requires an even number of arguments!");
                return null;				// Hash must be made up of key/value pairs.
            }
            int i = 0;
            while (i < text.Length - 1)
            {
                // Keys already in the caller's dictionary make Add throw, so only disjoint keys
                // can be merged.
                table.Add(text[i], text[i + 1]);
                i += 2;
            }
            return table;
        }

        /// <summary>
        /// 連結リストに連結させる
        /// </summary>
        public static List<T> AddCollection<T>(this List<T> list, T[] collection)
        {
            // With nothing to add, list is returned as given, which may be null.
            if (IsNullOrEmpty<T>(collection))
                return list;

            // A null list is replaced by a new one sized to the incoming array, so callers must
            // use the return value.
            if (list == null)
                list = new List<T>(collection.Length);

            // 最大個数分
            for (int i = 0, end = collection.Length; i < end; i++)
            {
                // ぬるっ
                if (collection[i] == null)
                    continue;

                list.Add(collection[i]);
            }
            return list;
        }

        /// <summary>
        /// リスト内のぬるっを取り除く
        /// </summary>
        public static List<T> RemoveAtNull<T>(this List<T> list)
        {
            // An empty list yields null rather than the same empty list.
            if (IsNullOrEmpty<T>(list))
                return null;

            // 最大個数分
            for (int i = list.Count - 1; i >= 0; i--)
            {
                // ぬるっがあったら消す
                if (list[i] == null)
                {
                    // Walking from the end means RemoveAt shifts only entries already visited, so
                    // no index is skipped; both nulls in [a, null, null] are removed.
                    list.RemoveAt(i);
                }
            }
            return list;
        }
    }
}
