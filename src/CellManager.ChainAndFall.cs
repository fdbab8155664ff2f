/*
 * Runs falling and linking on a hex board held in Map, a square MapSize grid indexed [y, x] whose
 * diagonal neighbours depend on column parity and whose row index grows downward on screen. The
 * BlockAct passes scan from the bottom row up and hand blocks to NextUnder for a straight drop or
 * to NextSide for a diagonal slide. Each successful move recursively offers the freed position to
 * the blocks above it, and ThroughCheck carries slides across Through2 and Through3 panels. The
 * moveAlready flag gates movement: a move clears it, and BlockPositionCheckAndMove sets it again
 * once a block rests at its cell, reporting whether the board has settled. AddBlock refills
 * columns from blockFalseList, NextJudge, RestrictCheck and CreateChain test and draw links
 * between cells, and the last methods update labels and attach effects.
 */
using UnityEngine;

public partial class CellManager : CellManagerBase {

	/// <summary>
	/// Returns true when cell sits on one of the six hex neighbours of (y, x). These are the four
	/// cells at y ± 1 and x ± 1, plus two diagonals whose row depends on parity: y + 1 for even x
	/// and y - 1 for odd x. Example: from (y 3, x 2) the diagonals tried are (4, 1) and (4, 3), and
	/// from x 3 they are (2, 2) and (2, 4). Checking stops at the first hit.
	/// </summary>
	bool NextJudge(int y, int x, Cell cell) {

		bool adjacent = false;

		adjacent = CellIndexCheck(y + 1,  x, cell);

		if(adjacent){return true;}

		adjacent = CellIndexCheck(y - 1,  x, cell);

		if(adjacent){return true;}

		adjacent = CellIndexCheck(y,  x - 1, cell);

		if(adjacent){return true;}

		adjacent = CellIndexCheck(y, x + 1, cell);
		
		if(adjacent){return true;}

		if (x % 2 == 0) {
			
			adjacent = CellIndexCheck(y + 1,  x - 1, cell);
			
			if(adjacent){return true;}
			
			adjacent = CellIndexCheck(y + 1, x + 1, cell);
			
			if(adjacent){return true;}

		} else {

			adjacent = CellIndexCheck(y - 1, x - 1, cell);
			
			if(adjacent){return true;}
			
			adjacent = CellIndexCheck(y - 1, x + 1, cell);
				
			if(adjacent){return true;}
		}
		return false;
	}

	//======================
	//チェインが二つ以上ついたら一つだけ表示する
	//======================
	
	private bool CellIndexCheck(int y, int x, Cell cell){
		// Off-board coordinates never match, so cells on an edge simply have fewer neighbours.
		if (x < 0 || x >= MapSize || y < 0 || y >= MapSize) {
			return false;
		}
		// Only an exact index match counts; the board contents are never read.
		if (x == cell.Index.x) {
			if (y == cell.Index.y) {
				return true;
			}
		}

		return false;
	}

	//======================
	//チェインのスプライトを色に応じて作る
	//======================
	
