/*
 * Runs the deck-selection mode of the UFO screen. It opens and closes the mode by swapping
 * animator controllers, builds one scrolling button per character whose table row has an
 * InsertDatetime, and writes deck changes back to the character database. DeckUfoSet switches
 * between DeckStart and DeckEnd using deckFlg. DeckStart calls Initialize, which loads
 * charaDataList and creates the buttons; DeckEnd destroys them and sends the deck to the server.
 * Every frame, Update wraps the buttons around the LeftLimit/RightLimit band and shows the
 * tutorial dialog once a 1.5 second delay has run out. iconNumber and buttonNumber hold a pending
 * icon/button pair that DeckSet registers and then resets to -1.
 */
using UnityEngine;
using System.Collections.Generic;

public class DeckSelectUfoManager : MonoBehaviour
{
	/// <summary>
	/// The ordinal of each value is used as an index into charaStatusLabelList by
	/// SetCharacterDataForDatabase. Gauge (2) has no case there, so its label only triggers a
	/// sprite refresh.
	/// </summary>
	public enum CharaStatus
	{
		Name,
		Skill,
		Gauge,
	}

	private const string deckTutorial = "deckTutorialSave";
	/// <summary>
	/// Stored in PlayerPrefs. 0 means the tutorial has not been dismissed, which is also what
	/// GetInt returns when the key is absent. TutorialOff sets it to 1.
	/// </summary>
	public int DeckTutorialSave
	{
		get { return PlayerPrefs.GetInt(deckTutorial); }
		set { PlayerPrefs.SetInt(deckTutorial, value); }
	}

	public const int Height = -268;
	/// <summary>
	/// Local x step between buttons when they are created. Button i is placed at -150 + parent x +
	/// i * 145, so i = 2 lands at 140 plus the parent's x.
	/// </summary>
	public const int NextWidth = 145;
	public const int SideLimit = 650;
	/// <summary>
	/// Width, LeftLimit and RightLimit are world-space x values used by DeckButtonSort. The band
	/// between the limits is 3.15 wide, and Width is the gap put between a wrapped button and the
	/// neighbour it snaps to.
	/// </summary>
	public const float Width = 0.3625031f;
	public const float LeftLimit = 248.4225f;
	public const float RightLimit = 251.5725f;
	public const float center = 250;
	public const float centerNear = 0.01f;

	[SerializeField]
	Animator ufoAnim;
	[SerializeField]
	Animator deckUfoStartAnim;
	[SerializeField]
	Animator deckUfoEndAnim;

	[SerializeField]
	Animator deckUfoStartAnim2;
	[SerializeField]
	Animator deckUfoEndAnim2;

	[SerializeField]
	Animator headerAnim;
	[SerializeField]
	Animator headerStartAnim;
	[SerializeField]
	Animator headerEndAnim;

	[SerializeField]
	Animator dialogOpenAnim;

	[SerializeField]
	bool deckFlg;
	[SerializeField]
	GameObject backFilter;

	[SerializeField]
	List<DeckIcon> deckIconList;

	[SerializeField]
	StageSelectUfoManager ssUfoManager;

	[SerializeField]
	UIPanel scrollView;

	[SerializeField]
	GameObject ufoTap;
	[SerializeField]
	GameObject deckRleaseDialog;
	[SerializeField]
	GameObject deckTutorialDialog;
	[SerializeField]
	GameObject startDialogDeckButton;
	[SerializeField]
	Animator notDeckSelectDialog;

	[SerializeField]
	GameObject removeZone;

	/// <summary>
	/// timer counts down in Update, and tutoFlg arms the delayed tutorial dialog; both are set by
	/// DeckStart/DeckStart2.
	/// </summary>
	float timer;
	bool tutoFlg;

	public bool dragFlg;

	//character
	[SerializeField]
	UI2DSprite charaSprite;
	[SerializeField]
	List<UILabel> charaStatusLabelList;
	[SerializeField]
	List<CharacterDto> charaDataList;

