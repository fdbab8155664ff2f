/*
 * Resolves chain effects on the Map grid, indexed [y, x], with rows 0 to 6 and odd and even
 * columns offset by half a cell. SlashCheck clears the line a slashed block marks, scores 100 for
 * each cleared block and recurses into other slashed blocks on that line, using tempCellList to
 * avoid visiting a cell twice. NextBreak and NextBreakJudge damage the satellites, bombs and mould
 * next to a break. The other methods are whole-board passes: Init at the start of a frame,
 * InitFinal after blocks are processed, and the passes for rock moves, nova countdowns, alien
 * clears and Hall panels.
 */
using UnityEngine;
using System.Collections.Generic;
using Cross;


public partial class CellManager : CellManagerBase
{
	//再帰処理
	#region SlashCheck

	//再帰処理
	private void SlashCheck(Cell cell)
	{
		// Only colour blocks fire a slash; an empty cell or an obstacle returns at once.
		if(cell.Block == null)
			return;
		if(!Block.IsExistColor(cell.Block.BlockType))
			return;
		if(cell.Block.slash == 1)
		{
			SlashEffect(cell.Block.slash,cell.gameObject);

			// Clearing slash before the loop means neither the line's pass over this cell nor a
			// chain that comes back to it fires it again.
			cell.Block.slash = 0;
			Destroy(cell.Block.slashObject);

			// Offsets -6 to 7 cover every row of the column from any start row; rows outside 0 to
			// 6 are skipped.
			for (int i=-6;i<8;i++)
			{		
				int y = cell.Index.y + i;
				int x = cell.Index.x;

				if(y < 0 || y > 6)
					continue;
					
				// NextBreak runs on each cell of the line before the block checks, so satellites,
				// bombs and mould on it are hit too.
				NextBreak(y,x);
				
				if(Map[y,x] == null)
					continue;

				// Each panel the line crosses loses one hit point. At 0 it counts toward
				// stageJudge.Panel and becomes None; at 1 or 2 it is re-initialised at that value,
				// so a panel at 2 drops to 1 and is set up again as a level-1 panel.
				if(Map[y,x].Panel != null && Map[y,x].Panel.PanelType == Panel.Type.Panel)
				{
					Map[y,x].Panel.HitPoint--;
					if(Map[y,x].Panel.HitPoint <= 0)
					{
						stageJudge.Panel.Count++;
						Map[y,x].PanelInitialize((int)Panel.Type.None,0,Map[y,x].Panel.SpecialType);
					}
					else if(Map[y,x].Panel.HitPoint == 1)
					{
						Map[y,x].PanelInitialize((int)Panel.Type.Panel,1,Map[y,x].Panel.SpecialType);
					}
					else if(Map[y,x].Panel.HitPoint == 2)
					{
						Map[y,x].PanelInitialize((int)Panel.Type.Panel,2,Map[y,x].Panel.SpecialType);
					}
				}

				if(Map[y,x].Block == null)
					continue;

				// Flags and rockets survive the line.
				if(Map[y,x].Block.SpecialType != Block.Special.None)
					continue;
				
				if(!Block.IsExistColor(Map[y,x].Block.BlockType))
					continue;
				
				if(Map[y,x].Block.slash != 0)
				{
					if(Map[y,x] != cell)
					{
						// A slashed block on the line fires its own slash first, once per cell,
						// found by a linear search of tempCellList.
						bool firstVisit = true;
						for(int j=0,max=tempCellList.Count;j<max;j++)
						{
							if(tempCellList[j] == null)
								continue;
							
							if(Map[y,x] == tempCellList[j])
							{
								firstVisit = false;
								break;
							}
						}
						if(firstVisit)
						{
							tempCellList.Add(Map[y,x]);
							SlashCheck(Map[y,x]);
						}
					}
				}

				// Every cleared colour block adds 100 to the score, whether or not its own slash
				// fired.
				stageJudge.Score.Count += 100;
				
				// The chained SlashCheck may already have removed this block, so it is checked
				// again before the point effect.
				if(Map[y,x].Block != null)
					PointCreate(100,Map[y,x],false,0,Map[y,x].Block.ColorNum);

				BlockDestroy(Map[y,x]);
			}
		} 
		else if(cell.Block.slash == 2)
		{
			SlashEffect(cell.Block.slash,cell.gameObject);

			cell.Block.slash = 0;
			Destroy(cell.Block.slashObject);

			int y = cell.Index.y;
			int x = cell.Index.x;

			// Walk back along the diagonal to its left edge. Stepping left from an even column
			// adds one to the row index, and the walk stops at column 0 or row 6; a cell at row 3,
			// column 2 ends at row 4, column 0.
			for(;x != 0 && y != 6;x--){if(x%2==0){y++;}}
			if(y == 6 && x % 2 == 1){x--;}
			if(x == -1){x = 0;}
			
			// Then walk right, subtracting one from the row index after each odd column: from
			// (4,0) it visits (4,1), the start (3,2), then (3,3) and (2,4), until it leaves the
			// grid.
			while(x != MapSize && y != -1)
			{
				NextBreak(y,x);

				// A skipped cell still advances along the diagonal, so each continue repeats the
				// step.
				if(Map[y,x] == null)
				{
					if(x%2 == 1){y--;}
					x++;
					continue;
				}

				if(Map[y,x].Panel != null && Map[y,x].Panel.PanelType == Panel.Type.Panel)
				{
					Map[y,x].Panel.HitPoint--;
					if(Map[y,x].Panel.HitPoint <= 0)
					{
						stageJudge.Panel.Count++;
						Map[y,x].PanelInitialize((int)Panel.Type.None,0,Map[y,x].Panel.SpecialType);
					}
					else if(Map[y,x].Panel.HitPoint == 1)
					{
						Map[y,x].PanelInitialize((int)Panel.Type.Panel,1,Map[y,x].Panel.SpecialType);
					}
					else if(Map[y,x].Panel.HitPoint == 2)
					{
						Map[y,x].PanelInitialize((int)Panel.Type.Panel,2,Map[y,x].Panel.SpecialType);
					}
				}

				if(Map[y,x].Block == null)
				{
					if(x%2 == 1){y--;}
					x++;
					continue;
				}

				if(!Block.IsExistColor(Map[y,x].Block.BlockType))
				{
					if(x%2 == 1){y--;}
					x++;
					continue;
				}

				if(Map[y,x].Block.SpecialType != Block.Special.None)
				{
					if(x%2 == 1){y--;}
					x++;
					continue;
				}

				if(Map[y,x].Block.slash != 0)
				{
					if(Map[y,x] != cell)
					{
						bool firstVisit = true;
						for(int i=0,max=tempCellList.Count;i<max;i++)
						{
							if(tempCellList[i] == null)
								continue;
							
							if(Map[y,x] == tempCellList[i])
							{
								firstVisit = false;
								break;
							}
						}
						if(firstVisit)
						{
							tempCellList.Add(Map[y,x]);
							SlashCheck(Map[y,x]);
						}
					}
				}

				stageJudge.Score.Count += 100;

				if(Map[y,x].Block != null)
					PointCreate(100,Map[y,x],false,0,Map[y,x].Block.ColorNum);

				BlockDestroy(Map[y,x]);

				if(x%2 == 1){y--;}
				x++;
			}
		}
		else if(cell.Block.slash == 3)
		{
			SlashEffect(cell.Block.slash,cell.gameObject);
			
			cell.Block.slash = 0;
			Destroy(cell.Block.slashObject);
			
			int y = cell.Index.y;
			int x = cell.Index.x;

			// Walk back along the other diagonal. Stepping left from an odd column subtracts one
			// from the row index; a cell at row 3, column 2 ends at row 2, column 0.
			for(;x != 0 && y != 0;x--)
			{
				if(x%2 == 1){y--;}
				if(y == 0){x--;}
			}
			if(y == 6 && x % 2 == 0){x--;}
			if(x <= -1){x = 0;}
			
			// Then walk right, adding one to the row index after each even column: from (2,0) it
			// visits (3,1), the start (3,2), then (4,3), until the column or row reaches MapSize.
			while(x != MapSize && y != MapSize)
			{
				NextBreak(y,x);

				if(Map[y,x] == null)
				{
					if(x%2 == 0){y++;}
					x++;
					continue;
				}

				if(Map[y,x].Panel != null && Map[y,x].Panel.PanelType == Panel.Type.Panel)
				{
					Map[y,x].Panel.HitPoint--;
					if(Map[y,x].Panel.HitPoint <= 0)
					{
						stageJudge.Panel.Count++;
						Map[y,x].PanelInitialize((int)Panel.Type.None,0,Map[y,x].Panel.SpecialType);
					}
					else if(Map[y,x].Panel.HitPoint == 1)
					{
						Map[y,x].PanelInitialize((int)Panel.Type.Panel,1,Map[y,x].Panel.SpecialType);
					}
					else if(Map[y,x].Panel.HitPoint == 2)
					{
						Map[y,x].PanelInitialize((int)Panel.Type.Panel,2,Map[y,x].Panel.SpecialType);
					}
				}

				if(Map[y,x].Block == null)
				{
					if(x%2 == 0){y++;}
					x++;
					continue;
				}

				if(!Block.IsExistColor(Map[y,x].Block.BlockType))
				{
					if(x%2 == 0){y++;}
					x++;
					continue;
				}

				if(Map[y,x].Block.SpecialType != Block.Special.None)
				{
					if(x%2 == 0){y++;}
					x++;
					continue;
				}
				
				NextBreak(y,x);

				if(Map[y,x].Block.slash != 0)
				{
					if(Map[y,x] != cell)
					{
						bool firstVisit = true;
						for(int i=0,max=tempCellList.Count;i<max;i++)
						{
							if(tempCellList[i] == null)
								continue;
							
							if(Map[y,x] == tempCellList[i])
							{
								firstVisit = false;
								break;
							}
						}
						if(firstVisit)
						{
							tempCellList.Add(Map[y,x]);
							SlashCheck(Map[y,x]);
						}
					}
				}

				stageJudge.Score.Count += 100;
				

				if(Map[y,x].Block != null)
					PointCreate(100,Map[y,x],false,0,Map[y,x].Block.ColorNum);

				BlockDestroy(Map[y,x]);

				if(x%2 == 0){y++;}
				x++;
			}
		}
		else if(cell.Block.slash == 4)// ブロックの場合
		{
			// The ring clears every colour block of the origin's type across the whole board.
			Block.Type blockType = cell.Block.BlockType;
			
			// Clearing slash first means the SlashCheck call on this same cell inside the loop
			// does nothing.
			cell.Block.slash = 0;
			Destroy(cell.Block.slashObject);
			
			SoundManager.Play(Sound.SeSpecialBlock,SoundType.SE);

			for(int y=6;y>=0;y--)
			{
				for(int x=0,max=MapSize;x<max;x++)
				{
					if(Map == null)
						continue;

					if(Map[y,x] == null)
						continue;
					
					if(Map[y,x].Block == null)
						continue;
					
					if(!Block.IsExistColor(Map[y,x].Block.BlockType))
						continue;
					
					if(Map[y,x].Block.BlockType != blockType)
						continue;
					
					if(Map[y,x].Block.SpecialType != Block.Special.None)
						continue;
					
					if(Map[y,x].Panel != null && Map[y,x].Panel.PanelType == Panel.Type.Panel)
					{
						Map[y,x].Panel.HitPoint--;
						if(Map[y,x].Panel.HitPoint <= 0)
						{
							stageJudge.Panel.Count++;
							Map[y,x].PanelInitialize((int)Panel.Type.None,0,Map[y,x].Panel.SpecialType);
						}
						else if(Map[y,x].Panel.HitPoint == 1)
						{
							Map[y,x].PanelInitialize((int)Panel.Type.Panel,1,Map[y,x].Panel.SpecialType);
						}
						else if(Map[y,x].Panel.HitPoint == 2)
						{
							Map[y,x].PanelInitialize((int)Panel.Type.Panel,2,Map[y,x].Panel.SpecialType);
						}
					}

					stageJudge.Score.Count += 100;
					
					PointCreate(100,Map[y,x],false,0,Map[y,x].Block.ColorNum);
					
					// Other slashed blocks of this colour fire their own slash before they are
					// removed.
					SlashCheck(Map[y,x]);

					BlockDestroy(Map[y,x]);
				}
			}
		}
	}

