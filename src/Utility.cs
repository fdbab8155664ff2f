using UnityEngine;
using System;
using System.IO;
using System.Text;

using Cross;

public class Utility : Singleton<Utility>
{
	const string DeviceIdKey = "Utility.DeviceIdKey";
	const string GenerateIdFile = "GenerateId.txt";
	
	
	public static bool Japanese
	{
		get {
			if(LanguageManager.Language == 0)
				return CountryCode.ToLower() == "jp";
			return LanguageManager.Language != Language.En;
		}
	}
	
	
	public static string AdvertisingId
	{
		get { return Cross.Android.UserData.AdvertisingId; }
	}
	
	private static string generateId = string.Empty;
	
	
	/// <summary>
	/// UUIDを保存。
	/// </summary>
	/// <value>The generate I.</value>
	public static string GenerateId
	{
		get
		{
			var  file = SaveStorageDirectory + GenerateIdFile;
			Debug.Log("GenerateId Read : " + file);
			if(File.Exists(file)){
			using(var sr = new StreamReader(file))
			{
				generateId =sr.ReadToEnd();
				sr.Close();
			}
			return generateId;
			}

			return null;
		}
		set
		{
			if (value == null)
				value = string.Empty;
			
			var file = SaveStorageDirectory + GenerateIdFile;
			Debug.Log("GenerateId Write : " + file);
			using(var fs = FileCustom.Create(file))
			{
				fs.Close();
			}

			using(var sw = new StreamWriter(file, false))
			{
				for (int i = 0, l = value.Length; i < l; ++i)
				{
					sw.Write(value[i]);
				}
				sw.Close();
			}
		}
	}
	/// <summary>
	/// デバイスIDを取得。
	/// </summary>
	/// <value>The device I.</value>
	public static string DeviceId
	{
		get
		{
			// Android
			var value = string.Empty;
			
			value = Cross.Android.UserData.DeviceId;
			if (!string.IsNullOrEmpty(value))
				return value;
			
			value = Cross.Android.UserData.MacAddress;
			if (!string.IsNullOrEmpty(value))
				return value;
			
			value = PlayerPrefs.GetString(DeviceIdKey, string.Empty);
			return value;
		}
		set
		{
			PlayerPrefs.SetString(DeviceIdKey, value);
			PlayerPrefs.Save();
		}
	}
	
	/// <summary>
	/// デバイスのOS名を取得。
	/// </summary>
	/// <value>The type of the operating system.</value>
	public static string DeviceModel
	{
		get { return Cross.Android.UserData.DeviceModel; }
	}
	
	/// <summary>
	/// ロケールの国コードを取得。
	/// </summary>
	/// <value>The country code.</value>
	public static string CountryCode
	{
		get { return Cross.Android.UserData.CountryCode; }
	}
	
	/// <summary>
	/// ロケールのSIM国コードを取得。
	/// </summary>
	/// <value>The country code sim.</value>
	public static string CountryCodeSim
	{
		get { return Cross.Android.UserData.CountryCodeSim; }
	}
	
	/// <summary>
	/// ロケールのSIM国コードを取得。
	/// </summary>
	/// <value>The country code sim or language.</value>
	public static string CountryCodeSimOrLanguage
	{
		get { return Cross.Android.UserData.CountryCodeSimOrLanguage; }
	}
	
	/// <summary>
	/// 現在のVersionCodeを取得。
	/// </summary>
	/// <value>The client version.</value>
	public static int VersionCode
	{
		get { return Cross.Android.UserData.VersionCode; }
	}
	
	/// <summary>
	/// 現在のVersionNameを取得。
	/// </summary>
	/// <value>The client version.</value>
	public static string VersionName
	{
		get { return Cross.Android.UserData.VersionName; }
	}
	
	/// <summary>
	/// ストレージディレクトリを取得。
	/// </summary>
	/// <value>The save storage directory.</value>
	public static string SaveStorageDirectory
	{
		get { return Cross.Android.UserData.SaveStorageDirectory; }
	}
}
