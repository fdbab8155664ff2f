// The library scene ("library"): LibraryManager with the alien's picture, planet and seven status labels, the
// strip of alien buttons it makes from its template, the English note, and the back button and key to the stage
// select.
using System.Linq;
using UnityEngine;
using static Player.Build;

namespace Player
{
	public static partial class Scenes
	{
		static void Library()
		{
			var library = Root<LibraryManager>("Library");
			var root = library.gameObject;
			var strip = Make<UIPanel>("Aliens", root);
			strip.gameObject.AddComponent<UIScrollView>();
			var alien = Touchable(Make<LibraryButton>("Alien", root, false));
			alien.gameObject.AddComponent<UIDragScrollView>();
			alien.Set("alienSprite", alien.gameObject.AddComponent<UI2DSprite>()).Set("libraryManager", library);
			library.Set("charaSprite", Make<UI2DSprite>("Picture", root)).Set("planetSprite", Sprite("Planet Picture", root))
				.Set("charaStatusLabelList", new[] { "Number", "Name", "Planet", "Mind", "Sex", "Skill", "Description" }.Select(name => Label(name, root)))
				.Set("libraryButtonScroll", strip.gameObject).Set("libraryButton", alien)
				.Set("englishText", Label("English Text", root, "English").gameObject);
			Touchable(Make<SceneBackButton>("Back Button", root)).Set("out", SceneEffect.FadeOut).Set("in", SceneEffect.FadeIn)
				.Set("sceneCache", SceneCache.CurrentDelete);
			Make<AndroidBackButtonSceneTransition>("Back Key", root).Set("out", SceneEffect.FadeOut).Set("in", SceneEffect.FadeIn)
				.Set("cache", SceneCache.CurrentDelete);
			root.SetActive(true);
		}
	}
}