	UISprite CreateChain(Cell cell, Cell cellNext) {
		// Each branch below places the bar relative to cellNext and writes the class field q. A
		// pair matching none of the eight cases leaves the position at 0 and q unchanged.
		float posx = 0;
		float posy = 0;
		//横チェイン
		if (cell.Index.x == cellNext.Index.x + 1 && cell.Index.y == cellNext.Index.y) {
			// Horizontal pairs tilt one way or the other depending on cellNext's column parity,
			// and the bar is shifted 16.35 up or down to match.
			if (cellNext.Index.x % 2 == 1) {
				posx = cellNext.transform.localPosition.x + ChainOffsetX;
				posy = cellNext.transform.localPosition.y -16.35f;
				q = Quaternion.Euler(0, 0, -barRotate);
			}else if(cellNext.Index.x % 2 == 0) {
				posx = cellNext.transform.localPosition.x + ChainOffsetX;
				posy = cellNext.transform.localPosition.y + 16.35f;
				q = Quaternion.Euler(0, 0, barRotate);
			}
		}else if (cell.Index.x == cellNext.Index.x - 1 && cell.Index.y == cellNext.Index.y) {
			if (cellNext.Index.x % 2 == 1) {
				posx = cellNext.transform.localPosition.x - ChainOffsetX;
				posy = cellNext.transform.localPosition.y -16.35f;
				q = Quaternion.Euler(0, 0, barRotate);
			}else if(cellNext.Index.x % 2 == 0) {
				posx = cellNext.transform.localPosition.x - ChainOffsetX;
				posy = cellNext.transform.localPosition.y + 16.35f;
				q = Quaternion.Euler(0, 0, -barRotate);
			}
		//縦チェイン
		}else if (cell.Index.y == cellNext.Index.y + 1 && cell.Index.x == cellNext.Index.x){
			// Vertical pairs put the bar halfway between the two rows on cellNext's x and turn it
			// upright. Because a higher row index is lower on screen, a cell one row below
			// cellNext puts the bar HalfRowPitch under it.
			posx = cellNext.transform.localPosition.x;
			posy = cellNext.transform.localPosition.y - HalfRowPitch;
			q = Quaternion.Euler(0, 0, 90);
		}else if (cell.Index.y == cellNext.Index.y - 1 && cell.Index.x == cellNext.Index.x){
			posx = cellNext.transform.localPosition.x;
			posy = cellNext.transform.localPosition.y + HalfRowPitch;
			q = Quaternion.Euler(0, 0, 90);
		//斜めチェイン
		}else if(cell.Index.x == cellNext.Index.x + 1 && cell.Index.y == cellNext.Index.y + 1) {
			// Diagonal pairs combine both offsets: ChainOffsetX sideways, and HalfRowPitch toward
			// cell's row less 16.35 back toward cellNext, with a ±barRotate tilt.
			posx = cellNext.transform.localPosition.x + ChainOffsetX;
			posy = cellNext.transform.localPosition.y - HalfRowPitch + 16.35f;
			q = Quaternion.Euler(0, 0, -barRotate);
		}else if (cell.Index.x == cellNext.Index.x - 1 && cell.Index.y == cellNext.Index.y + 1) {
			posx = cellNext.transform.localPosition.x - ChainOffsetX;
			posy = cellNext.transform.localPosition.y - HalfRowPitch + 16.35f;
			q = Quaternion.Euler(0, 0, barRotate);
		}else if (cell.Index.y == cellNext.Index.y - 1 && cell.Index.x == cellNext.Index.x - 1) {
			posx = cellNext.transform.localPosition.x - ChainOffsetX;
			posy = cellNext.transform.localPosition.y + HalfRowPitch - 16.35f;
			q = Quaternion.Euler(0, 0, -barRotate);
		}else if (cell.Index.y == cellNext.Index.y - 1 && cell.Index.x == cellNext.Index.x + 1) {
			posx = cellNext.transform.localPosition.x + ChainOffsetX;
			posy = cellNext.transform.localPosition.y + HalfRowPitch - 16.35f;
			q = Quaternion.Euler(0, 0, barRotate);
		}
		//生成
		UISprite bar = Instantiate(chainObject) as UISprite;
		// The copy is parented under the template's own parent before scale, position and rotation
		// are set, so those values are local to that container. The sprite name takes the block's
		// colour number as a suffix.
		bar.transform.parent = chainObject.transform.parent;
		bar.transform.localScale = new Vector3(1, 1, 1);
		bar.transform.localPosition = new Vector3(posx, posy, 0);
		bar.transform.localRotation = q;
		bar.spriteName = "bar_2_" + cell.Block.ColorNum;
		bar.gameObject.SetActive(true);
		return bar;
	}
	
	//======================
	//井戸チェック
	//======================
	
