/*
 * Exposes device, locale, app-version and storage information read from static methods of a Java
 * class. Each value sits behind a property or method that returns a fixed fallback instead of
 * failing. Every query first makes sure the Java object exists, while the static call itself needs
 * the Java class, which CallStatic creates on its own. Two properties combine others: one prefers
 * the SIM country and falls back to the locale country, and one tests the locale country for
 * Japan.
 */
using System;
using Cross.Android;

namespace Cross.Android {
    public class UserData : AndroidBase<UserData> {

        /// <summary> 呼び出すJavaパッケージ </summary>
        protected override string ClassName { get { return "com.obveza.utility.UserData"; } }

        /// <summary>
        /// GoogleAdvertisingIDを返します。
        /// </summary>
        public static string AdvertisingId {
            get {
                // Needs both the Java object, checked here, and the Java class, checked inside
                // CallStatic. If the Java object cannot be created the result is an empty string;
                // if only the Java class fails, CallStatic returns null instead. The other string
                // properties below follow this pattern.
                if (!ExistAndroidJavaObject || Skip) return string.Empty;
                try {
                    // On a Java exception this returns null rather than empty, because CallStatic
                    // catches the exception first and returns default(string).
                    return CallStatic<string>("getAdvertisingId");
                } catch {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// 端末のデバイスIDを取得します。
        /// </summary>
        public static string DeviceId {
            get {
                if (!ExistAndroidJavaObject || Skip) return string.Empty;
                try {
                    return CallStatic<string>("getDeviceId");
                } catch {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// 端末のモデル名をを取得します。
        /// </summary>
        public static string DeviceModel {
            get {
                if (!ExistAndroidJavaObject || Skip) return string.Empty;
                try {
                    return CallStatic<string>("getDeviceModel");
                } catch {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// 端末のMACアドレスを取得します。
        /// </summary>
        /// <remarks>
        /// エミュレータでは取得できません。
        /// </remarks>
        public static string MacAddress {
            get {
                if (!ExistAndroidJavaObject || Skip) return string.Empty;
                try {
                    return CallStatic<string>("getMacAddress");
                } catch {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// アプリケーションの名称を取得します。
        /// </summary>
        public static string PackageName {
            get {
                if (!ExistAndroidJavaObject || Skip) return string.Empty;
                try {
                    return CallStatic<string>("getPackageName");
                } catch {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// 端末のデフォルトの言語の国コードを取得します。
        /// </summary>
        public static string CountryCode {
            get {
                if (!ExistAndroidJavaObject || Skip) return string.Empty;
                try {
                    return CallStatic<string>("getCountryCode");
                } catch {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// SIMを使用して契約している国コードを取得します。
        /// </summary>
        public static string CountryCodeSim {
            get {
                // The SIM country is read separately from the locale country, and
                // CountryCodeSimOrLanguage combines the two.
                if (!ExistAndroidJavaObject || Skip) return string.Empty;
                try {
                    return CallStatic<string>("getCountryCodeSim");
                } catch {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// SIMを使用して契約している国を返します。
        /// SIMが無しの場合は国コードをのものを返します。
        /// </summary>
        public static string CountryCodeSimOrLanguage {
            get {
                // An empty or null SIM country falls back to the locale country, so the result is
                // empty only when both lookups give nothing.
                var code = CountryCodeSim;
                return string.IsNullOrEmpty(code) ? CountryCode : code;
            }
        }

        /// <summary>
        /// アプリケーションのバージョンコードを取得します。
        /// </summary>
        public static int VersionCode {
            get {
                // -1 marks an unavailable Java object; a Java exception instead yields 0 through
                // CallStatic's default.
                if (!ExistAndroidJavaObject || Skip) return -1;
                try {
                    return CallStatic<int>("getVersionCode");
                } catch {
                    return -1;
                }
            }
        }

        /// <summary>
        /// アプリケーションのセマンティックバージョンを取得します。
        /// </summary>
        public static string VersionName {
            get {
                if (!ExistAndroidJavaObject || Skip) return string.Empty;
                try {
                    return CallStatic<string>("getVersionName");
                } catch {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// ユーザーの使用しているサムスが日本語が否か。
        /// </summary>
        public static bool IsJapanese {
            get {
                var code = CountryCode;
                // Compares the lowercased locale country with "jp"; a null or empty code counts as
                // not Japanese.
                return string.IsNullOrEmpty(code) ? false : CountryCode.ToLower() == "jp";
            }
        }

        /// <summary>
        /// 他アプリケーションがインストールされているか否か
        /// </summary>
        /// <param name="applicationName"></param>
        /// <returns></returns>
        public static bool IsExistApplicationFromApplicationName(string applicationName) {
            #region 【対応機種】

            // false covers both an unavailable Java bridge and a failed call, so it cannot tell a
            // missing app from an unreachable check.
            if (!ExistAndroidJavaObject || Skip) return false;

            #endregion

            try {
                return CallStatic<bool>("isExistApplicationFromApplicationName", applicationName);
            } catch {
                return false;
            }
        }
        /// <summary>
        /// 他アプリケーションがインストールされているか否か
        /// </summary>
        /// <param name="packageName"></param>
        /// <returns></returns>
        public static bool IsExistApplicationFromPackageName(string packageName) {
            #region 【対応機種】

            // Same rule as the application-name check, keyed by package name instead.
            if (!ExistAndroidJavaObject || Skip) return false;

            #endregion

            try {
                return CallStatic<bool>("isExistApplicationFromPackageName", packageName);
            } catch {
                return false;
            }
        }

        /// <summary>
        /// Videoストレージパスを取得します。
        /// 取得できない場合は空文字列
        /// </summary>
        public static string ExternalStorageDirectory {
            get {
                // Empty when the Java object cannot be created, and null when the Java call itself
                // throws, as with the other string lookups.
                if (!ExistAndroidJavaObject || Skip) return string.Empty;
                try {
                    return CallStatic<string>("getExternalStorageDirectory");
                } catch {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Same lookup pattern for a storage directory path; empty when the Java object is
        /// unavailable.
        /// </summary>
        public static string SaveStorageDirectory {
            get {
                if (!ExistAndroidJavaObject || Skip) return string.Empty;
                try {
                    return CallStatic<string>("getSaveStorageDirectory");
                } catch {
                    return string.Empty;
                }
            }
        }
    }
}
