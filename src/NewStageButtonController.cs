/*
 * Builds the stage-select map at runtime and keeps it in sync with progress and scrolling.
 * Initialize copies the button, world and background parent prefabs, links each button back to
 * this controller, scrolls to the last played stage and shades locked stages from the stage
 * database. After Initialize, Update culls off-screen items, plays the stage-unlock effect and
 * moves the user's machine marker. UserMachineMoveStart starts a marker move, and the stage opens
 * through the StageSelectManager when the move ends. The create, create2 and bgCreate inspector
 * toggles act as one-shot editor buttons that add copies of the layout.
 */
using UnityEngine;
using Cross;
using System.Collections.Generic;

public class NewStageButtonController : MonoBehaviour
{
	#region Fields
	/// <summary>
	/// Static so that other scripts, such as OptionSwitch, can ignore input while the machine
	/// marker is moving; set in UserMachineMoveStart and cleared when the move ends.
	/// </summary>
	public static bool MachineMoveFlg = false;
    #endregion

    #region Properties
    public List<StageDto> StageData { get; private set; }
    #endregion

    #region Private Fields
	public bool create;
	public int count;

	public bool create2;
	public int count2;

	public bool bgCreate;
	public int bgCount;

	/// <summary>
	/// Lerp progress from 0 to 1 for the marker move; moveFrom and moveTo hold Vector3.zero while
	/// no move is pending.
	/// </summary>
	private float time;
	private Vector3 moveFrom;
	private Vector3 moveTo;
	private bool moveFlg;
	/// <summary>
	/// Stays false until Initialize finishes, so Update does nothing before the generated lists
	/// exist.
	/// </summary>
	private bool firstFlg;
	#endregion

	[SerializeField]
	private NewStageButton originalNewStageButton;

	[SerializeField]
	private List<NewStageButton> newStageButtonList;

	[SerializeField]
	private GameObject scrollView;

	[SerializeField]
	private UIPanel scrollViewPanel;

	[SerializeField]
	private List<GameObject> worldList;

	[SerializeField]
	private List<GameObject> backGroundList;

	[SerializeField]
	private List<NewStageButton> first15List;

	[SerializeField]
	private GameObject originalBackGround;

	[SerializeField]
	private GameObject perfectionWall;

	[SerializeField]
	private GameObject bonusEffect;

	[SerializeField]
	private GameObject userMachine;

	[SerializeField]
	private StageSelectManager ssm;

	[SerializeField]
	private GameObject allParent;

	[SerializeField]
	private ButtonParent buttonParent;

	[SerializeField]
	private WorldParent worldParent;

	[SerializeField]
	private BackGroundParent bgParent;

	//解放演出
	private bool releaseEffectFlg;
	private bool releaseEffectStartFlg;
	private Color releaseColor;
	/// <summary>
	/// Lerp units per second, so a full move takes about 1 / 2.5 = 0.4 seconds.
	/// </summary>
	private float moveSpeed = 2.5f;
	/// <summary>
	/// One-based stage whose icon is opened through the StageSelectManager when the marker arrives.
	/// </summary>
	private int stageNumber = 1;
	private float releaseTimer = 0.5f;
	/// <summary>
	/// Zero-based index into newStageButtonList of the stage being unlocked.
	/// </summary>
	private int releaseStage = 1;

	private void ScrollSet()
	{
		// Converts the one-based last played stage to a list index; values of 0 or less fall back
		// to the first button.
		int stageNum = StageSelectManagerBase.LastPlayStage - 1;

		if (stageNum <= 0)
		{
			stageNum = 0;
		}

		if (newStageButtonList == null || newStageButtonList.Count <= stageNum || newStageButtonList[stageNum] == null)
		{
			return;
		}

		// Scrolls only when the button sits above y 50. For a button at y 400, the content moves
		// to y -400 and the clip offset to 400, so the panel's view follows the content and the
		// button comes into view.
		if (newStageButtonList[stageNum].transform.localPosition.y > 50.0f)
		{
			scrollView.transform.localPosition = new Vector3(scrollView.transform.localPosition.x,
				-newStageButtonList[stageNum].transform.localPosition.y, scrollView.transform.localPosition.z);

			scrollViewPanel.clipOffset = new Vector2(scrollViewPanel.clipOffset.x,
				newStageButtonList[stageNum].transform.localPosition.y);
		}
	}