	bool RestrictCheck(Cell cell, Cell cellNext) {
		
		// A link touching no Restrict panel is always allowed. Otherwise each restrict type,
		// checked on both cells, blocks two of the three link orientations that CreateChain draws.
		// Restrict1 blocks the +barRotate and -barRotate links but allows vertical ones. Restrict2
		// blocks vertical and -barRotate links, and Restrict3 blocks vertical and +barRotate
		// links.
		if (cell.Panel.SpecialType != Panel.Special.Restrict1 && cell.Panel.SpecialType != Panel.Special.Restrict2 && cell.Panel.SpecialType != Panel.Special.Restrict3 && cellNext.Panel.SpecialType != Panel.Special.Restrict1 && cellNext.Panel.SpecialType != Panel.Special.Restrict2 && cellNext.Panel.SpecialType != Panel.Special.Restrict3) {
			return true;
		}

		//横チェイン
		if (cell.Index.x == cellNext.Index.x + 1 && cell.Index.y == cellNext.Index.y) {
			if (cellNext.Index.x % 2 == 1) {
				if (cell.Panel.SpecialType == Panel.Special.Restrict1 || cell.Panel.SpecialType == Panel.Special.Restrict2) {
					return false;
				}
				if (cellNext.Panel.SpecialType == Panel.Special.Restrict1 || cellNext.Panel.SpecialType == Panel.Special.Restrict2) {
					return false;
				}
				return true;
			}else if(cellNext.Index.x % 2 == 0) {
				// Example: cell at x 3 and cellNext at x 2 on the same row lands here, the
				// +barRotate orientation, so Restrict1 or Restrict3 on either cell refuses it.
				if (cell.Panel.SpecialType == Panel.Special.Restrict1 || cell.Panel.SpecialType == Panel.Special.Restrict3) {
					return false;
				}
				if (cellNext.Panel.SpecialType == Panel.Special.Restrict1 || cellNext.Panel.SpecialType == Panel.Special.Restrict3) {
					return false;
				}
				return true;
			}
		}else if (cell.Index.x == cellNext.Index.x - 1 && cell.Index.y == cellNext.Index.y) {
			if (cellNext.Index.x % 2 == 1) {
				if (cell.Panel.SpecialType == Panel.Special.Restrict1 || cell.Panel.SpecialType == Panel.Special.Restrict3) {
					return false;
				}
				if (cellNext.Panel.SpecialType == Panel.Special.Restrict1 || cellNext.Panel.SpecialType == Panel.Special.Restrict3) {
					return false;
				}
				return true;
			}else if(cellNext.Index.x % 2 == 0) {
				if (cell.Panel.SpecialType == Panel.Special.Restrict1 || cell.Panel.SpecialType == Panel.Special.Restrict2) {
					return false;
				}
				if (cellNext.Panel.SpecialType == Panel.Special.Restrict1 || cellNext.Panel.SpecialType == Panel.Special.Restrict2) {
					return false;
				}
				return true;
			}
			//縦チェイン
		}else if (cell.Index.y == cellNext.Index.y + 1 && cell.Index.x == cellNext.Index.x){
			if (cell.Panel.SpecialType == Panel.Special.Restrict2 || cell.Panel.SpecialType == Panel.Special.Restrict3) {
				return false;
			}
			if (cellNext.Panel.SpecialType == Panel.Special.Restrict2 || cellNext.Panel.SpecialType == Panel.Special.Restrict3) {
				return false;
			}
			return true;
		}else if (cell.Index.y == cellNext.Index.y - 1 && cell.Index.x == cellNext.Index.x){
			if (cell.Panel.SpecialType == Panel.Special.Restrict2 || cell.Panel.SpecialType == Panel.Special.Restrict3) {
				return false;
			}
			if (cellNext.Panel.SpecialType == Panel.Special.Restrict2 || cellNext.Panel.SpecialType == Panel.Special.Restrict3) {
				return false;
			}
			return true;
			//斜めチェイン
		}else if(cell.Index.x == cellNext.Index.x + 1 && cell.Index.y == cellNext.Index.y + 1) {
			if (cell.Panel.SpecialType == Panel.Special.Restrict1 || cell.Panel.SpecialType == Panel.Special.Restrict2) {
				return false;
			}
			if (cellNext.Panel.SpecialType == Panel.Special.Restrict1 || cellNext.Panel.SpecialType == Panel.Special.Restrict2) {
				return false;
			}
			return true;
		}else if (cell.Index.x == cellNext.Index.x - 1 && cell.Index.y == cellNext.Index.y + 1) {
			if (cell.Panel.SpecialType == Panel.Special.Restrict1 || cell.Panel.SpecialType == Panel.Special.Restrict3) {
				return false;
			}
			if (cellNext.Panel.SpecialType == Panel.Special.Restrict1 || cellNext.Panel.SpecialType == Panel.Special.Restrict3) {
				return false;
			}
			return true;
		}else if (cell.Index.y == cellNext.Index.y - 1 && cell.Index.x == cellNext.Index.x - 1) {
			if (cell.Panel.SpecialType == Panel.Special.Restrict1 || cell.Panel.SpecialType == Panel.Special.Restrict2) {
				return false;
			}
			if (cellNext.Panel.SpecialType == Panel.Special.Restrict1 || cellNext.Panel.SpecialType == Panel.Special.Restrict2) {
				return false;
			}
			return true;
		}else if (cell.Index.y == cellNext.Index.y - 1 && cell.Index.x == cellNext.Index.x + 1) {
			if (cell.Panel.SpecialType == Panel.Special.Restrict1 || cell.Panel.SpecialType == Panel.Special.Restrict3) {
				return false;
			}
			if (cellNext.Panel.SpecialType == Panel.Special.Restrict1 || cellNext.Panel.SpecialType == Panel.Special.Restrict3) {
				return false;
			}
			return true;
		}
		
		// Pairs that are not neighbours match no case and are allowed.
		return true;
	}


	//======================
	//ブロックが何か導く配置になっていないかチェック
	//======================
	
