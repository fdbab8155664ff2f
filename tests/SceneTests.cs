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
				var cover = (UISprite)Player.Build.Get(Object.FindObjectsOfType<SceneEffectInitIn>()[0], "sprite");
				game.Run("wait 3");
				Assert.Equal(Scene.Title, SceneManager.CurrentScene);
				Assert.True(SceneManager.ExistScene(Scene.Title));
				Assert.Equal(0f, cover.alpha);
				Assert.False(cover.gameObject.activeInHierarchy);
				Assert.Contains("Start Button", game.Run("show"));
			}
		}
	}
}