	public void Initialize()
	{
		// Order matters: ButtonSet needs the generated buttons, and ScrollSet reads the generated
		// list.
		newStageButtonList = GenerateNewStageButton(buttonParent, allParent);
		ButtonSet();
		worldList = GenerateWorld(worldParent, allParent);
		backGroundList = this.GenerateBackGround(bgParent, this.gameObject);
		ScrollSet();

		// This clamp runs after ScrollSet, which clamps only its own local index.
		if (StageSelectManagerBase.LastPlayStage < 1) StageSelectManagerBase.LastPlayStage = 1;

		Vector3 posVec = this.newStageButtonList[StageSelectManagerBase.LastPlayStage - 1].transform.localPosition;

		for (int i = 0, count = this.newStageButtonList.Count; i < count; i++)
		{
			if (this.newStageButtonList[i] == null || MainDatabaseController.Stage == null) continue;

			// Stage ids are one-based, so index i reads stage i + 1; a null result means the stage
			// is not unlocked and gets the dark, starless look.
			StageDto dto = MainDatabaseController.Stage.LoadStageFromStageId(i + 1);

			if (dto == null)
			{
				this.newStageButtonList[i].icon.spriteName = "bt_stage_new_off";
				this.newStageButtonList[i].point1.spriteName = "dot_2";
				this.newStageButtonList[i].point2.spriteName = "dot_2";
				this.newStageButtonList[i].label.effectColor = new Color(0.2f, 0.2f, 0.2f);
				this.newStageButtonList[i].stageIconStar.Initialize(0);
			}
			else
			{
				// A missing table or star count gives zero stars.
				int starCnt = (dto.table != null && dto.table.StarCount != null) ? dto.table.StarCount.Value : 0;
				this.newStageButtonList[i].stageIconStar.Initialize(starCnt);
			}
		}

		// ReleaseFlg is set by a scene change button that carried a next stage. The newly opened
		// stage first shows as locked so that ReleaseEffect can reveal it, and its label colour is
		// saved for that reveal.
		if (StageSelectManager.ReleaseFlg)
		{
			this.releaseTimer = 1.0f;
			this.releaseStage = StageSelectManagerBase.LastPlayStage - 1;
			this.newStageButtonList[this.releaseStage].icon.spriteName = "bt_stage_new_off";
			this.newStageButtonList[this.releaseStage].point1.spriteName = "dot_2";
			this.newStageButtonList[this.releaseStage].point2.spriteName = "dot_2";
			this.releaseColor = this.newStageButtonList[this.releaseStage].label.effectColor;
			this.newStageButtonList[this.releaseStage].label.effectColor = new Color(0.2f, 0.2f, 0.2f);
			this.newStageButtonList[this.releaseStage].stageIconStar.Initialize(0);
			this.releaseEffectFlg = true;
			this.releaseEffectStartFlg = true;
			StageSelectManager.ReleaseFlg = false;

			// Shown for the length of the unlock effect and hidden again when the effect ends.
			this.perfectionWall.SetActive(true);

			// During an unlock, the marker starts on the previous stage (index LastPlayStage - 2),
			// so LastPlayStage must be at least 2 here.
			posVec = this.newStageButtonList[StageSelectManagerBase.LastPlayStage - 2].transform.localPosition;
		}

		// The marker always sits 35 right of and 50 above its stage button; UserMachineMoveStart
		// uses the same offset.
		this.userMachine.transform.localPosition = new Vector3(posVec.x + 35.0f, posVec.y + 50.0f, posVec.z);
		this.firstFlg = true;
	}

	private void Update()
	{
		if (this.firstFlg == false) return;

		this.ButtonSort();
		this.WorldSort();
		this.BackgroundSort();
		this.ReleaseEffect();
		this.UserMachineMove();
	}

	private void OnValidate()
	{
		// Runs in the editor when inspector values change, so ticking create2 or bgCreate adds
		// copies once and the method clears the flag.
		CreateOneWorldStage();
		CreateBackGround();
	}

	#region Private Methods
	private void OriginalTest()
	{
		if (create)
		{
			count++;
			NewStageButton button = (NewStageButton)Instantiate(originalNewStageButton);
			button.transform.parent = originalNewStageButton.transform.parent;
			button.transform.localScale = new Vector3(1, 1, 1);
			button.transform.localPosition = Vector3.zero;
			button.stageNumber = count;
			button.gameObject.name = originalNewStageButton.gameObject.name + " " + count;
			button.label.text = count.ToString();
			newStageButtonList.Add(button);
			button.gameObject.SetActive(true);
			create = false;
		}
	}