	void BlockActUnder() {
		
		// loopFlg ends true only if this pass started at least one move. Rows run from the bottom
		// upward, so lower blocks are handled before the ones above them.
		loopFlg = false;
		
		for (int y = MapSize - 1; y >= 0; y--) {//縦方向ループ
			for (int x = 0; x < MapSize; x++) {//横方向ループ
				
				//====================
				//空白ブロックチェック
				//====================
				
				if (Map[y, x] == null) {
					continue;
				}
				
				//移動先が空洞であるか
				if (NextUnder(Map[y, x], (y + 1), x)) {
					// A straight drop has priority. NextUnder has already performed the move when
					// it returns true, so only the flags are updated here.
					loopFlg = true;
					FlgMoveReset();
					
					//以下はoctが動きだろうとしてないかを調べる
				} else if (Map[y, x] != null) {
					if (Map[y, x].Block != null) {
						//移動先にブロックがないか
						if ((y + 1) <= 6 && Map[y + 1, x].Block != null && Map[y + 1, x].Block.BlockType != Block.Type.Invince && Map[y + 1, x].Panel.PanelType != Panel.Type.Empty) {
							// A block directly below that is not Invince and not on an Empty panel
							// supports this one, so no slide is tried.
							continue;
						}
						
						//移動先ブロックがOct、
						if (Map[y, x].Block.BlockType == Block.Type.Oct || Map[y, x].Block.SpecialType == Block.Special.Flag || Map[y, x].Block.SpecialType == Block.Special.Rocket) {
							
							//左のブロックに移動できるか&移動できない場合、
							if (x % 2 == 0) {
								// Only Oct blocks and Flag or Rocket specials slide in this pass,
								// trying left first. The lower-left neighbour is one row down for
								// an even column and on the same row for an odd one. For example,
								// (y 2, x 4) targets (3, 3) and (2, 3) targets (2, 2).
								if (NextSide(Map[y, x], y+1, x-1, -1)) {
									loopFlg = true;
									FlgMoveReset();
									// A successful left slide skips the right attempt.
									continue;
								} else {
								}
							}else{
								if (NextSide(Map[y, x], y, x - 1, -1)) {
									loopFlg = true;
									FlgMoveReset();
									continue;
								} else {
								}
							}
							//右のブロックに移動できるか&移動できない場合、
							if (x % 2 == 0) {
								// Right is tried only after the left slide failed, using the same
								// parity rule mirrored.
								if (NextSide(Map[y, x], y+1, x+1, 1)) {
									loopFlg = true;
									FlgMoveReset();
								} else {
								}
							}else{
								if (NextSide(Map[y, x], y, x + 1, 1)) {
									loopFlg = true;
									FlgMoveReset();
								} else {
								}
							}
						}
					}
				}
			}
		}
	}


	//======================
	//ブロックが何か導く配置になっていないかチェック（左ルート）
	//======================
	
	void BlockActLeft() {
		
		// Unlike BlockActUnder, every block that cannot drop tries a lower-left slide, with no
		// support check and no block type filter.
		loopFlg = false;
		
		for (int y = MapSize - 1; y >= 0; y--) {
			for (int x = 0; x < MapSize; x++) {
				
				if (Map[y, x] == null) {
					continue;
				}
				
				if (NextUnder(Map[y, x], (y + 1), x)) {
					// After a drop the scan restarts at the bottom-left cell: y is reset and x set
					// to -1, so the loop's x++ lands on 0. loopFlg is cleared on every drop, so it
					// ends true only when a slide happened after the last drop.
					loopFlg = false;
					FlgMoveReset();
					y = MapSize - 1;
					x = -1;
				} else if (x % 2 == 0) {
					if (NextSide(Map[y, x], y+1, x-1, -1)) {
						loopFlg = true;
						FlgMoveReset();
					} else {
					}
				}else{
					if (NextSide(Map[y, x], y , x-1, -1)) {
						loopFlg = true;
						FlgMoveReset();
					} else {
					}
				}
			}
		}	
	}


	//======================
	//ブロックが何か導く配置になっていないかチェック（右ルート）
	//======================

	void BlockActRight() {
		
		// Mirror of BlockActLeft: columns run right to left and slides go lower-right.
		loopFlg = false;
		
		for (int y = MapSize - 1; y >= 0; y--) {
			for (int x = MapSize - 1; x >= 0; x--) {
				
				if (Map[y, x] == null) {
					continue;
				}
				
				if (NextUnder(Map[y, x], (y + 1), x)) {
					loopFlg = false;
					FlgMoveReset();
					// x = MapSize restarts the row scan, because the loop's x-- lands on MapSize -
					// 1.
					y = MapSize - 1;
					x = MapSize;
				} else if (x % 2 == 0) {
					if (NextSide(Map[y, x], y + 1, x+1, 1)) {
						loopFlg = true;
						FlgMoveReset();
					} else {
					}
				}else{
					if (NextSide(Map[y, x], y, x+1, 1)) {
						loopFlg = true;
						FlgMoveReset();
					} else {
					}
				}
			}
		}
	}


