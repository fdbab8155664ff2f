/*
 * Runs the per-pass board effects and the character skills for the grid held in Map. JudgeLoop
 * visits every cell to spread Increase blocks and count down Bomb blocks, then lets each UFO in
 * ufoList take a random colored block every other pass. Each skill follows the same two-step
 * pattern: the public method raises perfectionWall, starts a cut-in and registers a Start and an
 * Effect delegate through SetSkill. Start does nothing until skillCutInFlg is cleared, then acts
 * on the board and sets skillEffectFlg; Effect finishes the skill once skillEffectFlg is cleared
 * again. After acting, the skills put the shared move-tracking fields back to their first-move
 * state and set loopFlg; the file also handles star ratings, shooting stars and buying five extra
 * moves.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public partial class CellManager : CellManagerBase {
	//判定
	private void JudgeLoop(){
		// rainbowCount alternates 1, 0, 1, 0 on successive calls: it is incremented and wrapped
		// back to 0 when it reaches 2.
		rainbowCount++;
		if (rainbowCount == 2) {
			rainbowCount = 0;
		}
		//Rainbow
		for (int i = 0; i < MapSize; i++) {
			for (int j = 0; j < MapSize; j++) {
				// Each non-empty cell is visited once per pass, and IncreaseJudge runs before the
				// bomb countdown for every cell holding a block.
				if(Map[i, j] == null){continue;}
				//レインボー
				if(Map[i, j].Cover != null && Map[i, j].Cover.CoverType == Cover.Type.Rainbow
					 && rainbowCount == 1 && Map[i, j].Cover.rainbowAnim.gameObject.GetComponent<UISprite>().color == new Color(1f, 1f, 1f, 1f)){
				}
				if(Map[i, j].Block != null){
					IncreaseJudge(i, j, Map[i, j]);
					//ボンバー
					if(Map[i, j].Block.BlockType == Block.Type.Bomb){
						// A Bomb loses one hit point per pass. At 1 its label turns red through an
						// NGUI color tag with a white outline; otherwise it shows the plain
						// number.
						Map[i, j].Block.hitPoint--;
						if(Map[i, j].Block.hitPoint == 1){
							Map[i, j].Block.bombLabelCopy.text = "[ff0000]" + Map[i, j].Block.hitPoint + "[-]";
							Map[i, j].Block.bombLabelCopy.effectColor = new Color(1f, 1f, 1f);
						}else{
							Map[i, j].Block.bombLabelCopy.text = string.Empty + Map[i, j].Block.hitPoint;
						}
						// When the bomb runs out, an explosion dummy is spawned on the cell and
						// one move is taken for every ten remaining. Example: Rest 23 gives
						// movescount 2, so Moves.Count is raised twice; MovesRepair lowers Count
						// to add moves, so raising it uses them up, and the Rest check keeps it
						// from going past zero.
						if(Map[i, j].Block.hitPoint <= 0){
							DummyInstantiate(dummyBomb, Map[i, j]);
							int movescount = stageJudge.Moves.Rest / 10;
							for(int f = 0; f < movescount; f++){
								if(stageJudge.Moves.Rest > 0){
									stageJudge.Moves.Count++;
								}
							}
							movesLabel.text = stageJudge.Moves.Rest.ToString();
							Destroy(Map[i, j].Block.bombLabelCopy);
							BlockDestroy(Map[i, j]);
						}
					}
				}
			}
		}
		//UFO
		if(ufoList.Count >= 1){
			// Each UFO counts passes and strikes on the second pass since its last strike, so UFOs
			// act every other pass.
			for (int count = 0; count < ufoList.Count; count++) {
				if(ufoList[count] == null){continue;}
				ufoList[count].count++;
					if(ufoList[count].count >= 2){
					
					int x = 0;
					int y = 0;
                    // Up to 300 random cells are tried for one holding a colored block with no
                    // special type and no slash. If the last try lands on a block that fails only
                    // the color test, JudgeLoop returns at once, skipping any remaining UFOs.
                    for(int j = 0; j < 300; j++){
						x = Random.Range(0, MapSize);
						y = Random.Range(0, MapSize);
                    
	                    if(Map[x, y] == null || Map[x, y].Block == null){
	                        continue;
	                    }
	                    if(Map[x, y].Block.SpecialType != Block.Special.None){
	                        continue;
	                    }
	                    if(Map[x, y].Block.slash != 0){
	                        continue;
	                    }
	                    if(Block.IsExistColor(Map[x, y].Block.BlockType)){
							break;
	                    }
						if(j == 299){return;}

						}

						// The chosen cell is checked again after the search, since the loop can
						// also end by running out of tries on a rejected cell; a failed check
						// skips this UFO and keeps its count for the next pass.
						if(Map[x, y].Block == null){
							continue;
						}
						if(false == Block.IsExistColor(Map[x, y].Block.BlockType)){
							continue;
						}
						if(Map[x, y].Block.SpecialType != Block.Special.None){
							continue;
						}
						if(Map[x, y].Block.slash != 0){
							continue;
						}
						// The UFO is sent to hover 60 units above the target cell with its light
						// on, and its pass counter restarts at 0.
						ufoList[count].thisTime = 2f;
						ufoList[count].targetFlg = true;
						ufoList[count].lightFlg = true;
						ufoList[count].ufoLight.SetActive(true);
						ufoList[count].lerpTarget = new Vector3(Map[x, y].transform.localPosition.x, Map[x, y].transform.localPosition.y + 60, 0);
						ufoList[count].count = 0;
						if(Map[x, y].Block == null){
							continue;
						}
						if(false == Block.IsExistColor(Map[x, y].Block.BlockType)){
							continue;
						}
						if(Map[x, y].Block.SpecialType != Block.Special.None){
							continue;
						}
						// A dummy carrying the block's sprite is parented to the cell before
						// BlockDestroy, so a copy of the block's look stays on the cell after the
						// block itself is removed.
						GameObject dummy = DummyInstantiate(dummyUFOBlock, Map[x, y]);

						dummy.GetComponent<UISprite>().spriteName = Map[x, y].Block.GetComponent<UISprite>().spriteName;
						dummy.transform.parent = Map[x, y].transform;

						BlockDestroy(Map[x, y]);
	                }
					// One pass after a strike, count is 1 and the UFO's sprite is switched to
					// "enemy_2".
					if(ufoList[count].count == 1){
						ufoList[count].sprite.spriteName = "enemy_2"; 
					}
				}
		}
	}
	//インクリメント判定
	private void IncreaseJudge(int y, int x, Cell cell){
		// Only the first Increase block that finds a valid neighbor spreads in a pass:
		// IncreaseEnemy clears increaseFlg on any match, and both flags must be true to get past
		// this line. y is the row and x the column, matching Map[i, j] in JudgeLoop.
		if(increaseFlg == false || increaseDestFlg == false){return;}
		if(Map[y, x].Block.BlockType != Block.Type.Increase){return;}
		List<Cell> cellList = new List<Cell>();

		IncreaseEnemy(y + 1, x, cellList);
		IncreaseEnemy(y - 1, x, cellList);
		IncreaseEnemy(y, x - 1, cellList);
		IncreaseEnemy(y, x + 1, cellList);
		
		// Besides the four orthogonal neighbors, the two diagonals depend on column parity: even
		// columns use row y + 1, odd columns row y - 1. Example: at (3, 2) the diagonals are (4,
		// 1) and (4, 3); at (3, 1) they are (2, 0) and (2, 2).
		if(x % 2 == 0){
			IncreaseEnemy(y + 1, x - 1, cellList);
			IncreaseEnemy(y + 1, x + 1, cellList);
		}else{
			IncreaseEnemy(y - 1, x - 1, cellList);
			IncreaseEnemy(y - 1, x + 1, cellList);
		}
		// One candidate is picked uniformly; with no candidates nothing spreads and increaseFlg is
		// left as it was.
		if(cellList.Count > 0){
			int i = Random.Range(0, cellList.Count);
			Cell targetCell = cellList[i];
			IncreaseEnemyAction(targetCell);
		}
	}
	/// <summary>
	/// Adds the cell at row y, column x as a spread target only when it is inside the map, holds a
	/// colored block and has no special type; out-of-range and empty cells are ignored without
	/// error.
	/// </summary>
	private void IncreaseEnemy(int y, int x, List<Cell> cellList){
		if(x < 0 || x >= MapSize || y < 0 || y >= MapSize){return;}
		if(Map[y, x] == null || Map[y, x].Block == null){return;}
		if(false == Block.IsExistColor(Map[y, x].Block.BlockType)){return;}
		if(Map[y, x].Block.SpecialType != Block.Special.None){return;}
		cellList.Add(Map[y, x]);
		// Any accepted candidate stops further Increase blocks from spreading for the rest of the
		// pass.
		increaseFlg = false;
	}
	/// <summary>
	/// Turns the target into an Increase block, first destroying its slash object and resetting
	/// slash to 0.
	/// </summary>
	private void IncreaseEnemyAction(Cell cell){
		if(cell.Block.slashObject != null){
			Destroy(cell.Block.slashObject);
			cell.Block.slash = 0;
		}
		cell.BlockInitialize((int)Block.Type.Increase, 1, Block.Special.None);
		// The animator is cleared and disabled before the Increase controller is assigned and it
		// is enabled again, so it starts over with the new controller.
		cell.Block.GetComponent<Animator>().runtimeAnimatorController = null;
		cell.Block.GetComponent<Animator>().enabled = false;
		cell.Block.GetComponent<Animator>().runtimeAnimatorController = increaseAnim.runtimeAnimatorController;
		cell.Block.GetComponent<Animator>().enabled = true;
	}
	/// <summary>
	/// Clones original as its sibling at unit scale, placed on the cell when one is given or at the
	/// original's own position when cell is null, and activates it.
	/// </summary>
	GameObject DummyInstantiate(GameObject original, Cell cell){
		GameObject clone = Instantiate(original) as GameObject;
		clone.transform.parent = original.transform.parent;
		clone.transform.localScale = new Vector3(1, 1, 1);
		if(cell != null){
			clone.transform.localPosition = cell.transform.localPosition;
		}else{
			clone.transform.localPosition = original.transform.localPosition;
		}
		clone.gameObject.SetActive(true);
		return clone;
	}
	/// <summary>
	/// Like DummyInstantiate, but parents the clone under parent and copies parent's local position
	/// into the clone's local position.
	/// </summary>
	GameObject DummyInstantiate2(GameObject original, GameObject parent){
		GameObject clone = Instantiate(original) as GameObject;
		clone.transform.parent = parent.transform;
		clone.transform.localScale = new Vector3(1, 1, 1);
		if(parent != null){
			clone.transform.localPosition = parent.transform.localPosition;
		}else{
			clone.transform.localPosition = original.transform.localPosition;
		}
		clone.gameObject.SetActive(true);
		return clone;
	}

	///////////////////////////////////
	// 星
	void StarSet(){
		// Stage ids below 1 get no star display and the method returns early.
		if(GameManager.StageId < 1){
			star1.gameObject.SetActive(false);
			star2.gameObject.SetActive(false);
			star3.gameObject.SetActive(false);
			return;
		}

		// star1 always gets the 2-second timer; star2 and star3 get their flag and timer only once
		// the score reaches their threshold.
		float timer = 2;
		if(stageJudge.Score.Count >= stageJudge.Star2) {
			star2.Secondflg = true;
			star2.Timer = timer;
		}
		if(stageJudge.Score.Count >= stageJudge.Star3) {
			star3.Thirdflg = true;
			star3.Timer = timer;
		}
		star1.Timer = timer;
	}
	//星の数を数える
	int GetStarCount(){
		// The higher threshold is checked first. Example: Star2 1000, Star3 2000 and score 1500
		// give 2; any score under Star2 still gives 1.
		if(stageJudge.Score.Count >= stageJudge.Star3) {
			return 3;
		}
		if(stageJudge.Score.Count >= stageJudge.Star2) {
			return 2;
		}
		return 1;
	}

	//流れる星
	void ShootingStar(){
		// Random.Range with int arguments excludes the maximum, so 0 to 9 stars are spawned under
		// the clear dialog's parent at random positions inside the Ss bounds.
		int starCount = Random.Range(0, 10);
		for(int i = 0; i < starCount; i++){
			GameObject star = Instantiate(shootingStarParent) as GameObject;
			star.transform.parent = clearDialog.transform.parent;
			star.transform.localScale = new Vector3(1f, 1f, 1f);
			star.transform.localPosition = new Vector3(Random.Range(SsMinX, SsMaxX),
				Random.Range(SsMinY, SsMaxY), 0f);
			star.SetActive(true);
		}
	}


	/// <summary>
	/// 続行
	/// </summary>
	public void MovesRepair(){
		// Returns without effect when the user table or its first row is missing.
		if (MainDatabaseController.User.Table == null){
			return;
		}
		if (MainDatabaseController.User.Table[0] == null){
			return;
		}
		UserDto user = MainDatabaseController.User.Table[0];
		
		// A continue needs Money of at least 10 and calls RainbowStarUse with Price.Moves; with
		// less, the shop dialog opens instead. Lowering Moves.Count by 5 gives five more moves,
		// shown as "+5".
		if(user.Money >= 10){
			//回数加算
			if(stageJudge.Retry != null){
				stageJudge.Retry.Count++;
			}
			rainbowStarControll.RainbowStarUse(RainbowStarControll.Price.Moves);
			continueSelectFlg = true;
			continueFlg = false;
			stageJudge.Moves.Count -= 5;
			movesLabel.text = stageJudge.Moves.Rest.ToString();
			rainbowStarNumLabel.text = user.Money.ToString();
			movesRepairLabel.GetComponent<UILabel>().text = "+5";
			movesRepairLabel.SetActive(true);
			continueDialog.SetActive(false);
		}else{
			rainbowStarControll.ShopDialogOpen();
		}

	}
#region Skills
	///////////////////////
	///skils
	////////////////////////
///	<summary>
///ラソナ
///	</summary>
	public void RandomOne() {
		// perfectionWall stays active from here until the Effect step finishes the skill.
		perfectionWall.SetActive(true);
		// At step 12 of the stage 1 tutorial the text is blanked, aliens are stopped, both guards
		// go up, the finger advances and the tutorial panel is moved off to x 2000.
		if(GameManager.StageId == 1 && TutorialFlg == true && tutorialCount == 12){
			tutorialLabel.TextSet(" ");
			AlienStopFlg = true;
			alienGuard.SetActive(true);
			pauseGuard.SetActive(true);
			TutorialFingerNext();
			tutorial.gameObject.transform.localPosition = new Vector3(2000, 0, 0);
		}
		// Setting skillCutInFlg holds back RandomOneStart until the flag is cleared outside this
		// method.
		cutIn.sprite2D = ResourceLoad("chara_1");
		skillCutInFlg = true;
		
		CutInCreate();
		// スキル発動
		SetSkill(new Skill(RandomOneStart).SetEffect(RandomOneEffect));
	}
	///	<summary>
	///ラソナ発動
	///	</summary>
	protected bool RandomOneStart() {
		// Returns false while the cut-in is still showing; once past this check it always returns
		// true, even when no target was found.
		if(skillCutInFlg== true) {
			return false;
		}

		int y = 0;
		int x = 0;
		int tryCount = 0;
		// Up to 100 random cells are tried for a block with no special type that is colored,
		// Satelite or Increase. tryCount advances with j, so it stays below 100 only when the loop
		// broke on a match.
		for(int j = 0; j < 100; j++, tryCount++){
			y = Random.Range(0, MapSize);
			x = Random.Range(0, MapSize);
			
			if(Map[y, x] == null){
				continue;
			}
			if(Map[y, x].Block == null){
				continue;
			}
			if(Map[y, x].Block.SpecialType != Block.Special.None){
				continue;
			}
			if(!Block.IsExistColor(Map[y, x].Block.BlockType) &&
           		Map[y, x].Block.BlockType != Block.Type.Satelite &&
			   	Map[y, x].Block.BlockType != Block.Type.Increase){
				continue;
			}
			break;
		}
		// With no match in 100 tries the board is untouched and skillEffectFlg is not set here.
		if(tryCount != 100){
			CreateAlienEffect(takolianEffect,new Vector3(Map[y, x].transform.localPosition.x,
				Map[y, x].transform.localPosition.y, Map[y, x].transform.localPosition.z));
			
			//エフェクト開始
			skillEffectFlg = true;
			
			// A Panel under the target loses one hit point; at 0 it is counted in stageJudge.Panel
			// and reset to None, and at 1 or 2 it is reinitialized with the new value, keeping its
			// special type.
			if(Map[y, x].Panel != null){
				if(Map[y, x].Panel.PanelType == Panel.Type.Panel){
					Map[y, x].Panel.HitPoint--;
					
					if(Map[y, x].Panel.HitPoint <= 0){
						///スコア
						stageJudge.Panel.Count++;

						Map[y, x].PanelInitialize((int)Panel.Type.None, 0, Map[y, x].Panel.SpecialType);
					}else if(Map[y, x].Panel.HitPoint == 1){
						Map[y, x].PanelInitialize((int)Panel.Type.Panel, 1, Map[y, x].Panel.SpecialType);
					
					}else if(Map[y, x].Panel.HitPoint == 2){
						Map[y, x].PanelInitialize((int)Panel.Type.Panel, 2, Map[y, x].Panel.SpecialType);
					}
				}
			}
			
			// A Satelite goes through NextBreak instead of being destroyed; any other block,
			// Increase included here, scores 100, shows a point popup, runs SlashCheck and is
			// destroyed.
			if(Map[y, x].Block.BlockType == Block.Type.Satelite){
				NextBreak(y, x);
				
			}else{
				//スコア
				stageJudge.Score.Count += 100;
				PointCreateNotFragments(100, Map[y, x], false, 0, Map[y, x].Block.ColorNum);
				SlashCheck(Map[y, x]);
				BlockDestroy(Map[y, x]);
			}
			///判定リセット
			holdCellList = null;
			// The hold and slash lists are dropped, the move flags go back to first-move state and
			// loopFlg is set after the board change.
			slashEffectList = null;
			firstMove = true;
			secondMove = false;
			thirdMove = false;
			outFlg = false;
			loopFlg = true;
		}
		return true;
	}
	///	<summary>
	///ラソナエフェクト
	///	</summary>
	protected bool RandomOneEffect() {
		// Returns false until skillEffectFlg is cleared elsewhere, then hides perfectionWall and
		// returns true.
		if(!skillEffectFlg) {
			perfectionWall.SetActive(false);
			
			// スキル終了処理(再使用可能にする)
			skillUsingFlg = false;
			
			return true;
		}
		return false;
	}



	///////////////////////
	////////////////////////
///	<summary>
///ラソナ
///	</summary>
	public void RandomDiamond() {
		// Same setup as RandomOne with the "chara_2" cut-in and no tutorial branch.
		perfectionWall.SetActive(true);
		cutIn.sprite2D = ResourceLoad("chara_2");
		skillCutInFlg = true;
		
		CutInCreate();
		// スキル発動
		SetSkill(new Skill(RandomDiamondStart).SetEffect(RandomDiamondEffect));
	}
	///	<summary>
	///ラソナ発動
	///	</summary>
	protected bool RandomDiamondStart() {
		// Waits for the cut-in like RandomOneStart, then picks one candidate at random from a full
		// scan instead of random tries.
		if(skillCutInFlg== true) {
			return false;
		}
		
		int y = 0;
		int x = 0;
		List<Cell> activeCellFieldList = new List<Cell>();
		// Only rows 6 down to 0 are scanned, whatever MapSize is; candidates are blocks with no
		// special type that are colored, Satelite or Increase.
		for (int i = 6; i >= 0; i--) {
			for (int j = 0; j < MapSize; j++) {
				if(Map[i, j] == null){
					continue;
				}
				if(Map[i, j].Block == null){
					continue;
				}
				if(Map[i, j].Block.SpecialType != Block.Special.None){
					continue;
				}
				if(!Block.IsExistColor(Map[i, j].Block.BlockType) &&
			   	Map[i, j].Block.BlockType != Block.Type.Satelite &&
			   	Map[i, j].Block.BlockType != Block.Type.Increase){
					continue;
				}
				activeCellFieldList.Add(Map[i, j]);
				
			}
		}
		// With an empty list Random.Range(0, 0) returns 0 and the value goes unused, so y and x
		// stay 0.
		int rand = Random.Range(0, activeCellFieldList.Count);
		
		if(activeCellFieldList.Count != 0){
			y = activeCellFieldList[rand].Index.y;
			x = activeCellFieldList[rand].Index.x;
		}
		if(activeCellFieldList.Count != 0){
			bool cellDestroyCheck = false;
			int i = y;
			int j = x;
			int effectMinus = 0;
			// Three neighbors of the center are hit, by column parity and edge row. Even column:
			// row 0 takes (1, j) and (1, j±1), other rows (i-1, j) and (i, j±1). Odd column: row 0
			// takes (1, j) and (0, j±1), other rows (i-1, j) and (i-1, j±1). Example: center (3,
			// 2) hits (2, 2), (3, 1) and (3, 3).
			if(j % 2 == 0){
				if(i == 0){
					effectMinus = -31;
					// Each neighbor goes to SkillBreakCell when CellDestroyCheck allows it and to
					// NextBreak otherwise.
					cellDestroyCheck = CellDestroyCheck(i + 1, j);
					if(true == cellDestroyCheck){
						SkillBreakCell(i + 1, j);
					}else{
						NextBreak(i + 1, j);
					}
					cellDestroyCheck = CellDestroyCheck(i + 1, j -1 );
					if(true == cellDestroyCheck){
						SkillBreakCell(i + 1, j -1);
					}else{
						NextBreak(i + 1, j -1);
					}
					cellDestroyCheck = CellDestroyCheck(i + 1, j + 1);
					if(true == cellDestroyCheck){
						SkillBreakCell(i + 1, j + 1);
					}else{
						NextBreak(i + 1, j + 1);
					}
				}else if(i == 6){
					effectMinus = 31;
					cellDestroyCheck = CellDestroyCheck(i - 1, j);
					if(true == cellDestroyCheck){
						SkillBreakCell(i - 1, j);
					}else{
						NextBreak(i - 1, j);
					}
					cellDestroyCheck = CellDestroyCheck(i , j -1 );
					if(true == cellDestroyCheck){
						SkillBreakCell(i , j -1);
					}else{
						NextBreak(i , j -1);
					}
					cellDestroyCheck = CellDestroyCheck(i , j + 1);
					if(true == cellDestroyCheck){
						SkillBreakCell(i , j + 1);
					}else{
						NextBreak(i , j + 1);
					}
				}else{
					effectMinus = 31;
					cellDestroyCheck = CellDestroyCheck(i - 1, j);
					if(true == cellDestroyCheck){
						SkillBreakCell(i - 1, j);
					}else{
						NextBreak(i - 1, j);
					}
					cellDestroyCheck = CellDestroyCheck(i , j -1 );
					if(true == cellDestroyCheck){
						SkillBreakCell(i , j -1);
					}else{
						NextBreak(i , j -1);
					}
					cellDestroyCheck = CellDestroyCheck(i , j + 1);
					if(true == cellDestroyCheck){
						SkillBreakCell(i , j + 1);
					}else{
						NextBreak(i , j + 1);
					}
				}
			}else{
				if(i == 0){
					effectMinus = -31;
					cellDestroyCheck = CellDestroyCheck(i + 1, j);
					if(true == cellDestroyCheck){
						SkillBreakCell(i + 1, j);
					}else{
						NextBreak(i + 1, j);
					}
					cellDestroyCheck = CellDestroyCheck(i , j -1 );
					if(true == cellDestroyCheck){
						SkillBreakCell(i , j -1);
					}else{
						NextBreak(i , j -1);
					}
					cellDestroyCheck = CellDestroyCheck(i , j + 1);
					if(true == cellDestroyCheck){
						SkillBreakCell(i , j + 1);
					}else{
						NextBreak(i , j + 1);
					}
				}else if(i == 6){
					effectMinus = 31;
					cellDestroyCheck = CellDestroyCheck(i - 1, j);
					if(true == cellDestroyCheck){
						SkillBreakCell(i - 1, j);
					}else{
						NextBreak(i - 1, j);
					}
					cellDestroyCheck = CellDestroyCheck(i - 1, j -1 );
					if(true == cellDestroyCheck){
						SkillBreakCell(i - 1, j -1);
					}else{
						NextBreak(i - 1, j -1);
					}
					cellDestroyCheck = CellDestroyCheck(i - 1, j + 1);
					if(true == cellDestroyCheck){
						SkillBreakCell(i - 1, j + 1);
					}else{
						NextBreak(i - 1, j + 1);
					}
				}else{
					effectMinus = 31;
					cellDestroyCheck = CellDestroyCheck(i - 1, j);
					if(true == cellDestroyCheck){
						SkillBreakCell(i - 1, j);
					}else{
						NextBreak(i - 1, j);
					}
					cellDestroyCheck = CellDestroyCheck(i - 1, j - 1);
					if(true == cellDestroyCheck){
						SkillBreakCell(i - 1, j - 1);
					}else{
						NextBreak(i - 1, j - 1);
					}
					cellDestroyCheck = CellDestroyCheck(i - 1, j + 1);
					if(true == cellDestroyCheck){
						SkillBreakCell(i - 1, j + 1);
					}else{
						NextBreak(i - 1, j + 1);
					}
				}
			}
			// The effect sits 3 units left of the center with its y moved by effectMinus: -31 when
			// the center is on row 0, +31 otherwise.
			CreateAlienEffect(ningenmodokiEffect,new Vector3(Map[y, x].transform.localPosition.x -3,
				Map[y, x].transform.localPosition.y + effectMinus, Map[y, x].transform.localPosition.z));
			
			//エフェクト開始
			skillEffectFlg = true;
			
			if(Map[y, x].Panel != null){
				if(Map[y, x].Panel.PanelType == Panel.Type.Panel){
					Map[y, x].Panel.HitPoint--;
					
					if(Map[y, x].Panel.HitPoint <= 0){
						///スコア
						stageJudge.Panel.Count++;
						
						Map[y, x].PanelInitialize((int)Panel.Type.None, 0, Map[y, x].Panel.SpecialType);
					}else if(Map[y, x].Panel.HitPoint == 1){
						Map[y, x].PanelInitialize((int)Panel.Type.Panel, 1, Map[y, x].Panel.SpecialType);
						
					}else if(Map[y, x].Panel.HitPoint == 2){
						Map[y, x].PanelInitialize((int)Panel.Type.Panel, 2, Map[y, x].Panel.SpecialType);
					}
				}
			}
			
			// Unlike RandomOneStart, both Satelite and Increase centers go through NextBreak, and
			// the center's block is checked for null first.
			if(Map[y, x].Block != null){
				if(Map[y, x].Block.BlockType == Block.Type.Satelite ||
					Map[y, x].Block.BlockType == Block.Type.Increase){
					NextBreak(y, x);
					
				}else{
					//スコア
					stageJudge.Score.Count += 100;
					PointCreateNotFragments(100, Map[y, x], false, 0, Map[y, x].Block.ColorNum);
					SlashCheck(Map[y, x]);
					BlockDestroy(Map[y, x]);
				}
			}
			///判定リセット
			holdCellList = null;
			slashEffectList = null;
			firstMove = true;
			secondMove = false;
			thirdMove = false;
			outFlg = false;
			loopFlg = true;
		}else{
			// With no candidate the effect still plays, at cell (0, 0) since y and x stayed 0, and
			// the same state reset follows.
			Debug.Log("MAX");
			
			CreateAlienEffect(ningenmodokiEffect, new Vector3(Map[y, x].transform.localPosition.x -3,
				Map[y, x].transform.localPosition.y, Map[y, x].transform.localPosition.z));
			//エフェクト開始
			skillEffectFlg = true;
			
			///判定リセット
			holdCellList = null;
			slashEffectList = null;
			firstMove = true;
			secondMove = false;
			thirdMove = false;
			outFlg = false;
			loopFlg = true;
		}
		return true;
	}
	///	<summary>
	///ラソナエフェクト
	///	</summary>
	protected bool RandomDiamondEffect() {
		// Same completion as RandomOneEffect.
		if(!skillEffectFlg) {
			perfectionWall.SetActive(false);
			
			// スキル終了処理(再使用可能にする)
			skillUsingFlg = false;
			
			return true;
		}
		return false;
	}


	///////////////////////
	///スカル
	////////////////////////
///	<summary>
///ラソナ
///	</summary>
	public void RandomCross() {
		// Same setup as RandomOne with the "chara_3" cut-in.
		perfectionWall.SetActive(true);
		cutIn.sprite2D = ResourceLoad("chara_3");
		skillCutInFlg = true;
		
		CutInCreate();
		// スキル発動
		SetSkill(new Skill(RandomCrossStart).SetEffect(RandomCrossEffect));
	}
	///	<summary>
	///ラソナ発動
	///	</summary>
	protected bool RandomCrossStart() {
		if(skillCutInFlg== true) {
			return false;
		}
		
		int y = 0;
		int x = 0;
		List<Cell> activeCellFieldList = new List<Cell>();
		// Candidate scan matches RandomDiamondStart.
		for (int i = 6; i >= 0; i--) {
			for (int j = 0; j < MapSize; j++) {
				if(Map[i, j] == null){
					continue;
				}
				if(Map[i, j].Block == null){
					continue;
				}
				if(Map[i, j].Block.SpecialType != Block.Special.None){
					continue;
				}
				if(!Block.IsExistColor(Map[i, j].Block.BlockType) &&
			   	Map[i, j].Block.BlockType != Block.Type.Satelite &&
			   	Map[i, j].Block.BlockType != Block.Type.Increase){
					continue;
				}
				activeCellFieldList.Add(Map[i, j]);
				
			}
		}
		int rand = Random.Range(0, activeCellFieldList.Count);
		
		if(activeCellFieldList.Count != 0){
			y = activeCellFieldList[rand].Index.y;
			x = activeCellFieldList[rand].Index.x;
		}
		if(activeCellFieldList.Count != 0){
			bool cellDestroyCheck = false;
			int i = y;
			int j = x;
			// Four neighbors are hit: left and right in the same row, then the two diagonals of
			// row i + 1 for even columns or row i - 1 for odd ones. Example: center (3, 1) hits
			// (3, 0), (3, 2), (2, 0) and (2, 2).
			cellDestroyCheck = CellDestroyCheck(i, j -1);
			if(true == cellDestroyCheck){
				SkillBreakCell(i, j -1);
			}else{
				NextBreak(i, j -1);
			}
			cellDestroyCheck = CellDestroyCheck(i, j + 1);
			if(true == cellDestroyCheck){
				SkillBreakCell(i, j + 1);
			}else{
				NextBreak(i, j + 1);
			}
			if(j % 2 == 0){
				cellDestroyCheck = CellDestroyCheck(i + 1, j -1);
				if(true == cellDestroyCheck){
					SkillBreakCell(i + 1, j -1);
				}else{
					NextBreak(i + 1, j -1);
				}
				cellDestroyCheck = CellDestroyCheck(i + 1, j + 1);
				if(true == cellDestroyCheck){
					SkillBreakCell(i + 1, j + 1);
				}else{
					NextBreak(i + 1, j + 1);
				}
			}else{
				cellDestroyCheck = CellDestroyCheck(i - 1, j -1);
				if(true == cellDestroyCheck){
					SkillBreakCell(i - 1, j -1);
				}else{
					NextBreak(i - 1, j -1);
				}
				cellDestroyCheck = CellDestroyCheck(i - 1, j + 1);
				if(true == cellDestroyCheck){
					SkillBreakCell(i - 1, j + 1);
				}else{
					NextBreak(i - 1, j + 1);
				}
			}
			// The effect is placed 13 units left of and 18 above the center.
			CreateAlienEffect(starCatEffect,new Vector3(Map[y, x].transform.localPosition.x - 13,
				Map[y, x].transform.localPosition.y + 18, Map[y, x].transform.localPosition.z));
			
			//エフェクト開始
			skillEffectFlg = true;
			
			if(Map[y, x].Panel != null){
				if(Map[y, x].Panel.PanelType == Panel.Type.Panel){
					Map[y, x].Panel.HitPoint--;
					
					if(Map[y, x].Panel.HitPoint <= 0){
						///スコア
						stageJudge.Panel.Count++;
						
						Map[y, x].PanelInitialize((int)Panel.Type.None, 0, Map[y, x].Panel.SpecialType);
					}else if(Map[y, x].Panel.HitPoint == 1){
						Map[y, x].PanelInitialize((int)Panel.Type.Panel, 1, Map[y, x].Panel.SpecialType);
						
					}else if(Map[y, x].Panel.HitPoint == 2){
						Map[y, x].PanelInitialize((int)Panel.Type.Panel, 2, Map[y, x].Panel.SpecialType);
					}
				}
			}
			
			if(Map[y, x].Block != null){
				if(Map[y, x].Block.BlockType == Block.Type.Satelite ||
					Map[y, x].Block.BlockType == Block.Type.Increase){
					NextBreak(y, x);
					
				}else{
					//スコア
					stageJudge.Score.Count += 100;
					PointCreateNotFragments(100, Map[y, x], false, 0, Map[y, x].Block.ColorNum);
					SlashCheck(Map[y, x]);
					BlockDestroy(Map[y, x]);
				}
			}
			///判定リセット
			holdCellList = null;
			slashEffectList = null;
			firstMove = true;
			secondMove = false;
			thirdMove = false;
			outFlg = false;
			loopFlg = true;
		}else{
			// With no candidate the effect plays at cell (0, 0) and the state is reset as above.
			Debug.Log("MAX");
			
			CreateAlienEffect(starCatEffect, new Vector3(Map[y, x].transform.localPosition.x - 13,
				Map[y, x].transform.localPosition.y + 18, Map[y, x].transform.localPosition.z));
			//エフェクト開始
			skillEffectFlg = true;
			///判定リセット
			holdCellList = null;
			slashEffectList = null;
			firstMove = true;
			secondMove = false;
			thirdMove = false;
			outFlg = false;
			loopFlg = true;
		}
		return true;
	}
	///	<summary>
	///ラソナエフェクト
	///	</summary>
	protected bool RandomCrossEffect() {
		// Same completion as RandomOneEffect.
		if(!skillEffectFlg) {
			perfectionWall.SetActive(false);
			
			// スキル終了処理(再使用可能にする)
			skillUsingFlg = false;
			
			return true;
		}
		return false;
	}


	///////////////////////
	///スロッキー
	////////////////////////
///	<summary>
///ラソナ
///	</summary>
	public void RandomBomb() {
		// Same setup as RandomOne with the "chara_4" cut-in.
		perfectionWall.SetActive(true);
		cutIn.sprite2D = ResourceLoad("chara_4");
		skillCutInFlg = true;
		
		CutInCreate();
		// スキル発動
		SetSkill(new Skill(RandomBombStart).SetEffect(RandomBombEffect));
	}
	///	<summary>
	///ラソナ発動
	///	</summary>
	protected bool RandomBombStart() {
		if(skillCutInFlg== true) {
			return false;
		}
		
		int y = 0;
		int x = 0;
		List<Cell> activeCellFieldList = new List<Cell>();
		int rand;
		for (int i = 6; i >= 0; i--) {
			for (int j = 0; j < MapSize; j++) {
				if(Map[i, j] == null){
					continue;
				}
				if(Map[i, j].Block == null){
					continue;
				}
				if(Map[i, j].Block.SpecialType != Block.Special.None){
					continue;
				}
				// Candidates here must be colored blocks with no special type and no slash;
				// Satelite and Increase are excluded, unlike the other scans.
				if(Map[i, j].Block.slash != 0){
					continue;
				}
				if(!Block.IsExistColor(Map[i, j].Block.BlockType)){
					continue;
				}
				activeCellFieldList.Add(Map[i, j]);
				
			}
		}
		//爆弾落とせるマスは固定
			rand = Random.Range(0, activeCellFieldList.Count);
			
			if(activeCellFieldList.Count != 0){
				y = activeCellFieldList[rand].Index.y;
				x = activeCellFieldList[rand].Index.x;
			}
			
		if(activeCellFieldList.Count != 0){
			int i = y;
			int j = x;
			// The chosen block is replaced by a MosBomb initialized with 10 and no special type;
			// no score is given.
			Map[y, x].BlockInitialize((int)Block.Type.MosBomb, 10, Block.Special.None);
			
			CreateAlienEffect(mosquirianEffect,new Vector3(Map[y, x].transform.localPosition.x - 13,
				Map[y, x].transform.localPosition.y + 18, Map[y, x].transform.localPosition.z));
			
			//エフェクト開始
			skillEffectFlg = true;
			
			///判定リセット
			holdCellList = null;
			slashEffectList = null;
			firstMove = true;
			secondMove = false;
			thirdMove = false;
			outFlg = false;
			loopFlg = true;
		}else{
			Debug.Log("MAX");
			
			CreateAlienEffect(mosquirianEffect,new Vector3(Map[y, x].transform.localPosition.x - 13,
				Map[y, x].transform.localPosition.y + 18, Map[y, x].transform.localPosition.z));
			//エフェクト開始
			skillEffectFlg = true;
			///判定リセット
			holdCellList = null;
			slashEffectList = null;
			firstMove = true;
			secondMove = false;
			thirdMove = false;
			outFlg = false;
			loopFlg = true;
		}

		// The MosBomb dialog shows only while MosBom is 0; it is then set to 1 and
		// PlayerPrefs.Save writes stored preferences to disk.
		if(MosBom == 0){
			mosBomDialog.SetActive(true);
			MosBom = 1;
			PlayerPrefs.Save();
		}
		return true;
	}
	///	<summary>
	///ラソナエフェクト
	///	</summary>
	protected bool RandomBombEffect() {
		// Same completion as RandomOneEffect.
		if(!skillEffectFlg) {
			perfectionWall.SetActive(false);
			
			// スキル終了処理(再使用可能にする)
			skillUsingFlg = false;
			
			return true;
		}
		return false;
	}
	///////////////////////
	///タビリヤン
	////////////////////////
///	<summary>
///ラソナ
///	</summary>
	public void RepairMovesOne() {
		// Same setup as RandomOne with the "chara_5" cut-in.
		perfectionWall.SetActive(true);
		cutIn.sprite2D = ResourceLoad("chara_5");
		skillCutInFlg = true;
		
		CutInCreate();
		// スキル発動
		SetSkill(new Skill(RepairMovesOneStart).SetEffect(RepairMovesOneEffect));
	}
	///	<summary>
	///ラソナ発動
	///	</summary>
	protected bool RepairMovesOneStart() {
		if(skillCutInFlg== true) {
			return false;
		}
		// Lowering Moves.Count by one gives back one move, shown as "+1"; the effect plays at a
		// fixed position rather than on a cell.
		movesRepairLabel.GetComponent<UILabel>().text = "+1";
		movesRepairLabel.SetActive(true);
		stageJudge.Moves.Count--;
		movesLabel.text = stageJudge.Moves.Rest.ToString();
		
		CreateAlienEffect(tivirianEffect,new Vector3(-185, 352.5f, 0));

		//エフェクト開始
		skillEffectFlg = true;
		///判定リセット
		holdCellList = null;
		slashEffectList = null;
		firstMove = true;
		secondMove = false;
		thirdMove = false;
		outFlg = false;
		loopFlg = true;
		return true;
	}
	///	<summary>
	///ラソナエフェクト
	///	</summary>
	protected bool RepairMovesOneEffect() {
		// Same completion as RandomOneEffect.
		if(!skillEffectFlg) {
			perfectionWall.SetActive(false);
			
			// スキル終了処理(再使用可能にする)
			skillUsingFlg = false;
			
			return true;
		}
		return false;
	}
	///////////////////////
	///ゴライアス
	////////////////////////
	///	<summary>
	///ラソナ
	///	</summary>
	public void ChangeGY() {
		// Starts the "chara_6" cut-in and registers ChangeGYStart and ChangeGYEffect in the same
		// way as the other skills.
		perfectionWall.SetActive(true);
		cutIn.sprite2D = ResourceLoad("chara_6");
		skillCutInFlg = true;
		
		CutInCreate();
		// スキル発動
		SetSkill(new Skill(ChangeGYStart).SetEffect(ChangeGYEffect));
	}
#endregion
}