	//スラッシュエフェクト生成
	private void SlashEffect(int slashType,GameObject cellObject)
	{
		// Clones the slash effect under slash's parent at the cell's position and keeps it in
		// slashEffectList. Types 2 and 3 tilt it by twice barRotate in opposite directions, and
		// type 1 stays upright.
		GameObject effect = Instantiate(slashEffect) as GameObject;
		if(slashEffectList == null)
		{
			slashEffectList = new List<GameObject>();
		}
		slashEffectList.Add(effect.gameObject);
		effect.transform.localScale = new Vector3(1,1,1);
		effect.transform.parent = slash.transform.parent;
		effect.transform.localPosition  = new Vector3(cellObject.transform.localPosition.x,cellObject.transform.localPosition.y,0);
		switch (slashType)
		{
			case 1:
				break;
			case 2:
				effect.transform.localRotation = Quaternion.Euler(0,0,-this.barRotate * 2);
				break;
			case 3:
				effect.transform.localRotation = Quaternion.Euler(0,0,this.barRotate * 2);
				break;
		}
		effect.SetActive(true);		
	}

	//ポイント生成
	private void PointCreate(int point,Cell cell,bool combo,int comboCount,int color)
	{
		// Shows the point label at the cell, sends five fragments in the block's colour out at 0,
		// 72, 144, 216 and 288 degrees, and adds a combo label 30 units higher when combo is set.
		UILabel label = Instantiate(pointLabel) as UILabel;
		label.transform.parent = pointLabel.transform.parent;
		label.transform.localScale = new Vector3(1,1,1);
		label.transform.localPosition = cell.transform.localPosition;
		label.text = string.Empty + point;
		label.gameObject.SetActive(true);

		int angle = 0;
		for(int j = 0;j<5;j++)
		{
			Fragment frag = fragment.gameObject.Clone().GetComponent<Fragment>();
			frag.transform.parent = fragment.transform.parent;
			frag.transform.localPosition = cell.transform.localPosition;
			frag.Initialize(skillManager.GetSlotGageAnimation(),color,angle);
			frag.gameObject.SetActive(true);
			
			angle += 72;
		}
		
		if(combo)
		{
			UILabel comboLabel = Instantiate(this.comboLabel) as UILabel;
			comboLabel.transform.parent = pointLabel.transform.parent;
			comboLabel.transform.localScale = new Vector3(1,1,1);
			comboLabel.transform.localPosition = new Vector2(cell.transform.localPosition.x,cell.transform.localPosition.y + 30);
			comboLabel.text = comboCount+" COMBO!!";
			comboLabel.gameObject.SetActive(true);
		}
	}

