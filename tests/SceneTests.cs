/*
 * Check scene changes after boot: the boot effect fades out into the title, Start fades to the
 * stage select, and both the Back button and the escape key return to the title.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class SceneTests
	{
		[Fact]
		public void BootChangesToTheTitleThroughItsEffectsAndRegistersIt()
		{
			using (var game = new TestGame())
			{
				// The cover sprite is fetched by name before the wait, because by the end of the
				// fade its alpha is 0 and its object is inactive.
				var cover = (UISprite)Player.Build.Get(Object.FindObjectsOfType<SceneEffectInitIn>()[0], "sprite");
				game.Run("wait 3");
				Assert.Equal(Scene.Title, SceneManager.CurrentScene);
				Assert.True(SceneManager.ExistScene(Scene.Title));
				Assert.Equal(0f, cover.alpha);
				Assert.False(cover.gameObject.activeInHierarchy);
				Assert.Contains("Start Button", game.Run("show"));
			}
		}
	
		[Fact]
		public void TheStartButtonFadesToTheStageSelectAndTheBackButtonAndBackKeyGoBack()
		{
			using (var game = new TestGame())
			{
				game.Run("wait 3", "tap Start Button");
				Assert.Contains("FadeOut", game.Run("show"));
				game.Run("wait 3");
				Assert.True(SceneManager.ExistScene(Scene.StageSelect));
				Assert.Equal(Scene.StageSelect, SceneManager.CurrentScene);
				game.Run("tap Back Button", "wait 3");
				Assert.Equal(Scene.Title, SceneManager.CurrentScene);
				game.Run("tap Start Button", "wait 3", "key escape", "wait 3");
				Assert.Equal(Scene.Title, SceneManager.CurrentScene);
				Assert.Contains("Start Button", game.Run("show"));
				Assert.Empty(Engine.Errors);
			}
		}
	}
}