	[SerializeField]
	GameObject deckButtonScroll;
	[SerializeField]
	DeckButton deckButton;
	[SerializeField]
	List<DeckButton> deckButtonList;
	/// <summary>
	/// -1 in either field means nothing is pending. DeckSet passes both values to
	/// RegisterCharacterToDeck.
	/// </summary>
	public int iconNumber = -1;
	public int buttonNumber = -1;

	/// <summary>
	/// Counts the characters that have a table row with an InsertDatetime. With more than 3 (at
	/// least 4, the same threshold DeckStart uses), it enables the deck button and the UFO
	/// collider, and shows the tap hint and release dialog only while DeckTutorialSave is 0. With 3
	/// or fewer, those objects keep whatever state they already had.
	/// </summary>
	void OnEnable()
	{
		tutoFlg = false;

		if (charaDataList == null)
		{
			LoadCharacterDataForDatabase();
		}

		List<CharacterDto> tempList = new List<CharacterDto>();
		if(charaDataList == null)
		{
			return;
		}

		for(int i = 0, max = charaDataList.Count; i < max; i++)
		{
			if (charaDataList[i] == null)
			{
				continue;
			}

			// Reduces to "no table row, or no InsertDatetime". The same filter appears in
			// CreateDeckButtonList and CharacterDtoCount, so a change here must be made in all
			// three places for the counts to agree.
			if ((charaDataList[i].table == null)
				|| ((charaDataList[i].table != null) && (!charaDataList[i].table.InsertDatetime.HasValue)))
			{
				continue;
			}

			tempList.Add(charaDataList[i]);
		}

		if (tempList.Count > 3) {			
			startDialogDeckButton.SetActive (true);
			ufoAnim.GetComponent<BoxCollider> ().enabled = true;
			if (DeckTutorialSave == 0) {
				ufoTap.gameObject.SetActive (true);
				deckRleaseDialog.SetActive (true);
			} else {
				ufoTap.gameObject.SetActive (false);
				deckRleaseDialog.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Resets the pending selection, loads the character data if needed, and rebuilds the buttons.
	/// CreateDeckButtonList reads charaDataList.Count, so it needs the load to have succeeded.
	/// </summary>
	void Initialize()
	{
		InitNumber();

		if (charaDataList == null)//null参照
		{
			LoadCharacterDataForDatabase();
		}

		CreateDeckButtonList();
	}

	/// <summary>
	/// DeckButtonSort runs every frame while buttons exist. Once timer is below zero and tutoFlg is
	/// set, the dialog is activated again each frame until TutorialOff clears tutoFlg or the save
	/// flag becomes nonzero.
	/// </summary>
	void Update()
	{
		DeckButtonSort(deckButtonList);

		timer -= Time.deltaTime;
		if(timer < 0 && tutoFlg)
		{
			if (deckTutorialDialog == null)
			{
				return;
			}

			if (DeckTutorialSave == 0)
			{
				deckTutorialDialog.gameObject.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Fills every non-null label. The label's index i is interpreted as a CharaStatus, and number
	/// must be a valid index into charaDataList.
	/// </summary>
	public void CharacterDataUpdate(int number)
	{
		for(int i = 0, max = charaStatusLabelList.Count; i < max; i++)
		{
			if (charaStatusLabelList[i] == null)
			{
				continue;
			}

			SetCharacterDataForDatabase(number, i);
		}
	}

	/// <summary>
	/// An owned character (table row with a CharacterId) shows its master name, its skill
	/// description and a white-tinted sprite. Any other character shows "???" and a black tint,
	/// which turns the sprite into a silhouette. After the switch the sprite is reloaded and
	/// resized with MakePixelPerfect. For example, num 0 loads "Character/chara_1".
	/// </summary>
	void SetCharacterDataForDatabase(int num, int data)
	{
		CharaStatus status = (CharaStatus)data;
		switch (status)
		{
			case CharaStatus.Name:
				if (charaDataList[num].table != null)
				{
					if (charaDataList[num].table.CharacterId.HasValue)
					{
						charaStatusLabelList[data].text = charaDataList[num].master.Name;
						charaSprite.sprite2D = ResourceLoad("chara_" + (num + 1));
						charaSprite.color = new Color(1f, 1f, 1f, 1f);
					}
					else
					{
						charaStatusLabelList[data].text = "???";
						charaSprite.sprite2D = ResourceLoad("chara_" + (num + 1));
						charaSprite.color = new Color(0f, 0f, 0f, 1f);
					}
				}
				else
				{
					charaStatusLabelList[data].text = "???";
					charaSprite.sprite2D = ResourceLoad("chara_" + (num + 1));
					charaSprite.color = new Color(0f, 0f, 0f, 1f);
				}
				break;
			case CharaStatus.Skill:
				if (charaDataList[num].table != null)
				{
					if (charaDataList[num].table.CharacterId.HasValue)
					{
						charaStatusLabelList[data].text = charaDataList[num].skill.Description;
					}
					else
					{
						charaStatusLabelList[data].text = "???";
					}
				}
				else
				{
					charaStatusLabelList[data].text = "???";
				}
				break;
		}

		charaSprite.sprite2D = ResourceLoad("chara_" + (num + 1));
		charaSprite.MakePixelPerfect();
	}

	/// <summary>
	/// データベースから情報を引っ張る
	/// </summary>
	void LoadCharacterDataForDatabase()
	{
		// Leaves charaDataList unchanged when the database or its table is missing, so callers
		// recheck it for null afterwards.
		if(MainDatabaseController.Character == null)
		{
			return;
		}

		if(MainDatabaseController.Character.Table == null)
		{
			return;
		}

		charaDataList = MainDatabaseController.Character.Table;
	}

	/// <summary>
	/// Loads from a Resources folder under Character/; Resources.Load returns null when no sprite
	/// exists at that path.
	/// </summary>
	Sprite ResourceLoad(string alienName)
	{
		string path = "Character/" + alienName;

		return Resources.Load<Sprite>(path);
	}

	void CreateDeckButtonList()
	{
		// The list is replaced, not cleared; the previous instances are destroyed by DeckEnd
		// through DeckButtonDestroy.
		deckButtonList = new List<DeckButton>();

		//キャラ分だけ作る
		for(int i = 0, max = charaDataList.Count; i < max; i++)
		{
			if (charaDataList[i] == null)
			{
				continue;
			}

			if ((charaDataList[i].table == null)
				|| ((charaDataList[i].table != null) && (!charaDataList[i].table.InsertDatetime.HasValue)))
			{
				continue;
			}

			// The template is cloned and parented to the scroll container, and its name is
			// suffixed with the data index. Its x uses the full-list index i, so each skipped
			// character leaves a 145-unit gap. Its y is 500 below the template.
			DeckButton instance = Instantiate(deckButton) as DeckButton;
			instance.gameObject.name += " " + i;
			instance.transform.parent = deckButtonScroll.transform;
			instance.transform.localScale = new Vector3(1, 1, 1);
			instance.transform.localPosition = new Vector3(-150f + transform.localPosition.x + i * NextWidth, deckButton.transform.localPosition.y - 500, transform.localPosition.z);

			bool owned = false;
			if (charaDataList[i].table != null)
			{
				if (charaDataList[i].table.CharacterId.HasValue)
				{
					owned = true;
				}
				else
				{
					owned = false;
				}
			}
			else
			{
				owned = false;
			}

			string name = charaDataList[i].master.Name;
			// The gauge line is picked by Stamina: up to 100 is very easy, 101–500 easy, 501–1000
			// hard, and above 1000 or no value is very hard. For example, Stamina 300 appends
			// "Easy to accumulate.".
			string skill = "[スキル]\n" + charaDataList[i].skill.Description + "\n\n" + "[回復ゲージ]\n";
			if (!Utility.Japanese)
			{
				skill = "[Skill]\n" + charaDataList[i].skill.Description + "\n\n" + "[Gauge]\n";
			}

			if (Utility.Japanese)
			{
				if (charaDataList[i].master.Stamina.HasValue && charaDataList[i].master.Stamina.Value <= 100)
				{
					skill += "とても溜まりやすい";
				}
				else if (charaDataList[i].master.Stamina.HasValue && charaDataList[i].master.Stamina.Value > 100 && charaDataList[i].master.Stamina.Value <= 500)
				{
					skill += "溜まりやすい";
				}
				else if (charaDataList[i].master.Stamina.HasValue && charaDataList[i].master.Stamina.Value > 500 && charaDataList[i].master.Stamina.Value <= 1000)
				{
					skill += "溜まりにくい";
				}
				else
				{
					skill += "とても溜まりにくい";
				}
			}
			else
			{
				if (charaDataList[i].master.Stamina.HasValue && charaDataList[i].master.Stamina.Value <= 100)
				{
					skill += "Very easy to accumulate.";
				}
				else if (charaDataList[i].master.Stamina.HasValue && charaDataList[i].master.Stamina.Value > 100 && charaDataList[i].master.Stamina.Value <= 500)
				{
					skill += "Easy to accumulate.";
				}
				else if (charaDataList[i].master.Stamina.HasValue && charaDataList[i].master.Stamina.Value > 500 && charaDataList[i].master.Stamina.Value <= 1000)
				{
					skill += "Hard to accumulate.";
				}
				else
				{
					skill += "Very hard to accumulate";
				}
			}

			Sprite sprite = ResourceLoad("chara_" + (i + 1));

			// The button receives the data index i, matching the sprite number i + 1.
			instance.Initialize(sprite, i, name, skill, owned);

			deckButtonList.Add(instance);
			instance.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Makes Count passes so that a chain of wraps settles within one frame. A button past
	/// RightLimit jumps to Width left of the next button (the last one uses the first). A button
	/// past LeftLimit jumps to Width right of the previous button (the first one uses the last).
	/// For example, if the next button is at 249.0, a wrapped button goes to 249.0 - 0.3625 =
	/// 248.6375.
	/// </summary>
	void DeckButtonSort(List<DeckButton> deckButtonList)
	{
		if (deckButtonList == null)
		{
			return;
		}

		for (int j = 0, max2 = deckButtonList.Count; j < max2; j++)
		{
			for(int i = 0, max = deckButtonList.Count; i < max; i++)
			{
				if (deckButtonList[i] == null)
				{
					continue;
				}

				if(deckButtonList[i].transform.position.x > RightLimit)
				{
					if(i < max - 1)
					{
						deckButtonList[i].transform.position = deckButtonList[i + 1].transform.position + Vector3.right * -Width;
					}
					else
					{
						deckButtonList[i].transform.position = deckButtonList[0].transform.position + Vector3.right * -Width;
					}
				}
				if(deckButtonList[i].transform.position.x < LeftLimit)
				{
					if (i > 0)
					{
						deckButtonList[i].transform.position = deckButtonList[i - 1].transform.position + Vector3.right * Width;
					}
					else
					{
						deckButtonList[i].transform.position = deckButtonList[max - 1].transform.position + Vector3.right * Width;
					}
				}
			}
		}
	}

	/// <summary>
	/// Destroys the button objects but keeps the list. The destroyed entries compare equal to null
	/// in Unity, so Update's sort skips them until CreateDeckButtonList replaces the list.
	/// </summary>
	void DeckButtonDestroy()
	{
		for(int i = 0, max = deckButtonList.Count; i < max; i++)
		{
			if (deckButtonList[i] == null)
			{
				continue;
			}

			Destroy(deckButtonList[i].gameObject);
		}
	}

	/// <summary>
	/// deckFlg is set true by DeckStart/DeckStart2 only when they get past the character-count
	/// check, so a refused start leaves the next call trying to open again.
	/// </summary>
	public void DeckUfoSet()
	{
		if (!deckFlg)
		{
			DeckStart();
		}
		else
		{
			DeckEnd();
		}
	}

	/// <summary>
	/// With fewer than 4 qualifying characters, it plays the dialog-open controller on
	/// notDeckSelectDialog and returns without entering deck mode. Each animator is disabled while
	/// its controller is swapped and then re-enabled, so it starts on the new controller.
	/// </summary>
	public void DeckStart()
	{
		if (CharacterDtoCount() < 4) {
			notDeckSelectDialog.enabled = false;
			notDeckSelectDialog.runtimeAnimatorController = dialogOpenAnim.runtimeAnimatorController;
			notDeckSelectDialog.enabled = true;
			notDeckSelectDialog.gameObject.SetActive (true);
			return;
		}
			
		removeZone.SetActive(true);
		tutoFlg = true;
		// Delay in seconds before Update may show the tutorial dialog.
		timer = 1.5f;
		ufoTap.gameObject.SetActive(false);
		// Puts the scroll view back at x 0 with no clip offset, so the list starts from its
		// beginning.
		scrollView.transform.localPosition = new Vector3(0, scrollView.transform.localPosition.y, scrollView.transform.localPosition.z);
		scrollView.clipOffset = new Vector2(0, 0);

		for(int i = 0, max = deckIconList.Count; i < max; i++)
		{
			deckIconList[i].gameObject.SetActive(true);
		}

        headerAnim.gameObject.SetActive(true);

        backFilter.SetActive(true);
		Initialize();
		deckFlg = true;

		//アニメーション
		ufoAnim.enabled = false;
		headerAnim.enabled = false;

		ufoAnim.runtimeAnimatorController = deckUfoStartAnim.runtimeAnimatorController;
		headerAnim.runtimeAnimatorController = headerStartAnim.runtimeAnimatorController;

		ufoAnim.enabled = true;
		headerAnim.enabled = true;

		// Records entry through this path as type 1; DeckStart2 sends 2.
		DeckSelectEnterSend (1);
	}

	/// <summary>
	/// Same as DeckStart, except that it plays deckUfoStartAnim2 and logs type 2.
	/// </summary>
	public void DeckStart2()
	{
		if (CharacterDtoCount() < 4) {
			notDeckSelectDialog.enabled = false;
			notDeckSelectDialog.runtimeAnimatorController = dialogOpenAnim.runtimeAnimatorController;
			notDeckSelectDialog.enabled = true;
			notDeckSelectDialog.gameObject.SetActive (true);
			return;
		}

		removeZone.SetActive(true);
		tutoFlg = true;
		timer = 1.5f;
		ufoTap.gameObject.SetActive(false);
		scrollView.transform.localPosition = new Vector3(0, scrollView.transform.localPosition.y, scrollView.transform.localPosition.z);
		scrollView.clipOffset = new Vector2(0, 0);

		for(int i = 0, max = deckIconList.Count; i < max; i++)
		{
			deckIconList[i].gameObject.SetActive(true);
		}

		headerAnim.gameObject.SetActive(true);

		backFilter.SetActive(true);
		Initialize();
		deckFlg = true;

		//アニメーション
		ufoAnim.enabled = false;
		headerAnim.enabled = false;

		ufoAnim.runtimeAnimatorController = deckUfoStartAnim2.runtimeAnimatorController;
		headerAnim.runtimeAnimatorController = headerStartAnim.runtimeAnimatorController;

		ufoAnim.enabled = true;
		headerAnim.enabled = true;

		DeckSelectEnterSend (2);
	}

	/// <summary>
	/// Reverses DeckStart: hides the icons and remove zone, destroys the buttons, plays the end
	/// animations and resets the scroll. It then has MainManager send the deck to the server.
	/// tutoFlg is left as it was.
	/// </summary>
	public void DeckEnd()
	{
		for(int i = 0, max = deckIconList.Count; i < max; i++)
		{
			deckIconList[i].gameObject.SetActive(false);
		}

		removeZone.SetActive(false);

		DeckButtonDestroy();
		deckFlg = false;

		//アニメーション
		ufoAnim.enabled = false;
		headerAnim.enabled = false;

		ufoAnim.runtimeAnimatorController = deckUfoEndAnim.runtimeAnimatorController;
		headerAnim.runtimeAnimatorController = headerEndAnim.runtimeAnimatorController;

		backFilter.SetActive(false);

		ufoAnim.enabled = true;
		headerAnim.enabled = true;

		scrollView.transform.localPosition = new Vector3(0, scrollView.transform.localPosition.y, scrollView.transform.localPosition.z);
		scrollView.clipOffset = new Vector2(0, 0);

		//ここでデッキ設定情報をサーバーに送る
		MainManager.UserDeckSend();
	}

	/// <summary>
	/// Same as DeckEnd, except that it plays deckUfoEndAnim2 for the UFO.
	/// </summary>
	public void DeckEnd2()
	{
		for(int i = 0, max = deckIconList.Count; i < max; i++)
		{
			deckIconList[i].gameObject.SetActive(false);
		}

		removeZone.SetActive(false);

		DeckButtonDestroy();
		deckFlg = false;

		//アニメーション
		ufoAnim.enabled = false;
		headerAnim.enabled = false;

		ufoAnim.runtimeAnimatorController = deckUfoEndAnim2.runtimeAnimatorController;
		headerAnim.runtimeAnimatorController = headerEndAnim.runtimeAnimatorController;

		backFilter.SetActive(false);

		ufoAnim.enabled = true;
		headerAnim.enabled = true;

		scrollView.transform.localPosition = new Vector3(0, scrollView.transform.localPosition.y, scrollView.transform.localPosition.z);
		scrollView.clipOffset = new Vector2(0, 0);

		//ここでデッキ設定情報をサーバーに送る
		MainManager.UserDeckSend();
	}

	//キャラを設定する
	public void DeckSet()
	{
		// When the stored deck is null or empty, it returns without registering the pair and
		// without resetting iconNumber and buttonNumber.
		CharacterDto[] deckData = MainDatabaseController.Character.LoadCharacterFromDeck();
		if(deckData == null || deckData.Length <= 0)
		{
			return;
		}

		if(deckData.Length >= 1)
		{
			// Registers the pending pair, clears it, reloads the database, and gives
			// StageSelectUfoManager the freshly loaded deck.
			MainDatabaseController.Character.RegisterCharacterToDeck(iconNumber, buttonNumber);
		}

		InitNumber();

		MainDatabaseController.Character.Load();
		if(ssUfoManager != null)
		{
			ssUfoManager.Initialize(MainDatabaseController.Character.LoadCharacterFromDeck());
		}

		MainDatabaseController.Character.Load();
	}

	public void InitNumber()
	{
		iconNumber = -1;
		buttonNumber = -1;
	}

	/// <summary>
	/// PlayerPrefs.Save writes the flag to disk immediately, so the tutorial stays dismissed after
	/// an unexpected exit.
	/// </summary>
	public void TutorialOff()
	{
		tutoFlg = false;
		DeckTutorialSave = 1;
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Inserts a history record with code 4 and the given type. Nothing is sent when GenerateId
	/// equals either of the two fixed ids.
	/// </summary>
	void DeckSelectEnterSend(int type)
	{
		if (Utility.GenerateId != "hhmdk81h" && Utility.GenerateId != "ybpmejmf") {
			Cross.WebService.Service.InsertCommonHistory (4, Utility.GenerateId, null, null, type);
		}
	}

	/// <summary>
	/// Same filter as OnEnable; returns 0 when no character data can be loaded.
	/// </summary>
	int CharacterDtoCount()
	{
		if (charaDataList == null)
		{
			LoadCharacterDataForDatabase();
		}

		List<CharacterDto> tempList = new List<CharacterDto>();
		if(charaDataList == null)
		{
			return 0;
		}

		for(int i = 0, max = charaDataList.Count; i < max; i++)
		{
			if (charaDataList[i] == null)
			{
				continue;
			}

			if ((charaDataList[i].table == null)
				|| ((charaDataList[i].table != null) && (!charaDataList[i].table.InsertDatetime.HasValue)))
			{
				continue;
			}

			tempList.Add(charaDataList[i]);
		}	

		return tempList.Count;
	}
}