	//ポイント生成
	private void PointCreateNotFragments(int point,Cell cell,bool combo,int comboCount,int color)
	{
		UILabel label = Instantiate(pointLabel) as UILabel;
		label.transform.parent = this.pointLabel.transform.parent;
		label.transform.localScale = new Vector3(1,1,1);
		label.transform.localPosition = cell.transform.localPosition;
		label.text = string.Empty + point;
		label.gameObject.SetActive(true);

		if(combo)
		{
			UILabel comboLabel = Instantiate(this.comboLabel) as UILabel;
			comboLabel.transform.parent = this.pointLabel.transform.parent;
			comboLabel.transform.localScale = new Vector3(1,1,1);
			comboLabel.transform.localPosition = new Vector2(cell.transform.localPosition.x,cell.transform.localPosition.y + 30);
			comboLabel.text = comboCount+" COMBO!!";
			comboLabel.gameObject.SetActive(true);
		}
		// This variant skips the fragments and adds FragmentPoint to the skill gauge directly.
		skillManager.GaugePlus(this.FragmentPoint);
	}
	//ミニターゲットセット
	private void MiniTargetSet(string spriteName)
	{
		UISprite target = Instantiate(miniTarget) as UISprite;
		target.transform.parent = this.pointLabel.transform.parent;
		target.transform.localScale = new Vector3(1,1,1);
		// Each mini target sits 84 units right of the last one: the third call, with
		// miniTargetCount 2, lands at the template's x plus 168.
		target.transform.localPosition = new Vector2(miniTarget.transform.localPosition.x + (miniTargetCount * 84) , miniTarget.transform.localPosition.y);
		target.spriteName = spriteName;
		target.gameObject.SetActive(true);
		
		miniTargetCount++;
	}