	//======================
	//下の移動先チェック
	//======================
	
	bool NextUnder(Cell cell, int y, int x) {
		
		
		// Tries to move cell's block into (y, x), the cell below when called from the passes. It
		// returns false and moves nothing in several cases: the target is off the board, the
		// source has no block, or the target holds a block on a non-Through panel. It also fails
		// when the target is a Through2 or Through3 panel, the block type cannot move, the target
		// panel is Empty, or it is Hall while hallFlg is false.
		if (x < 0 || x >= MapSize || y < 0 || y >= MapSize) {
			return false;
		}
		
		if (cell.Block == null) {
			return false;
		}

		//ブロックキャットつなぎ変更
		if (Map[y, x].Block != null && Map[y,x].Panel.PanelType != Panel.Type.Through) {
				return false;
		}
		
		if(Map[y,x].Panel.PanelType == Panel.Type.Through2 || Map[y,x].Panel.PanelType == Panel.Type.Through3) {
			return false;
		}


		//リングブロックも動けないようにする
		if (!Block.IsExistMove(cell.Block.BlockType) || Map[y, x].Panel.PanelType == Panel.Type.Empty || Map[y, x].Panel.PanelType == Panel.Type.Hall && hallFlg == false) {

			// && binds tighter than ||, so hallFlg is tested only for a Hall target.
			return false;
		}

		// Through panels do not stop a block: the target moves down past each Through cell to the
		// first other one. This fails if it runs off the bottom or meets a block there. Example:
		// with row 3 Through and row 4 normal and free, the block lands in row 4.
		while (y < MapSize && Map[y,x].Panel.PanelType == Panel.Type.Through ){
			y++;
			if (y >= MapSize) {
				return false;
			}
			if (Map[y,x].Block != null && Map[y,x].Panel.PanelType != Panel.Type.Through) {
					return false;
			}
		}

		//一回移動したかどうか
		if (cell.Block.moveAlready) {

			// moveAlready gates movement: it is cleared before the move, and
			// BlockPositionCheckAndMove sets it again only once the block rests at zero local
			// position. A call made while it is false returns false.
			cell.Block.moveAlready = false;
			cell.BlockChange(Map[y,x]);

			//=================
			//下のブロックチェック
			//=================
			
			if (cell.Index.y - 1 >= 0) {
				// cell's own position becomes the target for the cell above it. This succeeds only
				// if BlockChange left cell without a block, and it recurses so a whole column can
				// follow. Every path after the move returns true; these checks only decide how
				// early.
				if (NextUnder(Map[cell.Index.y - 1, cell.Index.x], cell.Index.y, cell.Index.x)) {
					return true;
				}
			}

			//斜め下
			if (cell.Index.y - 1 >= 0) {
				// If the block above-right has an Empty panel straight below it, it slides
				// down-left into this position instead. Column x + 1 must be even, because only an
				// even column's lower-left neighbour lies one row down.
				if (cell.Index.x + 1 < MapSize) {
					if ((cell.Index.x + 1) % 2 == 0) {
						if (Map[cell.Index.y,cell.Index.x + 1].Panel.PanelType == Panel.Type.Empty) {
							if(NextSide(Map[cell.Index.y - 1, cell.Index.x + 1], cell.Index.y, cell.Index.x, -1)) {
								return true;
							}
						}
					}
				}
			}
			
			//=================
			//下のブロックチェック
			//================
			
			if (cell.Index.y - 1 >= 0) {
				// Mirror case for the block above-left sliding down-right when the cell below it
				// is an Empty panel.
				if (cell.Index.x - 1 >= 0) {
					if ((cell.Index.x - 1) % 2 == 0) {
						if (Map[cell.Index.y,cell.Index.x - 1].Panel.PanelType == Panel.Type.Empty) {
							if (NextSide(Map[cell.Index.y - 1, cell.Index.x -1], cell.Index.y, cell.Index.x, 1)) {
								return true;
							}
						}
					}
				}
			}
			//メインループプレイヤー操作開始用
			return true;
			
		} else {
			//動かさないのであれば巨はfalse
			return false;
		}
	}


	//======================
	//左右の移動先チェック
	//======================

