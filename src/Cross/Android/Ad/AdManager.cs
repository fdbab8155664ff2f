/*
 * Holds the scene-wide ad state on a singleton: inspector settings, the ad table fetched from the
 * server, a copy of it saved in PlayerPrefs, and the registry of AdController components. Start
 * loads the table. When the request yields no table, the last saved table is used instead. Judge
 * draws a weighted lottery over one table entry, and FindStatus picks that entry by id, preferring
 * id+1000 outside Japan. Native results arrive on this component's On methods with a controller Id
 * and are forwarded to the registered controller that has that Id.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Cross.Android.Ad
{
	/// <summary>
	/// Ad manager.
	/// </summary>
	public class AdManager : Singleton<AdManager>
	{
		/// <summary>
		/// The ad information.
		/// </summary>
		[System.Serializable]
		public class AdInformation
		{
			/// <summary>
			/// Each settings group is created here, so the groups are not null before the inspector
			/// values are filled in.
			/// </summary>
			public Mediation mediation = new Mediation();
			public AdMob adMob = new AdMob();
			public Nend nend = new Nend();
			public Aster aster = new Aster();
			public GameFeat gameFeat = new GameFeat();
			public DirectTap directTap = new DirectTap();
			public AppliPromotion appliPromotion = new AppliPromotion();
			public InMobi inMobi = new InMobi();

			/// <summary>
			/// Mediation.
			/// </summary>
			[System.Serializable]
			public class Mediation
			{
				public Banner banner = new Banner();
				public Interstitial interstitial = new Interstitial();

				/// <summary>
				/// Banner.
				/// </summary>
				[System.Serializable]
				public class Banner
				{
					public string adUnitId = string.Empty;
				}

				/// <summary>
				/// Interstitial.
				/// </summary>
				[System.Serializable]
				public class Interstitial
				{
					public string adUnitId = string.Empty;
				}
			}
			/// <summary>
			/// Ad mob.
			/// </summary>
			[System.Serializable]
			public class AdMob
			{
				public Interstitial interstitial = new Interstitial();
				public Dialog dialog = new Dialog();

				/// <summary>
				/// Interstitial.
				/// </summary>
				[System.Serializable]
				public class Interstitial
				{
					/// <summary>
					/// AdUnitId.
					/// </summary>
					public string adUnitId = string.Empty;
				}

				/// <summary>
				/// Used by the dialog settings below, where MediumRectangle is the default.
				/// </summary>
				public enum Size
				{
					Banner,
					MediumRectangle,
					FullBanner,
					Leaderboard,
					SmartBanner
				}

				/// <summary>
				/// Dialog.
				/// </summary>
				[System.Serializable]
				public class Dialog
				{
					/// <summary>
					/// AdUnitId.
					/// </summary>
					public string adUnitId = string.Empty;
					/// <summary>
					/// The size.
					/// </summary>
					public Size size = Size.MediumRectangle;
				}
			}
			/// <summary>
			/// Nend.
			/// </summary>
			[System.Serializable]
			public class Nend
            {
                public Banner banner = new Banner();
                public Interstitial interstitial = new Interstitial();
                public Icon icon = new Icon();
                public Dialog dialog = new Dialog();

				/// <summary>
				/// Banner.
				/// </summary>
				[System.Serializable]
				public class Banner
				{
					public string apiKey;
					public int spotID;
				}
				/// <summary>
				/// Interstitial.
				/// </summary>
				[System.Serializable]
				public class Interstitial
				{
					public string apiKey;
					public int spotID;
				}
				/// <summary>
				/// Icon.
				/// </summary>
				[System.Serializable]
				public class Icon
				{
					public string apiKey;
					public int spotID;
				}
				/// <summary>
				/// Dialog.
				/// </summary>
				[System.Serializable]
				public class Dialog
				{
					public string apiKey;
					public int spotID;
				}
			}
			[System.Serializable]
			public class Aster
			{
				public Icon icon = new Icon();
				
				[System.Serializable]
				public class Icon
				{
					public string mediaCode = string.Empty;
				}
			}
			/// <summary>
			/// Game feat.
			/// </summary>
			[System.Serializable]
			public class GameFeat
			{
				/// <summary>
				/// Private but serialized, so these two are set only through the inspector.
				/// </summary>
				[SerializeField]
				private TextAsset androidManifest;
				[SerializeField]
				private string siteId = string.Empty;
				public Icon icon = new Icon();

                /// <summary>
                /// 値が制御された時の処理.
                /// </summary>
                public void OnValidate()
                {
                }

				/// <summary>
				/// Icon.
				/// </summary>
				[System.Serializable]
				public class Icon
				{
					public int span = 30;
				}
			}
			/// <summary>
			/// Direct tap.
			/// </summary>
			[System.Serializable]
			public class DirectTap
			{
				public Icon icon = new Icon();

				/// <summary>
				/// Icon.
				/// </summary>
				[System.Serializable]
				public class Icon
				{
					public string appCode;
				}
			}
			/// <summary>
			/// Appli promotion.
			/// </summary>
			[System.Serializable]
			public class AppliPromotion
			{
				public Interstitial interstitial = new Interstitial();

				[System.Serializable]
				public class Interstitial
				{
					public string androidAppKey;
				}
			}
			/// <summary>
			/// インモビの情報.
			/// </summary>
			[System.Serializable]
			public class InMobi
			{
				public Banner banner = new Banner();

				/// <summary>
				/// Banner.
				/// </summary>
				[System.Serializable]
				public class Banner
				{
					public string appId;
				}
			}

            /// <summary>
            /// Passes inspector validation down to gameFeat, the one group here that has a hook.
            /// </summary>
            public void OnValidate()
            {
                if (this.gameFeat != null)
                {
                    this.gameFeat.OnValidate();
                }
            }
		}
		/// <summary>
		/// Backs AdInformationData, which returns null while no singleton instance exists.
		/// </summary>
		[SerializeField]
		private AdInformation adInfomation;
		/// <summary>
		/// Gets the AdTable.
		/// </summary>
		/// <value>The ad table.</value>
		public static AdTable AdTable{ get; private set; }
		/// <summary>
		/// Gets the ad information.
		/// </summary>
		/// <value>The ad information.</value>
		public static AdInformation AdInformationData
		{
			get
			{
				if( Instance == null ){ return null; }
				return Instance.adInfomation;
			}
		}
		/// <summary>
		/// Gets the game object.
		/// </summary>
		/// <value>The game object.</value>
		public static GameObject GameObject
        {
			get
            {
                if( Instance == null ){ return null; }
                return Instance.gameObject;
			}
        }
		/// <summary>
		/// Gets a value indicating whether this instance is loaded.
		/// </summary>
		/// <value><c>true</c> if this instance is loaded; otherwise, <c>false</c>.</value>
		public static bool IsLoaded{ get{ return AdTable != null; } }
		/// <summary>
		/// Gets the start execute.
		/// </summary>
		/// <value>The start execute.</value>
		public static System.Action<AdTable> StartExecute{ get; set; }
		/// <summary>
		/// Gets or sets a value indicating whether this instance is connect.
		/// </summary>
		/// <value><c>true</c> if this instance is connect; otherwise, <c>false</c>.</value>
		public static bool IsConnect{ get; set; }

		/// <summary>
		/// 値が変更された時.
		/// </summary>
		private void OnValidate()
		{
			// Unity calls this in the editor when inspector values change; the call is passed down
			// to the settings groups.
			if( this.adInfomation != null )
			{
				this.adInfomation.OnValidate();
			}
		}

		/// <summary>
		/// Start this instance.
		/// </summary>
		private void Start()
		{
			// The table is requested when the scene starts. StartExecute, if it was set by then,
			// receives whatever LoadAdTable reports, which may be the saved table or null.
			LoadAdTable(
				(AdTable adTable)=>
				{
					if( AdManager.StartExecute != null )
					{
						AdManager.StartExecute( adTable );
					}
				}
				);
		}
		
		/// <summary>
		/// Gets the country code.
		/// </summary>
		/// <value>The country code.</value>
		public static string CountryCode
		{
			get
			{
				return global::Utility.CountryCode;
			}
		}

		/// <summary>
		/// AdTableを更新するか.
		/// </summary>
		private const bool UpdateAdTable = false;

		/// <summary>
		/// OldAdTableのキー.
		/// </summary>
		public const string OldAdTableKey = "Cross.AdManager.OldAdTableKey";
		/// <summary>
		/// The old ad table.
		/// </summary>
		private static AdTable oldAdTable = null;

		/// <summary>
		/// Gets or sets the old ad table.
		/// </summary>
		/// <value>The old ad table.</value>
		public static AdTable OldAdTable
		{
			// Parsed on first read from the PlayerPrefs CSV and cached in oldAdTable until the
			// setter resets it. Each entry takes 12 fields in order: id, active, state01 to
			// state05, then string01 to string05.
			get
			{
				if( oldAdTable == null )
				{
					string adTableCsv = PlayerPrefs.GetString( OldAdTableKey, string.Empty );
					if( string.IsNullOrEmpty( adTableCsv ) )
					{
						return null;
					}
					// StringSplitOptions.None keeps empty fields, so empty strings keep their
					// positions.
					string[] adTableValues = adTableCsv.Split( new string[]{","}, System.StringSplitOptions.None );
					if( adTableValues == null || adTableValues.Length <= 0 )
					{
						return null;
					}
					AdTable data = new AdTable();
					// Integer division drops a trailing partial record: 25 values give 2 entries,
					// and the 25th value is ignored.
					data.list = new AdTable.Status[adTableValues.Length/12];
					int valueIndex = 0;
					for( int i = 0, length = data.list.Length; i < length; i ++ )
					{
						int id = 0;
						int active = 0;
						int state01 = 0;
						int state02 = 0;
						int state03 = 0;
						int state04 = 0;
						int state05 = 0;
						string str01 = string.Empty;
						string str02 = string.Empty;
						string str03 = string.Empty;
						string str04 = string.Empty;
						string str05 = string.Empty;
                        // The index is checked before every field. On break, the current entry and
                        // all later entries stay null.
                        if (adTableValues.Length <= valueIndex)
                        {
                            break;
                        }
						// TryParse leaves 0 for a field that is not an integer, so a damaged value
						// reads as 0 instead of throwing.
						int.TryParse( adTableValues[valueIndex], out id );
						valueIndex ++;
                        if (adTableValues.Length <= valueIndex)
                        {
                            break;
                        }
						int.TryParse( adTableValues[valueIndex], out active );
						valueIndex ++;
                        if (adTableValues.Length <= valueIndex)
                        {
                            break;
                        }
						int.TryParse( adTableValues[valueIndex], out state01 );
						valueIndex ++;
                        if (adTableValues.Length <= valueIndex)
                        {
                            break;
                        }
						int.TryParse( adTableValues[valueIndex], out state02 );
						valueIndex ++;
                        if (adTableValues.Length <= valueIndex)
                        {
                            break;
                        }
						int.TryParse( adTableValues[valueIndex], out state03 );
						valueIndex ++;
                        if (adTableValues.Length <= valueIndex)
                        {
                            break;
                        }
						int.TryParse( adTableValues[valueIndex], out state04 );
						valueIndex ++;
                        if (adTableValues.Length <= valueIndex)
                        {
                            break;
                        }
						int.TryParse( adTableValues[valueIndex], out state05 );
						valueIndex ++;
                        if (adTableValues.Length <= valueIndex)
                        {
                            break;
                        }
						// Strings are stored raw, so they must not contain commas, or every later
						// field moves by one.
						str01 = adTableValues[valueIndex];
						valueIndex ++;
                        if (adTableValues.Length <= valueIndex)
                        {
                            break;
                        }
                        str02 = adTableValues[valueIndex];
                        valueIndex++;
                        if (adTableValues.Length <= valueIndex)
                        {
                            break;
                        }
                        str03 = adTableValues[valueIndex];
                        valueIndex++;
                        if (adTableValues.Length <= valueIndex)
                        {
                            break;
                        }
                        str04 = adTableValues[valueIndex];
                        valueIndex++;
                        if (adTableValues.Length <= valueIndex)
                        {
                            break;
                        }
                        str05 = adTableValues[valueIndex];
                        valueIndex++;
						data.list[i] = new AdTable.Status
						(
							id,
							active,
							state01, 
							state02, 
							state03, 
							state04, 
							state05, 
							str01,
							str02,
							str03,
							str04,
							str05
						);
					}
					// Cached, so later reads skip PlayerPrefs until the setter clears the cache.
					oldAdTable = data;
				}
				return oldAdTable;
			}
			set
			{
				// Clearing the cache makes the next get re-parse what is written here.
				oldAdTable = null;
				AdTable old = value;
				// A null or empty table is stored as an empty string, which the getter turns back
				// into null.
				if( old == null || old.list == null || old.list.Length <= 0 )
				{
					PlayerPrefs.SetString( OldAdTableKey, string.Empty );
					PlayerPrefs.Save();
					return;
				}
				string adTableCsv = string.Empty;
				for( int i = 0, length = old.list.Length; i < length; i ++ )
				{
					// Null entries are not written, so reloading yields a shorter list without
					// them.
					if( old.list[i] == null ){ continue; }
					// Every field is followed by a comma. An entry with id 3, active 1, states 50,
					// 30, 0, 0, 0 and empty strings adds "3,1,50,30,0,0,0,,,,,,".
					adTableCsv += old.list[i].id.ToString() + ",";
					adTableCsv += old.list[i].active.ToString() + ",";
					adTableCsv += old.list[i].state01.ToString() + ",";
					adTableCsv += old.list[i].state02.ToString() + ",";
					adTableCsv += old.list[i].state03.ToString() + ",";
					adTableCsv += old.list[i].state04.ToString() + ",";
					adTableCsv += old.list[i].state05.ToString() + ",";
					adTableCsv += old.list[i].string01 + ",";
					adTableCsv += old.list[i].string02 + ",";
					adTableCsv += old.list[i].string03 + ",";
					adTableCsv += old.list[i].string04 + ",";
					adTableCsv += old.list[i].string05 + ",";
				}
				// Dropping the final comma makes Split return exactly 12 values per entry.
				adTableCsv = adTableCsv.Remove( adTableCsv.Length-1, 1 );
				PlayerPrefs.SetString( OldAdTableKey, adTableCsv );
				PlayerPrefs.Save();
			}
		}

		/// <summary>
		/// サーバから広告テーブルを取得する.
		/// </summary>
		public static void LoadAdTable( System.Action<AdTable> result )
		{
			// A table already held is handed back at once without a request. With a null result, a
			// request is made anyway.
			if( ( Instance != null )&&( AdTable != null )&&( result != null ) )
			{
				result( AdTable );
				return;
			}
			AdManager.LoadAdTable(
				(JsonOperation jm) =>
				{
					// A null operation is reported as no connection, and result gets null.
					if( jm == null )
					{
						IsConnect = false;
						if( result != null )
						{
							result( null );
						}
						return ;
					}
					try
					{
						// If parsing throws, the exception is discarded and AdTable keeps its
						// previous value. IsConnect is then true only if some table is held.
						AdManager.AdTable = jm.GetJson<AdTable>();
					}
					catch
					{}
					IsConnect = AdManager.AdTable != null;
					try
					{
						// Each good table is saved as the fallback for later loads that fail.
						if( IsConnect ){ OldAdTable = AdManager.AdTable; }
					}
					catch
					{}
					// When no table came through, result is not called here; only the two handlers
					// below can then report the saved table.
					if( ( result != null )&&( IsConnect ) )
					{
						result( AdManager.AdTable );
					}
				},
				(JsonOperation jm) =>
				{
					// The failure and finally handlers share this fallback, which runs only while
					// no table is held and may set AdTable to null. If both run, the second does
					// nothing once the first has loaded a non-null saved table.
					if( AdManager.AdTable == null )
					{
						IsConnect = false;
						AdManager.AdTable = OldAdTable;
						if( result != null )
						{
							result( AdManager.AdTable );
						}
					}
				},
				(JsonOperation jm) =>
				{
					if( AdManager.AdTable == null )
					{
						IsConnect = false;
						AdManager.AdTable = OldAdTable;
						if( result != null )
						{
							result( AdManager.AdTable );
						}
					}
				}
				);
		}
		
		/// <summary>
		/// Loads the ad table.
		/// </summary>
		/// <param name="success">Success.</param>
		/// <param name="failure">Failure.</param>
		/// <param name="finally">Finally.</param>
		public static void LoadAdTable( System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally )
		{
			// The request goes to Url.LoadAdTable with the three handlers. If Create returns null,
			// no request is started here.
			JsonOperation jm = 
				JsonManager.Create
				(
					Url.LoadAdTable, 
					success, failure, @finally,
					"a", "a"
				);
			if( jm == null ){ return; }
			jm.Start();
		}

		/// <summary>
		/// The ad table's entry of the id; outside Japan its id+1000 entry when there is one.
		/// </summary>
		public static AdTable.Status FindStatus( int id )
		{
			// The first entry with the id is kept. Outside Japan a second scan replaces it with
			// the first id+1000 entry, if there is one. With entries 5 and 1005, FindStatus(5)
			// gives 5 in Japan and 1005 elsewhere; with only entry 5, both get 5.
			if( ( AdTable == null )||( AdTable.list == null ) ){ return null; }
			AdTable.Status adStatus = null;
			for( int i = 0, length = AdTable.list.Length; i < length; i ++ )
			{
				if( AdTable.list[i] == null ){ continue; }
				if( AdTable.list[i].id == id )
				{
					adStatus = AdTable.list[i];
					break;
				}
			}
			if( !Utility.Japanese )
			{
				for( int i = 0, length = AdTable.list.Length; i < length; i ++ )
				{
					if( AdTable.list[i] == null ){ continue; }
					if( AdTable.list[i].id == id+1000 )
					{
						adStatus = AdTable.list[i];
						break;
					}
				}
			}
			return adStatus;
		}

		/// <summary>
		/// Judge the specified result.
		/// </summary>
		/// <param name="setting">Setting.</param>
		/// <param name="result">Result.</param>
		public static void Judge( AdSetting setting, System.Action<int,AdTable.Status> result )
		{
			Judge( (int)setting, result );
		}
		/// <summary>
		/// Judge the specified result.
		/// </summary>
		/// <param name="setting">Setting.</param>
		/// <param name="result">Result.</param>
		public static void Judge( int setting, System.Action<int,AdTable.Status> result )
		{
			// A result of 0 means no ad: there is no table, no entry, or the entry is inactive.
			// The entry is still passed when it exists.
			if( ( AdTable == null )||( AdTable.list == null ) )
			{
				result( 0, null );
				return;
			}
			AdTable.Status adStatus = FindStatus( setting );
			if( adStatus == null )
			{
				result( 0, null );
				return;
			}
			if( adStatus.active == 0 )
			{
				result( 0, adStatus );
				return;
			}
			// States are percentages, and each draw is taken over what is left. With state01 30
			// and state02 50, variant 1 wins when Random.Range(0,100) < 30, a 30% chance.
			// Otherwise 70 remain, and variant 2 wins on Random.Range(0,70) < 50, which is 50%
			// overall. The other 20% fall through to 0. If the positive states sum to 100, the
			// last one's draw always wins.
			int remaining = 100;
			if( adStatus.state01 > 0 )
			{
				if( Random.Range(0,remaining) < adStatus.state01 )
				{
					result( 1, adStatus );
					return ;
				}
				else
				{
					remaining -= adStatus.state01;
				}
			}
			if( adStatus.state02 > 0 )
			{
				if( Random.Range(0,remaining) < adStatus.state02 )
				{
					result( 2, adStatus );
					return ;
				}
				else
				{
					remaining -= adStatus.state02;
				}
			}
			if( adStatus.state03 > 0 )
			{
				if( Random.Range(0,remaining) < adStatus.state03 )
				{
					result( 3, adStatus );
					return ;
				}
				else
				{
					remaining -= adStatus.state03;
				}
			}
			if( adStatus.state04 > 0 )
			{
				if( Random.Range(0,remaining) < adStatus.state04 )
				{
					result( 4, adStatus );
					return ;
				}
				else
				{
					remaining -= adStatus.state04;
				}
			}
			if( adStatus.state05 > 0 )
			{
				if( Random.Range(0,remaining) < adStatus.state05 )
				{
					result( 5, adStatus );
					return ;
				}
				else
				{
					remaining -= adStatus.state05;
				}
			}
			if( adStatus.state06 > 0 )
			{
				if( Random.Range(0,remaining) < adStatus.state06 )
				{
					result( 6, adStatus );
					return ;
				}
				else
				{
					remaining -= adStatus.state06;
				}
			}
			if( adStatus.state07 > 0 )
			{
				if( Random.Range(0,remaining) < adStatus.state07 )
				{
					result( 7, adStatus );
					return ;
				}
				else
				{
					remaining -= adStatus.state07;
				}
			}
			if( adStatus.state08 > 0 )
			{
				if( Random.Range(0,remaining) < adStatus.state08 )
				{
					result( 8, adStatus );
					return ;
				}
				else
				{
					remaining -= adStatus.state08;
				}
			}
			if( adStatus.state09 > 0 )
			{
				if( Random.Range(0,remaining) < adStatus.state09 )
				{
					result( 9, adStatus );
					return ;
				}
				else
				{
					remaining -= adStatus.state09;
				}
			}
			if( adStatus.state10 > 0 )
			{
				if( Random.Range(0,remaining) < adStatus.state10 )
				{
					result( 10, adStatus );
					return ;
				}
				else
				{
					remaining -= adStatus.state10;
				}
			}
			// Reached when every positive state lost its draw, or when no state is positive.
			result( 0, adStatus );
		}

		/// <summary>
		/// AdControllerのリスト.
		/// </summary>
		private static List<AdController> adControllers = new List<AdController>();
		/// <summary>
		/// AdControllerを登録する.
		/// </summary>
		/// <param name="adController">Ad controller.</param>
		public static void RegisterAdController( AdController adController )
		{
			// A null controller is ignored.
			if( adController == null ){ return ; }
			if( AdManager.adControllers == null )
			{
				AdManager.adControllers = new List<AdController>();
			}
			List<AdController> list = AdManager.adControllers;
			// The scan runs from the end so that RemoveAt keeps the indexes still to visit valid.
			// Destroyed controllers compare equal to null and are pruned, and a controller already
			// listed is not added twice.
			for( int i = list.Count-1; i >= 0; i -- )
			{
				if( list[i] == null )
				{
					list.RemoveAt(i);
				}
				else if( list[i] == adController )
				{
					return ;
				}
			}
			list.Add(adController);
		}
		/// <summary>
		/// 全ての広告を閉じる.
		/// </summary>
		public static void CloseAll()
		{
			// Asks the native side to close every registered controller's ad. The results come
			// back through the On methods below.
			if( AdManager.adControllers == null || AdManager.adControllers.Count <= 0 ){ return; }
			for( int i = 0, length = AdManager.adControllers.Count; i < length; i ++ )
			{
				if( AdManager.adControllers[i] == null ){ continue ; }
				AdManager.adControllers[i].Close();
			}
		}
		/// <summary>
		/// ロードがスタートした.
		/// </summary>
		/// <param name="id">Id.</param>
		public void OnLoadStart( string id )
		{
			// Each On method finds the controller named by the Id; an unknown Id or a destroyed
			// controller is ignored.
			AdController adController = GetAdController(id);
			if( adController == null ){ return ; }
			adController.OnLoadStart();
		}
		/// <summary>
		/// ロードが成功した.
		/// </summary>
		/// <param name="id">Id.</param>
		public void OnLoadSuccess( string id )
		{
			AdController adController = GetAdController(id);
			if( adController == null ){ return ; }
			// The controller then either requests show or finishes, depending on its stored show
			// flag.
			adController.OnLoadSuccess();
		}
		/// <summary>
		/// ロードが失敗した.
		/// </summary>
		/// <param name="id">Id.</param>
		public void OnLoadFailure( string id )
		{
			AdController adController = GetAdController(id);
			if( adController == null ){ return ; }
			adController.OnLoadFailure();
		}
		/// <summary>
		/// Shows the start.
		/// </summary>
		/// <param name="id">Identifier.</param>
		public void OnShowStart( string id )
		{
			AdController adController = GetAdController(id);
			if( adController == null ){ return ; }
			adController.OnShowStart();
		}
		/// <summary>
		/// Shows the success.
		/// </summary>
		/// <param name="id">Identifier.</param>
		public void OnShowSuccess( string id )
		{
			AdController adController = GetAdController(id);
			if( adController == null ){ return ; }
			adController.OnShowSuccess();
		}
		/// <summary>
		/// Shows the failure.
		/// </summary>
		/// <param name="id">Identifier.</param>
		public void OnShowFailure( string id )
		{
			AdController adController = GetAdController(id);
			if( adController == null ){ return ; }
			adController.OnShowFailure();
		}
		/// <summary>
		/// Closes the start.
		/// </summary>
		/// <param name="id">Identifier.</param>
		public void OnCloseStart( string id )
		{
			AdController adController = GetAdController(id);
			if( adController == null ){ return ; }
			adController.OnCloseStart();
		}
		/// <summary>
		/// Closes the success.
		/// </summary>
		/// <param name="id">Identifier.</param>
		public void OnCloseSuccess( string id )
		{
			AdController adController = GetAdController(id);
			if( adController == null ){ return ; }
			// This is where a shown ad's controller runs its finally callback.
			adController.OnCloseSuccess();
		}
		/// <summary>
		/// Closes the failure.
		/// </summary>
		/// <param name="id">Identifier.</param>
		public void OnCloseFailure( string id )
		{
			AdController adController = GetAdController(id);
			if( adController == null ){ return ; }
			adController.OnCloseFailure();
		}
		/// <summary>
		/// Clicks the ad.
		/// </summary>
		/// <param name="id">Identifier.</param>
		public void OnClickAd( string id )
		{
			AdController adController = GetAdController(id);
			if( adController == null ){ return ; }
			adController.OnClickAd();
		}
		/// <summary>
		/// リーブ.
		/// </summary>
		/// <param name="id">Identifier.</param>
		public void OnLeaveApplication( string id )
		{
			AdController adController = GetAdController(id);
			if( adController == null ){ return ; }
			adController.OnLeaveApplication();
		}
		/// <summary>
		/// Called from ad.
		/// </summary>
		/// <param name="id">Identifier.</param>
		public void OnReturnFromAd( string id )
		{
			AdController adController = GetAdController(id);
			if( adController == null ){ return ; }
			adController.OnReturnFromAd();
		}
		protected AdController GetAdController( string id )
		{
			// Linear search that returns the first live controller with the Id. Ids differ between
			// controllers because of AdController's static counter.
			if( AdManager.adControllers == null ){ return null; }
			for( int i = 0, length = AdManager.adControllers.Count; i < length; i ++ )
			{
				if( AdManager.adControllers[i] == null ){ continue ; }
				if( AdManager.adControllers[i].Id == id )
				{
					return AdManager.adControllers[i];
				}
			}
			return null;
		}
		
		/// <summary>
		/// Gets the ad status.
		/// </summary>
		/// <returns>The ad status.</returns>
		/// <param name="adSetting">Ad setting.</param>
		public static AdTable.Status GetAdStatus(AdSetting adSetting)
		{
			return GetAdStatus( (int)adSetting );
		}
		/// <summary>
		/// Gets the ad status.
		/// </summary>
		/// <returns>The ad status.</returns>
		/// <param name="index">Index.</param>
		public static AdTable.Status GetAdStatus(int index)
		{
			// Indexes the list by position, unlike FindStatus, which matches entry ids. An index
			// at or past the length gives null, and so can a null entry.
			if(	( AdTable == null )||
			   	( AdTable.list == null )||
			   	( AdTable.list.Length <= index ) )
			{
				return null;
			}
			return AdTable.list[index];	
		}
	}
}