	#endregion
	
	
	//オクトパスのクリアチェック
	private void ClearBlockCheck()
	{
		for(int y=0,ymax=MapSize;y<ymax;y++)
		{
			for(int x=0,xmax=MapSize;x<xmax;x++)
			{
				if(Map[y,x] == null)
					continue;
				
				if(Map[y,x].Block == null)
					continue;
				
				// An alien (Oct) is cleared when it is on row 6, or when every cell below it to
				// the bottom is missing, has no panel or has an Empty panel.
				if(Map[y,x].Block.BlockType == Block.Type.Oct)
				{
					if(y+1 > 6)
					{
						stageJudge.ClearBlock.Count++;
						DummyInstantiate(dummyOct,Map[y,x]);
						BlockDestroy(Map[y,x]);
					}
					else
					{
						// The scan stops at the first real panel below. An alien on row 4 above
						// two Empty panels is cleared at i = 2, since 4 + 2 + 1 exceeds 6.
						for(int i=1;i<MapSize;i++)
						{
							if(Map[(y+i),x] == null || Map[(y+i),x].Panel == null || Map[(y+i),x].Panel.PanelType == Panel.Type.Empty)
							{
								if((y + i + 1) > 6)
								{
									stageJudge.ClearBlock.Count++;
									DummyInstantiate(dummyOct,Map[y,x]);
									BlockDestroy(Map[y,x]);
									break;
								}
							}
							else
							{
								break;
							}
						}
					}
				}
			}
		}
	}