	private bool NextSide(Cell cell, int y, int x, int side) {
		
		
		// Slide counterpart of NextUnder. side -1 means lower-left and 1 lower-right, and (y, x)
		// is the parity-adjusted neighbour chosen by the caller. It rejects the same cases as
		// NextUnder, except that a Through2 or Through3 target first goes through ThroughCheck.
		if (x < 0 || x >= MapSize || y < 0 || y >= MapSize) {
			return false;
		}
		
		if (cell.Block == null) {
			return false;
		}

		//ブロックキャットつなぎ変更
		if (Map[y,x].Block != null && Map[y,x].Panel.PanelType != Panel.Type.Through) {
			return false;
		}
		
	
		//リングブロックも動けないようにする
		if (!Block.IsExistMove(cell.Block.BlockType) || Map[y, x].Panel.PanelType == Panel.Type.Empty || Map[y, x].Panel.PanelType == Panel.Type.Hall && hallFlg == false) {
			
			return false;
		}

		
		// A Through2 target going left, or a Through3 target going right, is replaced by the cell
		// where the slide exits. When ThroughCheck returns (-1, -1) the target stays unchanged,
		// and the next test rejects it along with any Through panel of the other kind.
		Cross.Point throughPoint = ThroughCheck(side, x, y);
		if (throughPoint.x != -1 && throughPoint.y != -1) {
			x = throughPoint.x;
			y = throughPoint.y;
		}

		if(Map[y,x].Panel.PanelType == Panel.Type.Through2 || Map[y,x].Panel.PanelType == Panel.Type.Through3){
			return false;
		}

		while (y < MapSize && Map[y,x].Panel.PanelType == Panel.Type.Through ){
			y++;
			if (y >= MapSize) {
				return false;
			}
			if (Map[y,x].Block != null && Map[y,x].Panel.PanelType != Panel.Type.Through) {
					return false;
			}
		}

		//一回移動したかどうか
		if (cell.Block.moveAlready) {
		
			// Same moveAlready gate as in NextUnder.
			cell.Block.moveAlready = false;
			
			cell.BlockChange(Map[y,x]);
			
			//=================
			//下のブロックチェック
			//=================
			
			if (cell.Index.y - 1 < 0) {
				return true;
			}
			// The cell above the source is offered a straight drop; its result is ignored and true
			// is returned either way.
			NextUnder(Map[cell.Index.y - 1, cell.Index.x], cell.Index.y, cell.Index.x);
			
			
			return true;

		} else {
			//動かさないのであれば巨はfalse
			return false;
		}
	}

	/// <summary>
	/// Follows a slide across a run of Through2 panels (side -1) or Through3 panels (side 1),
	/// moving x by one per step and y by one only from an even column. It returns the first cell
	/// past the run if that cell has no block. It returns (-1, -1) if the path is blocked, leaves
	/// the board, or (x, y) is not the matching kind. Example: side -1 from Through2 at (x 4, y 2)
	/// steps to (3, 3), and if that is Through2 it steps on to (2, 3).
	/// </summary>
	Cross.Point ThroughCheck(int side, int x, int y){
		if (side == -1) {
			if (x  % 2 == 0) {
				if (x >= 0) {
					if (Map[y,x].Panel.PanelType == Panel.Type.Through2){
						x -= 1;
						y += 1;
						if (x >= 0 && y < MapSize) {
							if (Map[y,x].Block == null) {
								if (Map[y,x].Panel.PanelType == Panel.Type.Through2) {
									// Each step flips column parity, so the recursion alternates
									// between down-and-across and straight-across moves.
									return ThroughCheck(side, x, y);
								}else{
									return (new Cross.Point(x,y));
								}
							}else{
								return (new Cross.Point(-1,-1));
							}
						}else{
							return (new Cross.Point(-1,-1));
						}
					}
				}
			}else{
				if (x >= 0) {
					if (Map[y,x].Panel.PanelType == Panel.Type.Through2){
						x -= 1;
						if (x >= 0) {
							if (Map[y,x].Block == null) {
								if (Map[y,x].Panel.PanelType == Panel.Type.Through2) {
									return ThroughCheck(side, x, y);
								}else{
									return (new Cross.Point(x,y));
								}
							}else{
								return (new Cross.Point(-1,-1));
							}
						}else{
							return (new Cross.Point(-1,-1));
						}
					}
				}
			}
		}else if (side == 1) {
			if (x % 2 == 0) {
				if (x  < MapSize) {
					if (Map[y,x].Panel.PanelType == Panel.Type.Through3){
						x += 1;
						y += 1;
						if (x < MapSize && y < MapSize) {
							if (Map[y,x].Block == null) {
								if (Map[y,x].Panel.PanelType == Panel.Type.Through3) {
									return ThroughCheck(side, x, y);
								}else{
									return (new Cross.Point(x,y));
								}
							}else{
								return (new Cross.Point(-1,-1));
							}
						}else{
							return (new Cross.Point(-1,-1));
						}
					}
				}
			}else{
				if (x < MapSize) {
					if (Map[y,x].Panel.PanelType == Panel.Type.Through3){
						x += 1;
						if (x < MapSize) {
							if (Map[y,x].Block == null) {
								if (Map[y,x].Panel.PanelType == Panel.Type.Through3) {
									return ThroughCheck(side, x, y);
								}else{
									return (new Cross.Point(x,y));
								}
							}else{
								return (new Cross.Point(-1,-1));
							}
						}else{
							return (new Cross.Point(-1,-1));
						}
					}
				}
			}
		}
		return (new Cross.Point(-1,-1));
	}

