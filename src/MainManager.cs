/*
 * Runs one-time startup, called by MainManagerBase on the first Update. It sets the localization
 * country, then registers or logs in through the web service. It then either initializes a current
 * database and opens initializeScene, or hands the database controller to UpdateManager. Login and
 * registration call each other: a login that returns no generateId triggers registration, and a
 * successful registration logs in again.
 */
using UnityEngine;
using System;

using P31.Extension;

using Cross.Asset;
using Cross.Android;
using Cross.WebService;


public class MainManager : MainManagerBase
{
	public const bool IsDebug = false;
	
	public static int CurrentDatabaseVersion;

	[SerializeField]
	protected MainDatabaseController mainDatabaseController;

	[SerializeField]
	Scene initializeScene;

	/// <summary>
	/// Initialize events.
	/// </summary>
	protected override void Initialize()
	{
		var countryCode = Utility.CountryCode;
		// Only "JP", in any letter case, maps to JP; every other non-empty code maps to US, and a
		// null or empty code keeps the enum default.
		Cross.NGUILabelLocalization.Country = string.IsNullOrEmpty(countryCode)
			? default(Cross.CountryCode)
			: countryCode.ToUpper() == "JP" ? Cross.CountryCode.JP : Cross.CountryCode.US;

		RegisterAndLogin();

		if (mainDatabaseController != null)
		{
			if (mainDatabaseController.IsNewestDatabase)
			{
				mainDatabaseController.Initialize(() => {
					SceneManager.ChangeScene(SceneCache.AllDelete, null, null, SceneEffect.InitOut, SceneEffect.InitIn, new Scene[] { initializeScene });
				},null);
			}
			else
			{
				UpdateManager.ChangeScene(mainDatabaseController);
			}
		}
	}

	void InitializeRegister()
	{
		GrowthPush.TrackEvent("Register");
	}

	void OnRegisterFinish(int userId)
	{
		// 課金処理を初期化
		BillingController.Initialize(userId);
	}

	/// <summary>
	/// Sends deck character IDs in slot order and stops at the first null slot or table; e.g. with
	/// slots 0 and 1 filled and slot 2 null, only UpdateInt01 and UpdateInt02 are sent.
	/// </summary>
	public static void UserDeckSend(){
		CharacterDto[] charDto = MainDatabaseController.Character.LoadCharacterFromDeck();

		if ((charDto == null || charDto.Length == 0)) 
			return;
		if (charDto[0]==null || charDto[0].table == null)
			return;
		
		Cross.WebService.Service.UpdateInt01(charDto[0].table.CharacterId.Value);
		
		if (charDto[1]==null || charDto[1].table == null)
			return;
		
		Cross.WebService.Service.UpdateInt02(charDto[1].table.CharacterId.Value);  
		
		if (charDto[2]==null || charDto[2].table == null)
			return;
		
		Cross.WebService.Service.UpdateInt03(charDto[2].table.CharacterId.Value);  

	} 
	
	void RegisterAndLogin()
	{
		Action register = null, login = null;

		register = () => {
			Cross.WebService.Service.UserRegister(user => {
				if (user == null || string.IsNullOrEmpty(user.generateId))
					return;

				// A missing stored id, checked before the server's id is saved, marks a first
				// registration, which is then tracked as a "Register" event.
				if (string.IsNullOrEmpty(Utility.GenerateId))
					InitializeRegister();

				if (Utility.GenerateId != user.generateId)
					Utility.GenerateId = user.generateId;

				login();
			});
		};

		login = () => {

			Cross.WebService.Service.UserLogin(user => {
					if (user == null || string.IsNullOrEmpty(user.generateId))
					{
						register();
					}
					else
					{ 
						if (user.userId > 0)
							OnRegisterFinish(user.userId);
					Cross.WebService.Service.UpdateUserDailyHistory();
					}
		});

		};

		if (string.IsNullOrEmpty(Utility.GenerateId))
			register();
		else
			login();
	}
}