	//ホールブロックチェック
	private void HallBlockCheck()
	{
		for(int y=6;y>=0;y--)
		{
			for(int x=0,max=MapSize;x<max;x++)
			{
				if(Map[y,x] == null)
					continue;
				
				if(Map[y,x].Block == null)
					continue;
				
				if(!Block.IsExistColor(Map[y,x].Block.BlockType))
					continue;
				
				// A colour block on a Hall panel is swapped for a dummy that copies its sprite,
				// and then removed.
				if(Map[y,x].Panel.PanelType == Panel.Type.Hall)
				{
					GameObject hall = DummyInstantiate(dummyHallBlock,Map[y,x]);
					hall.GetComponent<UISprite>().spriteName = Map[y,x].Block.GetComponent<UISprite>().spriteName;
					
					BlockDestroy(Map[y,x]);
				}
			}
		}
	}

	//切られたブロックのチェック(数字を減らす)
	private void NextBreakJudge(int y,int x,Cell cell)
	{		
		// Six neighbours: the four straight ones plus two diagonals, which sit at row index plus
		// one for even columns and minus one for odd columns.
		NextBreak(y+1,x);
		NextBreak(y-1,x);
		NextBreak(y,x-1);
		NextBreak(y,x+1);
		
		if(x%2 == 0)
		{
			NextBreak(y+1,x-1);
			NextBreak(y+1,x+1);
		}
		else
		{			
			NextBreak(y-1,x-1);	
			NextBreak(y-1,x+1);	
		}
	}