	//======================
	//ifにて最新ブロック全てが移動完了してるか判定しスポーンできるか
	//======================

	bool BlockPositionCheckAndMove() {

		//真ん中にまで落ちた時のバグ防止
		if (Map == null) {
			return false;
		}
		
		// Returns true only when every block sits at zero local position, meaning it has finished
		// moving. A block still offset gets moveFlg set. A block at rest gets moveFlg cleared and
		// moveAlready set, so NextUnder and NextSide may move it again.
		bool slideJudge = true;
		
		for (int y = MapSize - 1; y >= 0; y--) {
			for (int x = 0; x < MapSize; x++) {
				//nullなら飛ばす
				if (Map[y, x] == null) {
					continue;
				}
				
				//ブロックがなければ飛ばす
				if (Map[y, x].Block == null) {
					continue;
				}
				
				//ブロック移動ポジションなら
				if (Map[y, x].Block.transform.localPosition != Vector3.zero) {
					
					Map[y, x].Block.moveFlg = true;
					
					//一つでも移動してたら
					slideJudge = false;

				} else {
					Map[y, x].Block.moveFlg = false;
					//もし移動完了したブロックがOctならスコア加算
					Map[y, x].Block.moveAlready = true;
					// An Oct at rest on the bottom row is counted in ClearBlock, a dummy is
					// spawned at its cell, and BlockDestroy is called on that cell.
					if (Map[y, x].Block.BlockType == Block.Type.Oct && y == MapSize - 1) {
						stageJudge.ClearBlock.Count++;
						DummyInstantiate(dummyOct, Map[y,x]);
						BlockDestroy(Map[y,x]);

					}
				}
			}
			// ClearBlockCheck runs once per row, after that row's columns are handled.
			ClearBlockCheck();
			
		}

		return slideJudge;
	}

	//======================
	//フラグ移動のリセット
	//======================

	void FlgMoveReset(){
		// Returns the three move-phase flags to the first phase. Each BlockAct pass calls it
		// whenever it starts a drop or slide.
		firstMove = true;
		secondMove = false;
		thirdMove = false;
	}

	//======================
	//大きい配置待合室にブロックがあるか検索して移動
	//======================
	
	void AddBlock() {
		
		if (blockFalseList.Count == 0) {
			return;
		}
		
		int y;
		
		//一段目からなにないかみて配列でチェック
		for (int x = 0; x < MapSize; x++) {
			
			// Only columns whose top cell has no block are refilled, with at most one block per
			// column per call. Searching down from row 0, Empty panels are skipped and the block
			// goes into the first cell with another panel type, if that cell is free. Example:
			// rows 0 and 1 Empty and row 2 normal and free, so the block spawns at row 2.
			if (Map[0, x].Block == null) {
				
				//上から探していく
				for (y = 0; y < MapSize; y++) {
					//一段目に空白がなくバグがでるなら、、
					if (Map[y, x].Panel.PanelType == Panel.Type.Empty){
						if ((y + 1) >= MapSize) {
							break;
						}
						if (Map[y + 1, x].Block == null) {
							if (Map[y + 1, x].Panel.PanelType != Panel.Type.Empty) {
								
								//大きい配置待合室から作った場所に親子関係
								blockFalseList[blockFalseList.Count - 1].transform.parent = cellDummyList[x].transform;
								Cell spawnCell = cellDummyList[x].GetComponent<Cell>();
								
								//重ね
								spawnCell.BlockSet(blockFalseList[blockFalseList.Count - 1]);
								spawnCell.BlockChange(Map[y + 1, x]);
								
								blockFalseList.RemoveAt(blockFalseList.Count - 1);
								
								//盤面に新しいインスタンス生成
								Map[y + 1, x].BlockInitialize((int)Block.Type.normal, 1, Block.Special.None);
								//生成したブロックを盤面の親にセット、アニメーションでそこからちゃんとでるように
								Map[y + 1, x].Block.transform.parent = Map[y + 1, x].transform;
								// moveFlg true and a world position at the dummy leave the block
								// offset from its cell, so BlockPositionCheckAndMove treats it as
								// still moving. moveAlready false keeps NextUnder and NextSide
								// from moving it until it arrives.
								Map[y + 1, x].Block.moveFlg = true;
								Map[y + 1, x].Block.moveAlready = false;
								Map[y + 1, x].Block.transform.position = cellDummyList[x].transform.position;
								
								//完全にアニメーションを削除
								Map[y + 1, x].Block.gameObject.GetComponent<Animator>().runtimeAnimatorController = null;
								Map[y + 1, x].Block.gameObject.SetActive(true);
								break;
							}
						}else{
							break;
						}
					}else{
						// A free cell whose panel is not Empty takes the block directly, using the
						// same steps as above.
						if (Map[y,x].Block == null && Map[y,x].Panel.PanelType != Panel.Type.Empty) {
							blockFalseList[blockFalseList.Count - 1].transform.parent = cellDummyList[x].transform;
							
							Cell spawnCell = cellDummyList[x].GetComponent<Cell>();
							spawnCell.BlockSet(blockFalseList[blockFalseList.Count - 1]);
							spawnCell.BlockChange(Map[y, x]);
							
							blockFalseList.RemoveAt(blockFalseList.Count - 1);
							
							Map[y, x].BlockInitialize((int)Block.Type.normal, 1, Block.Special.None);
							Map[y, x].Block.transform.parent = Map[y, x].transform;
							Map[y, x].Block.moveFlg = true;
							Map[y, x].Block.moveAlready = false;
							Map[y, x].Block.transform.position = cellDummyList[x].transform.position;
							
							Map[y, x].Block.gameObject.GetComponent<Animator>().runtimeAnimatorController = null;
							Map[y, x].Block.gameObject.SetActive(true);
							break;
						}
					}
				}
			}
		}
	}

