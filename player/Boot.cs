// The boot objects that the first scene would hold: the UI root and camera, MainManager with its
// MainDatabaseController and the database TextAssets built from data/, SceneManager with its effects,
// JsonManager, LanguageManager, the service singletons and their overlays (the Facebook filter, Loading).
using System;
using System.Collections.Generic;
using System.IO;
using Community.CsharpSqlite;
using UnityEngine;
using static Player.Build;

namespace Player
{
	public static class Boot
	{
		public static void Build(Host host)
		{
			var cameraObject = Object("Camera");
			cameraObject.transform.position = new Vector3(250f, 250f, -10f);
			var camera = cameraObject.AddComponent<Camera>();
			cameraObject.AddComponent<UICamera>();
			var ui = Object("UI Root");
			ui.transform.position = new Vector3(250f, 250f, 0f);
			ui.transform.localScale = Vector3.one * 0.0025f;
			host.SetUi(ui, camera);

			var services = Object("Services");
			foreach (var type in new[] {
				typeof(Cross.JsonManager), typeof(Utility), typeof(Cross.Android.UserData), typeof(Cross.Android.AlertDialog),
				typeof(Cross.Android.ProgressDialog), typeof(Cross.Android.Notification), typeof(Cross.Android.AndroidMenu),
				typeof(Cross.Android.UrlScheme), typeof(Cross.Android.Analytics.AnalyticsManager), typeof(Cross.Android.Ad.AdManager),
				typeof(Cross.Android.BillingManager), typeof(Cross.Android.AndroidManager), typeof(Cross.FacebookManager),
				typeof(Cross.GooglePlayGamesManager), typeof(GooglePlayGamesInitialize), typeof(GrowthPushComponent), typeof(TapjoyCustom) })
				Object(type.Name, services).AddComponent(type);
			services.GetComponentInChildren<Cross.Android.Analytics.AnalyticsManager>().Set("id", "UA-00000000-1");
			services.GetComponentInChildren<Cross.Android.BillingManager>()
				.Set("progressJapanese", new Cross.Android.ProgressDialog.Paramater(Cross.Android.R.drawable.none, null, "しばらくお待ち下さい。"))
				.Set("progressEnglish", new Cross.Android.ProgressDialog.Paramater(Cross.Android.R.drawable.none, null, "Loading..."));

			var database = Make<MainDatabaseController>("MainDatabaseController");
			var pool = new MainDatabaseController.DatabasePool {
				japanese = Database("database_jp", host.Options.SqlFolder),
				english = Database("database_en", host.Options.SqlFolder) };
			database.Set("databasePool", pool).Set("database", pool.japanese).Set("databaseName", "database")
				.Set("version", host.Options.DatabaseVersion).Set("password", "");
			Make<LanguageManager>("LanguageManager").Set("mdc", database);

			var effectPool = Object("Scene Effects", ui);
			var effects = new List<SceneEffectBase>();
			var initIn = Make<SceneEffectInitIn>("InitIn", effectPool, false);
			initIn.Set("sprite", Sprite("Cover", initIn.gameObject, "init_cover")).Set("speedPerFrame", 0.1f);
			effects.Add(initIn);
			effects.Add(Make<SceneEffectInitOut>("InitOut", effectPool, false));
			var fadeIn = Make<SceneEffectFadeIn>("FadeIn", effectPool, false);
			fadeIn.Set("sprite", Sprite("Black", fadeIn.gameObject, "black")).Set("speedPerFrame", 0.1f);
			effects.Add(fadeIn);
			var fadeOut = Make<SceneEffectFadeOut>("FadeOut", effectPool, false);
			fadeOut.Set("sprite", Sprite("Black", fadeOut.gameObject, "black")).Set("speedPerFrame", 0.1f);
			effects.Add(fadeOut);
			var starIn = Make<SceneEffectSceneEffectShootingStarFadeIn>("ShootingStarFadeIn", effectPool, false);
			var starOut = Make<SceneEffectSceneEffectShootingStarFadeOut>("ShootingStarFadeOut", effectPool, false);
			// The panel both effects fade, apart from either; it shows while its stars play.
			var shootingStar = Make<SceneEffectShootingStar>("Shooting Star Panel", ui, false);
			var panel = shootingStar.gameObject.AddComponent<UIPanel>();
			var starBase = Sprite("Star", shootingStar.gameObject, "star");
			starBase.gameObject.SetActive(false);
			var area = Object("Area", shootingStar.gameObject);
			area.transform.localScale = new Vector3(480f, 800f, 1f);
			shootingStar.Set("starCount", 3).Set("scaleRange", new Cross.Point(20, 40)).Set("speedRange", new Vector2(400f, 800f))
				.Set("starBase", starBase).Set("area", area).Set("label", Label("Loading", shootingStar.gameObject, "Now Loading"))
				.Set("labelSpeed", 0.5f).Set("labelList", new List<string> { "Now Loading", "Now Loading.", "Now Loading..", "Now Loading..." });
			starIn.Set("panel", panel).Set("speedPerFrame", 0.1f).Set("shootingStar", shootingStar);
			starOut.Set("panel", panel).Set("speedPerFrame", 0.1f).Set("shootingStar", shootingStar);
			effects.Add(starIn);
			effects.Add(starOut);

			var facebookFilter = Inactive("Facebook Filter", ui);
			services.GetComponentInChildren<Cross.FacebookManager>().Set("appUrl", "http://share.example/").Set("filter", facebookFilter);
			var loading = Make<Loading>("Loading", ui);
			var loadingView = Label("Now Loading", loading.gameObject, "Now Loading").gameObject;
			loadingView.SetActive(false);
			loading.Set("view", loadingView);

			var sceneManager = Make<SceneManager>("SceneManager", null, false);
			sceneManager.Set("scenePool", Object("Scene Pool", sceneManager.gameObject)).Set("effectPool", effectPool)
				.Set("initEffect", initIn.gameObject).Set("sceneEffect", effects);
			sceneManager.gameObject.SetActive(true);

			// The play timer, the lives-full notice and the sound live as long as the app.
			Make<LoginTimer>("LoginTimer", services);
			Make<NotificationController>("NotificationController", services);
			var sound = Object("SoundManager", services);
			sound.AddComponent<AudioSource>();
			sound.AddComponent<SoundManager>();

			var main = Make<MainManager>("MainManager", null, false);
			main.Set("mainDatabaseController", database).Set("initializeScene", Scene.Title);
			main.gameObject.SetActive(true);
		}

		/// <summary>The databases built so far, by their SQL file: the SQL is the same for every boot of a process.</summary>
		static readonly Dictionary<string, byte[]> built = new Dictionary<string, byte[]>();

		/// <summary>The shipped database: a SQLite file built from the SQL text of data/, as a TextAsset's bytes.</summary>
		static TextAsset Database(string name, string folder)
		{
			string path = Path.GetFullPath(Path.Combine(folder, name + ".sql"));
			if (!built.TryGetValue(path, out var bytes))
			{
				string file = Path.Combine(Path.GetTempPath(), name + "-" + Guid.NewGuid().ToString("N") + ".db");
				Sqlite3.sqlite3 db;
				Sqlite3.sqlite3_open(file, out db);
				string error = null;
				if (Sqlite3.exec(db, File.ReadAllText(path), null, null, ref error) != Sqlite3.SQLITE_OK) throw new InvalidDataException(name + ": " + error);
				Sqlite3.sqlite3_close(db);
				built[path] = bytes = File.ReadAllBytes(file);
				File.Delete(file);
			}
			return new TextAsset(name, bytes);
		}
	}
}