	//次に影響があるブロック
	private void NextBreak(int y,int x)
	{
		// Out-of-range or empty positions are ignored, so callers can pass edge neighbours without
		// checking them.
		if((x < 0) || (x >= MapSize) || (y < 0) || (y >= MapSize))
			return;
		
		if(Map[y,x] == null) 
			return;
	
		if(Map[y,x].Block == null)
			return;
		
		// breakFlg limits a satellite to one lost point per frame, however many breaks touch it;
		// Init clears the flag.
		if(Map[y,x].Block.BlockType == Block.Type.Satelite && !Map[y,x].Block.breakFlg)
		{
			Map[y,x].Block.hitPoint--;
			Map[y,x].Block.breakFlg = true;
			
			if(Map[y,x].Block.hitPoint <= 0)
			{
				DummyInstantiate(dummySatelite,Map[y,x]);
				BlockDestroy(Map[y,x]);
				
			}
			else
			{
				// A surviving satellite shows the larger wing effect when 3 or more hits remain,
				// and is re-initialised so its sprite shows the new count.
				if(Map[y,x].Block.hitPoint >= 3)
				{
					sateliteWing.GetComponent<UISprite>().spriteName = "effects_eisei_2";
				}
				else
				{
					sateliteWing.GetComponent<UISprite>().spriteName = "effects_eisei";
					
				}
				DummyInstantiate(sateliteWing,Map[y,x]);
				Map[y,x].BlockInitialize((int)Block.Type.Satelite,Map[y,x].Block.hitPoint,Block.Special.None);
			}
		}
		else if(Map[y,x].Block.BlockType == Block.Type.Bomb)
		{
			// A bomb next to a break is removed and its dummy is spawned.
			DummyInstantiate(dummyBomb2,Map[y,x]);
			Destroy(Map[y,x].Block.bombLabelCopy);
			BlockDestroy(Map[y,x]);
		}
		else if(Map[y,x].Block.BlockType == Block.Type.Increase)
		{
			// Mould next to a break bursts into five effects at 72-degree steps and becomes a
			// normal block, which Cell.BlockInitialize turns into a random stage colour.
			int angle = 0;
			for(int i = 0;i<5;i++)
			{
				GameObject obj = Instantiate(kabiEffect) as GameObject;
				obj.transform.parent = this.pointLabel.transform.parent;
				obj.transform.localScale = new Vector3(1,1,1);
				obj.transform.localPosition = Map[y,x].transform.localPosition;
				obj.GetComponent<KabiEffect>().angle = angle;
				obj.SetActive(true);
				angle += 72;
			}
			Map[y,x].Block.GetComponent<Animator>().runtimeAnimatorController = null;
			Map[y,x].BlockInitialize((int)Block.Type.normal,1,Block.Special.None);
			increaseFlg = false;

		}
				
	}
	
	//ロックの動き
	private void MoveEnemy()
	{
		for(int y=6;y>=0;y--)
		{
			for(int x=0,max=MapSize;x<max;x++)
			{
				if(Map[y,x] == null)
					continue;
				
				if(Map[y,x].Block == null)
					continue;
				
				if(Map[y,x].Block.BlockType != Block.Type.Rock)
					continue;
				
				// Only rocks marked by FirstSet act, and the flag is cleared so a rock acts once
				// per pass.
				if(!Map[y,x].Block.firstFlg)
					continue;
				
				Map[y,x].Block.firstFlg = false;
				
				DummyInstantiate(dummyRockClose,Map[y,x]);	
				
				// The rock's own cell becomes a nova with one hit point, which NovaDelete later
				// turns into a colour block.
				Map[y,x].BlockInitialize((int)Block.Type.Nova,1,Block.Special.None);
				
				if(Map[y,x].Block.slashObject != null)
				{
					Destroy(Map[y,x].Block.slashObject);
					Map[y,x].Block.slash = 0;
				}
				
				int rockY = 0;
				int rockX= 0;
				// Up to 100 random picks look for a colour block with no special type to become
				// the next rock.
				for(int i=0;i<100;i++)
				{
					rockY = UnityEngine.Random.Range(0,MapSize);
					rockX= UnityEngine.Random.Range(0,MapSize);

					if(Map[rockY,rockX] == null || Map[rockY,rockX].Block == null)
						continue;
				
					if(Map[rockY,rockX].Block.SpecialType != Block.Special.None)
						continue;
					
					if(Block.IsExistColor(Map[rockY,rockX].Block.BlockType))
						break;
					
					if(i == 99)
						return;
				}
				
				if(Map[rockY,rockX].Block == null)
					continue;
				
				if(!Map[rockY,rockX].Block.firstFlg)
					continue;

				// The new rock's firstFlg is cleared so it does not move again later in the same
				// sweep.
				Map[rockY,rockX].Block.firstFlg = false;
				
				Map[rockY,rockX].BlockInitialize((int)Block.Type.Rock,1,Block.Special.None);
				
				Map[rockY,rockX].Block.GetComponent<Animator>().runtimeAnimatorController = null;
				Map[rockY,rockX].Block.GetComponent<Animator>().runtimeAnimatorController = rockAnim.runtimeAnimatorController;
				
				if(Map[rockY,rockX].Block.slashObject != null)
				{
					Destroy(Map[rockY,rockX].Block.slashObject);
					Map[rockY,rockX].Block.slash = 0;
				}
				
				
			}
		}
	}