	//======================
	//スコアの更新
	//======================

	protected override void ScoreSet() {
		// The shown score climbs toward the real one by 10 per step, or by 100 while the gap is at
		// least FastCountGap. The timer is reset to a tiny positive value, so the next frame's
		// deltaTime drives it below zero again, giving about one step per frame. Example: shown
		// 1000 and real 1030, with 30 below FastCountGap, takes three steps of 10.
		if (stageJudge != null && shownScore < stageJudge.Score.Count) {
			scoreTimer -= Time.deltaTime;
			if (scoreTimer < 0) {
				if ((stageJudge.Score.Count - shownScore) < FastCountGap) {
					shownScore += 10;
				}else if ((stageJudge.Score.Count - shownScore) >= FastCountGap) {
					shownScore += 100;
				}
				scoreTimer = 0.00001f;
			}
		}
		
		// Both labels are rewritten on every call, even after the count has caught up.
		scoreLabel.text = "" + shownScore;
		movesLabel.text = stageJudge.Moves.Rest.ToString();
	}

	//======================
	//スラッシュ生成
	//======================

	public void SlashGenerate(int slashType, Block block){
		// The copy is first parented like the template, so the rotation and unit scale are set in
		// that container's space. Assigning transform.parent to the block afterwards keeps the
		// world rotation and scale, and only the position is set local to the block.
		GameObject slashObj = Instantiate(slash) as GameObject;
		slashObj.transform.parent = slash.transform.parent;
		block.slashObject = slashObj;

		// Type 1 and unlisted types keep the copied rotation, while 2 and 3 turn it by twice
		// barRotate in opposite directions.
		switch (slashType) {
		case 1:
			break;
		case 2:
			slashObj.transform.localRotation = Quaternion.Euler(0, 0, -barRotate * 2);
			break;
		case 3:
			slashObj.transform.localRotation = Quaternion.Euler(0, 0, +barRotate * 2);
			break;
		default:
			break;
		}

		slashObj.transform.localScale = new Vector3(1,1,1);
		slashObj.transform.parent = block.transform;
		slashObj.transform.localPosition = new Vector3(-1.50f, 0.2f, 0);
		slashObj.SetActive(true);
	}
	
	
	
	/// <summary>
	/// Uses the same attach steps as SlashGenerate, but with ringEffect, no rotation and a
	/// different offset. It writes the same block.slashObject field, replacing any slash stored
	/// there.
	/// </summary>
	public void RingGenerate(int slashType, Block block){
		GameObject ringObj = Instantiate(ringEffect) as GameObject;
		ringObj.transform.parent = slash.transform.parent;
		block.slashObject = ringObj;
		
		ringObj.transform.localScale = new Vector3(1,1,1);
		ringObj.transform.parent = block.transform;
		ringObj.transform.localPosition = new Vector3(-1.52f, 1.65f, 0);
		ringObj.SetActive(true);
	}
}
