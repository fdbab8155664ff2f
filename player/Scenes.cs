// The scene builders: for each scene name that Application.LoadLevelAdditiveAsync loads, the objects and
// references the game's code looks up, under the scene's SceneBase root at the UI root's place.
using System;
using UnityEngine;
using static Player.Build;

namespace Player
{
	public static partial class Scenes
	{
		static Host host;

		public static void Register(Host current)
		{
			host = current;
			Engine.RegisterScene("title", Title);
			Engine.RegisterScene("stageselect", StageSelect);
			Engine.RegisterScene("library", Library);
			Engine.RegisterScene("update", Update);
			Engine.RegisterScene("game", Game);
		}

		/// <summary>
		/// The root of a scene: its SceneBase at the UI root's place with the screen view it sends, built inactive
		/// and then woken.
		/// </summary>
		static T Root<T>(string name) where T : SceneBase
		{
			var root = Make<T>(name, null, false);
			root.transform.position = host.UiRoot.transform.position;
			root.transform.localScale = host.UiRoot.transform.localScale;
			root.gameObject.AddComponent<Cross.Android.Analytics.AnalyticsPageView>().page = root.Scene.ToString();
			return root;
		}

		static void Title()
		{
			var title = Root<TitleManager>("Title");
			Label("Title Logo", title.gameObject, "Title");
			var start = Touchable(Make<SceneChangeButton>("Start Button", title.gameObject));
			start.Set("scene", Scene.StageSelect).Set("sceneCache", SceneCache.None)
				.Set("out", SceneEffect.FadeOut).Set("in", SceneEffect.FadeIn);
			Label("Label", start.gameObject, "Start");
			start.gameObject.AddComponent<Cross.Android.Analytics.AnalyticsButton>();
			Services(title.gameObject);
			title.gameObject.SetActive(true);
		}

		static void Update()
		{
			var update = Root<UpdateManager>("Update");
			update.Set("progressLabel", Label("Progress", update.gameObject, ""));
			update.gameObject.SetActive(true);
		}
	}
}