	private void CreateOneWorldStage()
	{
		if (create2)
		{
			this.count2++;

			// Each press copies the first 15 buttons one block higher. With count2 = 2, the button
			// for stage 3 becomes stage 33, placed 1960.6 above the original.
			for (int i = 0, count = this.first15List.Count; i < count; i++)
			{
				if (this.first15List[i] == null) continue;

				NewStageButton button = (NewStageButton)Instantiate(this.first15List[i]);
				button.transform.parent = this.originalNewStageButton.transform.parent;
				button.transform.localScale = new Vector3(1, 1, 1);
				button.transform.localPosition = new Vector3(this.first15List[i].transform.localPosition.x, this.first15List[i].transform.localPosition.y + 980.3f * this.count2, this.first15List[i].transform.localPosition.z);

				button.stageNumber = this.first15List[i].stageNumber + 15 * this.count2;
				button.gameObject.name = this.originalNewStageButton.gameObject.name + " " + (this.first15List[i].stageNumber + 15 * this.count2);
				button.label.text = (this.first15List[i].stageNumber + 15 * this.count2).ToString();
				this.newStageButtonList.Add(button);
				button.gameObject.SetActive(true);
			}

			this.create2 = false;
		}
	}

	private void CreateBackGround()
	{
		if (this.bgCreate)
		{
			this.bgCount++;
			GameObject background = (GameObject)Instantiate(this.originalBackGround);
			background.transform.parent = this.originalBackGround.transform.parent;
			background.transform.localScale = new Vector3(1, 1, 1);
			// The offset uses bgCount - 1, so the first copy lands on the original's position, the
			// second 798 above it, and so on.
			background.transform.localPosition = new Vector3(this.originalBackGround.transform.localPosition.x, this.originalBackGround.transform.localPosition.y + 798.0f * (this.bgCount - 1), this.originalBackGround.transform.localPosition.z);
			background.gameObject.name = this.originalBackGround.gameObject.name + " " + this.bgCount;
			// Each later copy gets a lower depth, so newer backgrounds draw beneath older ones.
			background.GetComponent<UI2DSprite>().depth = background.GetComponent<UI2DSprite>().depth - this.bgCount;
			this.backGroundList.Add(background);
			background.gameObject.SetActive(true);
			this.bgCreate = false;
		}
	}

	private void ButtonSort()
	{
		for (int i = 0; i < this.newStageButtonList.Count; i++)
		{
			// Hides buttons whose world y falls outside the narrow band 248.847 to 251.205.
			// Buttons at index 131 and above skip hiding and are kept active.
			if (this.newStageButtonList[i].transform.position.y < 248.847f || this.newStageButtonList[i].transform.position.y > 251.205f)
			{
				if (i < 131)
				{
					if (this.newStageButtonList[i].gameObject.activeSelf) this.newStageButtonList[i].gameObject.SetActive(false);
					continue;
				}
			}

			if (this.newStageButtonList[i].gameObject.activeSelf == false) this.newStageButtonList[i].gameObject.SetActive(true);
		}
	}

	private void WorldSort()
	{
		for (int i = 0; i < this.worldList.Count; i++)
		{
			// Uses the same culling as ButtonSort, but with a wider band of 245.847 to 254.205 for
			// world objects.
			if (this.worldList[i].transform.position.y < 245.847f || this.worldList[i].transform.position.y > 254.205f)
			{
				if (i < 131)
				{
					if (this.worldList[i].gameObject.activeSelf) this.worldList[i].gameObject.SetActive(false);
					continue;
				}
			}

			if (this.worldList[i].gameObject.activeSelf == false) this.worldList[i].gameObject.SetActive(true);
		}
	}

	private void BackgroundSort()
	{
		for (int i = 0; i < backGroundList.Count; i++)
		{
			// Uses the same band and index rule as WorldSort, applied to background objects.
			if (backGroundList[i].transform.position.y < 245.847f || backGroundList[i].transform.position.y > 254.205f)
			{
				if (i < 131)
				{
					if (backGroundList[i].gameObject.activeSelf) backGroundList[i].gameObject.SetActive(false);
					continue;
				}
			}

			if (backGroundList[i].gameObject.activeSelf == false) backGroundList[i].gameObject.SetActive(true);
		}
	}

	private void ReleaseEffect()
	{
		if (!this.releaseEffectFlg) return;

		// The timer falls by a fixed 0.015 per frame rather than by elapsed time. Starting from
		// 1.0, an effect spawns on about 66 frames, and the stage is clicked about 34 frames after
		// the reveal.
		this.releaseTimer -= 0.015f;

		if (this.releaseTimer > 0.0f)
		{
			this.EffectCreate();
		}
		else if (this.releaseTimer <= 0.0f && this.releaseEffectStartFlg)
		{
			this.newStageButtonList[this.releaseStage].icon.spriteName = "bt_stage_new";
			this.newStageButtonList[this.releaseStage].point1.spriteName = "dot";
			this.newStageButtonList[this.releaseStage].point2.spriteName = "dot";
			this.newStageButtonList[this.releaseStage].label.effectColor = this.releaseColor;
			this.newStageButtonList[this.releaseStage].stageIconStar.Initialize(0);
			this.newStageButtonList[this.releaseStage].icon.GetComponent<ButtonTapAnimation>().TapAnimation();
			this.releaseEffectStartFlg = false;
		}
		else if (this.releaseTimer <= -0.5f)
		{
			// Triggers the newly unlocked button's own click once the pause has passed, then
			// removes the wall.
			this.newStageButtonList[this.releaseStage].OnClick();
			this.releaseEffectFlg = false;
			this.perfectionWall.SetActive(false);
		}
	}