	//ノヴァのカウントダウン
	private void NovaDelete()
	{
		for(int y=6;y>=0;y--)
		{
			for(int x=0,max=MapSize;x<max;x++)
			{
				
				if(Map[y,x] == null)
					continue;
				
				if(Map[y,x].Block == null)
					continue;
				
				if(Map[y,x].Block.BlockType != Block.Type.Nova)
					continue;
				
				
				// Each call brings a nova one step closer; at 0 it becomes a random colour block
				// with one hit point.
				Map[y,x].Block.hitPoint--;
				
				if(Map[y,x].Block.hitPoint <= 0)
					Map[y,x].BlockInitialize((int)Block.Type.normal,1,Block.Special.None);
			}
		}
	}

	//初期の設定
	private void FirstSet()
	{
		for(int y=6;y>=0;y--)
		{
			for(int x=0,max=MapSize;x<max;x++)
			{
				if(Map[y,x] == null)
					continue;
				
				if(Map[y,x].Block == null)
					continue;
				
				// Marks every block present now, so only rocks that already exist when this runs
				// can move.
				Map[y,x].Block.firstFlg = true;
			}
		}
	}


	//フレームはじめに必ず通るフラグとかの処理
	private void Init()
	{
		for(int y=6;y>=0;y--)
		{
			for(int x=0,max=MapSize;x<max;x++)
			{
				if(Map == null)
					continue;
				
				if(Map[y,x] == null)
					continue;
				
				if(Map[y,x].Block != null)
				{
					// Every frame each block slides toward its cell and may apply a pending colour
					// swap, and breakFlg is reset.
					Map[y,x].Block.MoveCheck();
					Map[y,x].Block.breakFlg = false;
					
					//レインボウのチェック
					if(Map[y,x].Cover != null && Map[y,x].Cover.CoverType == Cover.Type.Rainbow)
					{
						if(Map[y,x].Block == null ||					//ブロックが空
						   !Block.IsExistColor(Map[y,x].Block.BlockType) ||	//特殊なブロックが入ってる
						   Map[y,x].Block.SpecialType == Block.Special.Flag ||	//Flagの場合
						   Map[y,x].Block.SpecialType == Block.Special.Rocket)	//Rocketの場合
						{
							// The rainbow cover is dimmed to half alpha while its block cannot be
							// recoloured.
							Map[y,x].Cover.rainbowAnim.gameObject.GetComponent<UISprite>().color = new Color(1,1,1,0.5f);
						}
						else
						{
							Map[y,x].Cover.rainbowAnim.gameObject.GetComponent<UISprite>().color = new Color(1,1,1,1);
						}
					}
				}
				
				//ホールパネルのこの場でのブロック生成
				if(Map[y,x].Panel != null)
				{
					if(Map[y,x].Panel.PanelType == Panel.Type.Hall || (Map[y,x].Panel.PanelType == Panel.Type.Through && Map[y,x].Block != null))
					{
						if(Map[y,x].Panel.PanelType == Panel.Type.Hall)
						{	
							// Hall panels take blocks only on frames where hallFlg is set; the
							// flag is cleared after the sweep.
							if(!hallFlg)
								continue;
							
							if(Map[y,x].Block == null)
								continue;
							
							GameObject hall = DummyInstantiate(dummyHallBlock,Map[y,x]);
							hall.GetComponent<UISprite>().spriteName = Map[y,x].Block.GetComponent<UISprite>().spriteName;
							
							BlockDestroy(Map[y,x]);
						}
					}
				}
			}
		}
		hallFlg = false;
		continueSelectFlg = false;
	}

