using UnityEngine;
using Cross;
using System.Collections.Generic;

public class NewStageButtonController : MonoBehaviour
{
	#region Fields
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

	private float time;
	private Vector3 target;
	private Vector3 target2;
	private bool moveFlg;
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
	private float aSpeed = 2.5f;
	private int stageNumber = 1;
	private float releaseTimer = 0.5f;
	private int releaseStage = 1;

	private void ScrollSet()
	{
		int stageNum = StageSelectManagerBase.LastPlayStage - 1;

		if (stageNum <= 0)
		{
			stageNum = 0;
		}

		if (newStageButtonList == null || newStageButtonList.Count <= stageNum || newStageButtonList[stageNum] == null)
		{
			return;
		}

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
		newStageButtonList = GenerateNewStageButton(buttonParent, allParent);
		ButtonSet();
		worldList = GenerateWorld(worldParent, allParent);
		backGroundList = this.GenerateBackGround(bgParent, this.gameObject);
		ScrollSet();

		if (StageSelectManagerBase.LastPlayStage < 1) StageSelectManagerBase.LastPlayStage = 1;

		Vector3 posVec = this.newStageButtonList[StageSelectManagerBase.LastPlayStage - 1].transform.localPosition;

		for (int i = 0, count = this.newStageButtonList.Count; i < count; i++)
		{
			if (this.newStageButtonList[i] == null || MainDatabaseController.Stage == null) continue;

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
				int starCnt = (dto.table != null && dto.table.StarCount != null) ? dto.table.StarCount.Value : 0;
				this.newStageButtonList[i].stageIconStar.Initialize(starCnt);
			}
		}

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

			this.perfectionWall.SetActive(true);

			posVec = this.newStageButtonList[StageSelectManagerBase.LastPlayStage - 2].transform.localPosition;
		}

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
		CreateOneWolrdStage();
		CreateBackGround();
	}

	#region Private Methods
	private void OriginalTest()
	{
		if (create)
		{
			count++;
			NewStageButton boj = (NewStageButton)Instantiate(originalNewStageButton);
			boj.transform.parent = originalNewStageButton.transform.parent;
			boj.transform.localScale = new Vector3(1, 1, 1);
			boj.transform.localPosition = Vector3.zero;
			boj.stageNumber = count;
			boj.gameObject.name = originalNewStageButton.gameObject.name + " " + count;
			boj.label.text = count.ToString();
			newStageButtonList.Add(boj);
			boj.gameObject.SetActive(true);
			create = false;
		}
	}

	private void CreateOneWolrdStage()
	{
		if (create2)
		{
			this.count2++;

			for (int i = 0, count = this.first15List.Count; i < count; i++)
			{
				if (this.first15List[i] == null) continue;

				NewStageButton boj = (NewStageButton)Instantiate(this.first15List[i]);
				boj.transform.parent = this.originalNewStageButton.transform.parent;
				boj.transform.localScale = new Vector3(1, 1, 1);
				boj.transform.localPosition = new Vector3(this.first15List[i].transform.localPosition.x, this.first15List[i].transform.localPosition.y + 980.3f * this.count2, this.first15List[i].transform.localPosition.z);

				boj.stageNumber = this.first15List[i].stageNumber + 15 * this.count2;
				boj.gameObject.name = this.originalNewStageButton.gameObject.name + " " + (this.first15List[i].stageNumber + 15 * this.count2);
				boj.label.text = (this.first15List[i].stageNumber + 15 * this.count2).ToString();
				this.newStageButtonList.Add(boj);
				boj.gameObject.SetActive(true);
			}

			this.create2 = false;
		}
	}

	private void CreateBackGround()
	{
		if (this.bgCreate)
		{
			this.bgCount++;
			GameObject boj = (GameObject)Instantiate(this.originalBackGround);
			boj.transform.parent = this.originalBackGround.transform.parent;
			boj.transform.localScale = new Vector3(1, 1, 1);
			boj.transform.localPosition = new Vector3(this.originalBackGround.transform.localPosition.x, this.originalBackGround.transform.localPosition.y + 798.0f * (this.bgCount - 1), this.originalBackGround.transform.localPosition.z);
			boj.gameObject.name = this.originalBackGround.gameObject.name + " " + this.bgCount;
			boj.GetComponent<UI2DSprite>().depth = boj.GetComponent<UI2DSprite>().depth - this.bgCount;
			this.backGroundList.Add(boj);
			boj.gameObject.SetActive(true);
			this.bgCreate = false;
		}
	}

	private void ButtonSort()
	{
		for (int i = 0; i < this.newStageButtonList.Count; i++)
		{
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
			this.newStageButtonList[this.releaseStage].OnClick();
			this.releaseEffectFlg = false;
			this.perfectionWall.SetActive(false);
		}
	}

	public void EffectCreate()
	{
		GameObject boj = (GameObject)Instantiate(this.bonusEffect);
		boj.transform.parent = this.newStageButtonList[this.releaseStage].transform;
		boj.transform.localScale = new Vector3(1, 1, 1);
		boj.transform.localPosition = Vector3.zero;
		boj.transform.parent = this.transform;
		boj.gameObject.SetActive(true);
	}

	public void UserMachineMove()
	{
		if (!this.moveFlg || this.target == Vector3.zero || this.target2 == Vector3.zero) return;

		this.time += Time.deltaTime * this.aSpeed;
		this.userMachine.transform.localPosition = Vector3.Lerp(target, target2, time);

		if (this.time > 1.0f || this.target == this.target2)
		{
			this.time = 1.0f;
			this.moveFlg = false;
			this.target = Vector3.zero;
			this.target2 = Vector3.zero;
			this.ssm.OnClickStageIcon(this.stageNumber);
			MachineMoveFlg = false;
		}
	}

	public void UserMachineMoveStart(int t)
	{
		MachineMoveFlg = true;
		this.stageNumber = t;
		this.time = 0.0f;
		this.target = this.userMachine.transform.localPosition;
		Vector3 posVec = newStageButtonList[t - 1].transform.localPosition;
		this.target2 = new Vector3(posVec.x + 35.0f, posVec.y + 50.0f, posVec.z);
		this.moveFlg = true;
	}

	private void ButtonSet()
	{
		for (int i = 0; i < newStageButtonList.Count; i++)
		{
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
