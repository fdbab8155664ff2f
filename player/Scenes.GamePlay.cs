// The game scene's play parts around the board: the skill dialogs (use, refill), the skill's cut-in, guards and
// the eleven aliens' effects; the pause button with its dialog and the help dialog's three tabs; the condition
// dialog that shows the stage's goals; the tutorial (its manager, skip button and a prefab registered as Resources
// "Tutorial/Tutorial N" for each stage N that CellManager.TutorialStart has texts for), as gameplay.md E lists them.
using System.Collections.Generic;
using UnityEngine;
using static Player.Build;

namespace Player
{
	public static partial class Scenes
	{
		static void GamePlay(GameManager game, CellManager cellManager, SkillManager skills)
		{
			var root = game.gameObject;
			var animations = Inactive("Play Animations", root);
			var open = Animator("Dialog Open", animations);
			var close = Animator("Dialog Close", animations);

			// Skill dialogs: use (yes / no) and the empty gauge's refill for rainbow stars.
			var use = Dialog("UseSkill Dialog", root).gameObject.AddComponent<UseSkillDialog>();
			use.myAnimator = use.GetComponent<Animator>();
			use.ui2dSprite = Make<UI2DSprite>("Alien", use.gameObject);
			use.nameLabel = Label("Skill Name", use.gameObject);
			use.descriptionLabel = Label("Description", use.gameObject);
			Button("Yes Button", use.gameObject, skills, "UseSkillYesButton");
			var no = Button("No Button", use.gameObject, skills, "UseSkillNoButton");
			var empty = Dialog("StaminaEmpty Dialog", root).gameObject.AddComponent<StaminaEmptyDialog>();
			empty.myAnimator = empty.GetComponent<Animator>();
			empty.rainbowStarLabel = Label("Rainbow Stars", empty.gameObject);
			Button("Yes Button", empty.gameObject, skills, "StaminaYesButton");
			Button("No Button", empty.gameObject, skills, "StaminaNoButton");
			skills.Set("useSkillDialog", use).Set("staminaEmptyDialog", empty).Set("dialogOpenAnimator", open)
				.Set("dialogOpenAnimator2", Animator("Skill Dialog Open", animations)).Set("dialogCloseAnimator", close)
				.Set("skillNoButton", no);

			// The cut-in (shown until its animation ends), the guards and the aliens' effects (each ends after its time).
			var cutIn = Make<UI2DSprite>("Cut In", root, false);
			cutIn.gameObject.AddComponent<CutIn>().Set("cm", cellManager).Set("anim", cutIn.gameObject.AddComponent<Animator>());
			cutIn.GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { name = "Cut In" };
			cellManager.Set("cutIn", cutIn).Set("perfectionWall", Inactive("Perfection Wall", root))
				.Set("alienGuard", Inactive("Alien Guard", root)).Set("pauseGuard", Inactive("Pause Guard", root));
			foreach (var alien in new[] { "takolian", "ningenmodoki", "starCat", "mosquirian", "tivirian", "yellowMan", "kaerian",
				"tomatorian", "imorian", "aborian", "darkLord" })
			{
				var effect = Make<SkillEffect>(char.ToUpper(alien[0]) + alien.Substring(1) + " Effect", root, false).Set("cellManager", cellManager);
				effect.gameObject.AddComponent<UISprite>().spriteName = "effect_" + alien;
				cellManager.Set(alien + "Effect", effect.gameObject);
			}

			// Pause: the button opens the dialog and stops the play; its close button resumes. The help dialog's tabs.
			var pauseDialog = Dialog("Pause Dialog", root);
			var pause = Touchable(Make<OpenDialog>("Pause Button", root)).Set("dialog", pauseDialog.gameObject).Set("anim", pauseDialog)
				.Set("secondAnim", open).Set("cm", cellManager).Set("pause", true);
			pause.transform.localPosition = new Vector3(200f, 350f, 0f);
			Touchable(Make<CloseButtonOriginal>("Close Button", pauseDialog.gameObject)).Set("cm", cellManager).Set("dialog", pauseDialog.gameObject)
				.Set("pause", true).Set("anim", pauseDialog).Set("secondAnim", close);
			var help = Dialog("Help Dialog", root);
			Touchable(Make<OpenDialog>("Help Button", pauseDialog.gameObject)).Set("dialog", help.gameObject).Set("anim", help).Set("secondAnim", open);
			Touchable(Make<CloseButtonOriginal>("Close Button", help.gameObject)).Set("cm", cellManager).Set("dialog", help.gameObject)
				.Set("anim", help).Set("secondAnim", close);
			var helpDialog = help.gameObject.AddComponent<HelpDialog>();
			foreach (var tab in new[] { "howToPlay", "gimmick", "clearCondition" })
			{
				string name = char.ToUpper(tab[0]) + tab.Substring(1);
				var tabButton = Sprite(name + " Tab", help.gameObject, "tab_" + tab);
				Button(name + " Tab Button", tabButton.gameObject, helpDialog, name + "Push");
				helpDialog.Set(tab + "Object", Sprite(name, help.gameObject, "help_" + tab).gameObject).Set(tab + "Button", tabButton);
			}
			helpDialog.HowToPlayPush();
			cellManager.Set("pauseDialog", pauseDialog.gameObject);

			// The condition dialog: comes down with the stage's goals over a dim background and closes by itself.
			var dim = Sprite("Condition Background", root, "black");
			var condition = Dialog("Condition Dialog", root);
			condition.transform.localPosition = new Vector3(0f, 430f, 0f);
			var down = Animator("Condition Dialog Close", animations);
			var conditionClose = condition.gameObject.AddComponent<CloseButtonOriginal>().Set("cm", cellManager).Set("dialog", condition.gameObject)
				.Set("anim", condition).Set("secondAnim", down);
			condition.gameObject.AddComponent<ConditionDialog>().Set("anim", condition).Set("bg", dim.gameObject).Set("downAnim", down)
				.Set("cboOriginal", conditionClose);
			condition.runtimeAnimatorController = new RuntimeAnimatorController { name = "Condition Dialog Open" };
			cellManager.Set("conditionDialog", condition.gameObject).Set("conditionLabel", Label("Condition", condition.gameObject))
				.Set("conditionMovesLabel", Label("Condition Moves", condition.gameObject));

			// The tutorial: its manager, the skip button and the prefabs (a dialog with the talking alien, the fingers).
			var tutorialManager = Make<TutorialManager>("Tutorial", root);
			var skip = Button("Skip Button", root, cellManager, "TutorialEnd");
			skip.SetActive(false);
			cellManager.Set("tutorialSkipButton", skip);
			game.Set("tutorialManager", tutorialManager);
			foreach (int stage in new[] { 1, 2, 4, 6, 9, 16, 31, 46, 54, 92, 93, 94 })
				Engine.RegisterResource("Tutorial/Tutorial " + stage, TutorialPrefab(animations, stage));
		}

		/// <summary>A stage's tutorial: the dialog whose label spells out the texts beside the talking alien, and three fingers.</summary>
		static GameObject TutorialPrefab(GameObject parent, int stage)
		{
			var tutorial = Make<Tutorial>("Tutorial " + stage, parent);
			tutorial.tutorialDialog = Inactive("Tutorial Dialog", tutorial.gameObject);
			var character = Make<TutorialCharacter>("Alien", tutorial.tutorialDialog).Set("sprite", Sprite("Alien Sprite", tutorial.tutorialDialog, "tutorial_1"));
			tutorial.tutorialLabel = Make<TutorialLabel>("Text", tutorial.tutorialDialog).Set("label", Label("Label", tutorial.tutorialDialog))
				.Set("originalText", "").Set("tutorialCharacter", character);
			tutorial.tutorialFingerList = new List<GameObject>();
			for (int i = 1; i <= 3; i++)
				tutorial.tutorialFingerList.Add(Sprite("Finger " + i, tutorial.gameObject, "finger").gameObject);
			tutorial.tutorialFingerList.ForEach(finger => finger.SetActive(false));
			return tutorial.gameObject;
		}
	}
}