	//ブロックの処理おわりのフラグの処理とかレインボウの小ブロック置く処理
	private void InitFinal()
	{
		// All rainbow children are hidden first; RainbowChildSet(true) shows them again.
		RainbowChildSet(false);
		for(int y=6;y>=0;y--)
		{
			for(int x=0,max=MapSize;x<max;x++)
			{
				if(Map == null)
					continue;
				
				if(Map[y,x] == null)
					continue;
				
				if(Map[y,x].Block != null)
				{
					if(Map[y,x].Cover.CoverType == Cover.Type.Rainbow)
					{
						if(!Block.IsExistColor(Map[y,x].Block.BlockType))
							continue;
						
						if(Map[y,x].Block.SpecialType == Block.Special.Flag || Map[y,x].Block.SpecialType == Block.Special.Rocket)
							continue;
						
						// When rainbowCount is 1, each eligible block under a rainbow cover gets a
						// new colour: the new sprite is stored in blockNewColor, the old one is
						// put back, and Block.MoveCheck swaps in the new one 0.5 seconds later.
						if(rainbowCount == 1)
						{
							Map[y,x].Cover.rainbowAnim.runtimeAnimatorController = null;
							Map[y,x].Cover.rainbowAnim.enabled = false;
							Map[y,x].Cover.rainbowAnim.runtimeAnimatorController = rainbowAnim.runtimeAnimatorController;
							Map[y,x].Cover.rainbowAnim.enabled = true;
							
							rainbowOriginalAnim.runtimeAnimatorController = null;
							rainbowOriginalAnim.enabled = false;
							rainbowOriginalAnim.runtimeAnimatorController = rainbowAnim.runtimeAnimatorController;
							rainbowOriginalAnim.enabled = true;
							
							Map[y,x].Block.blockOldColor = Map[y,x].Block.sprite.spriteName;
							Map[y,x].BlockInitialize((int)Block.Type.normal,1,Block.Special.None);
							Map[y,x].Block.blockNewColor = Map[y,x].Block.sprite.spriteName;
							Map[y,x].Block.sprite.spriteName = Map[y,x].Block.blockOldColor;
							Map[y,x].Block.colorChangeFlg = true;
							Map[y,x].Block.changeTimer = 0.5f;
							
							GameObject dummy = DummyInstantiate(dummyBlockColorChange,Map[y,x]);
						}
					}
					
					// A rotating panel advances a quarter turn and cycles its restriction: 1 goes
					// to 3, 3 to 2, and 2 to 1.
					if(Map[y,x].Panel.RotateFlg)
					{
						Map[y,x].Panel.rotetaQuarter++;
						
						if(Map[y,x].Panel.SpecialType == Panel.Special.Restrict1){
							Map[y,x].Panel.SpecialType = Panel.Special.Restrict3;
						}else if(Map[y,x].Panel.SpecialType == Panel.Special.Restrict2){
							Map[y,x].Panel.SpecialType = Panel.Special.Restrict1;
						}else if(Map[y,x].Panel.SpecialType == Panel.Special.Restrict3){
							Map[y,x].Panel.SpecialType = Panel.Special.Restrict2;
						}
					}
				}
			}
		}
	}
	
	
	private void RainbowChildSet(bool set)
	{
		for(int y=6;y>=0;y--)
		{
			for(int x=0,max=MapSize;x<max;x++)
			{
				if(Map == null)
					continue;
				
				if(Map[y,x] == null)
					continue;
				
				if(Map[y,x].Block != null)
				{
					// With true, only a plain colour block under a rainbow cover gets its rainbow
					// child shown.
					if(set)
					{
						if(Map[y,x].Cover.CoverType == Cover.Type.Rainbow)
						{
							
							if(!Block.IsExistColor(Map[y,x].Block.BlockType))
								continue;
							
							if(Map[y,x].Block.SpecialType == Block.Special.Flag || Map[y,x].Block.SpecialType == Block.Special.Rocket)
								continue;
							
							Map[y,x].Cover.rainbowChild.gameObject.SetActive(set);
						}
					}
				}
				// With false, the rainbow child of every non-null cell is hidden, whatever its
				// block.
				if(!set)
				{
					Map[y,x].Cover.rainbowChild.gameObject.SetActive(set);
				}
			}
		}
	}
}