	public void EffectCreate()
	{
		GameObject effect = (GameObject)Instantiate(this.bonusEffect);
		// Parenting to the button first puts the effect at the button's position. Reparenting to
		// this controller keeps that world position, because the Unity parent setter preserves it,
		// but detaches the effect from the button.
		effect.transform.parent = this.newStageButtonList[this.releaseStage].transform;
		effect.transform.localScale = new Vector3(1, 1, 1);
		effect.transform.localPosition = Vector3.zero;
		effect.transform.parent = this.transform;
		effect.gameObject.SetActive(true);
	}

	public void UserMachineMove()
	{
		// Zero vectors mean no move is pending.
		if (!this.moveFlg || this.moveFrom == Vector3.zero || this.moveTo == Vector3.zero) return;

		this.time += Time.deltaTime * this.moveSpeed;
		this.userMachine.transform.localPosition = Vector3.Lerp(moveFrom, moveTo, time);

		// The move also ends at once when the start and end points match. On finishing, the stored
		// stage is opened and the static flag is released.
		if (this.time > 1.0f || this.moveFrom == this.moveTo)
		{
			this.time = 1.0f;
			this.moveFlg = false;
			this.moveFrom = Vector3.zero;
			this.moveTo = Vector3.zero;
			this.ssm.OnClickStageIcon(this.stageNumber);
			MachineMoveFlg = false;
		}
	}

	public void UserMachineMoveStart(int stageNumber)
	{
		MachineMoveFlg = true;
		this.stageNumber = stageNumber;
		this.time = 0.0f;
		this.moveFrom = this.userMachine.transform.localPosition;
		// stageNumber is one-based, so it reads index stageNumber - 1; the target uses the same
		// +35 / +50 offset as Initialize.
		Vector3 posVec = newStageButtonList[stageNumber - 1].transform.localPosition;
		this.moveTo = new Vector3(posVec.x + 35.0f, posVec.y + 50.0f, posVec.z);
		this.moveFlg = true;
	}

	private void ButtonSet()
	{
		for (int i = 0; i < newStageButtonList.Count; i++)
		{
			// Only buttons without a controller reference are linked to this one.
			if (newStageButtonList[i].nsbc == null) newStageButtonList[i].nsbc = this;
		}
	}

	private GameObject GenerateObject(GameObject original, GameObject parentObj)
	{
		GameObject obj = (GameObject)Instantiate(original);
		obj.transform.parent = parentObj.transform;
		obj.transform.localScale = new Vector3(1, 1, 1);
		obj.transform.localPosition = original.transform.localPosition;
		obj.gameObject.SetActive(true);
		return obj;
	}

	/// <summary>
	/// Copies the button parent prefab under parentObj at the prefab's local position and returns
	/// the list held by the copy, so the returned buttons are the copies' own children.
	/// GenerateWorld and GenerateBackGround follow the same pattern for their parents.
	/// </summary>
	private List<NewStageButton> GenerateNewStageButton(ButtonParent original, GameObject parentObj)
	{
		ButtonParent obj = (ButtonParent)Instantiate(original);
		obj.transform.parent = parentObj.transform;
		obj.transform.localScale = new Vector3(1, 1, 1);
		obj.transform.localPosition = original.transform.localPosition;
		obj.gameObject.SetActive(true);
		return obj.newStageButtonPrefabList;
	}

	private List<GameObject> GenerateWorld(WorldParent original, GameObject parentObj)
	{
		WorldParent obj = (WorldParent)Instantiate(original);
		obj.transform.parent = parentObj.transform;
		obj.transform.localScale = new Vector3(1, 1, 1);
		obj.transform.localPosition = original.transform.localPosition;
		obj.gameObject.SetActive(true);
		return obj.worldPrefabList;
	}

	private List<GameObject> GenerateBackGround(BackGroundParent original, GameObject parentObj)
	{
		BackGroundParent obj = (BackGroundParent)Instantiate(original);
		obj.transform.parent = parentObj.transform;
		obj.transform.localScale = new Vector3(1, 1, 1);
		obj.transform.localPosition = original.transform.localPosition;
		obj.gameObject.SetActive(true);
		return obj.bgGroundPrefabList;
	}
	#endregion
}
