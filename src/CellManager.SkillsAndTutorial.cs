/*
 * Runs the special skills that alien characters trigger on a puzzle board, and the step-by-step
 * tutorial text for it. Each public skill method shows a cut-in picture, raises skillCutInFlg and
 * perfectionWall, and registers a Skill built from a Start and an Effect method. The Start method
 * returns false while skillCutInFlg stays set; once it runs, it changes every occupied cell,
 * spawns an alien effect and sets skillEffectFlg. The Effect method then reports completion once
 * skillEffectFlg has been cleared elsewhere. Helpers destroy or damage cells, panels, satellites
 * and mosquito bombs. TutorialStart, TutorialTextSend and TutorialEnd share tutorialCount and
 * tutorialTextList to page through a tutorial and then tear it down.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class CellManager : CellManagerBase {

    /// <summary>
    /// Start step of the skill that recolors green blocks to yellow. It does nothing and returns
    /// false while the cut-in is still up, then does all its work in one call and returns true.
    /// </summary>
    protected bool ChangeGYStart(){
        // skillCutInFlg is set by the public trigger and is not cleared in this file, so this
        // returns false on every poll until the cut-in finishes.
        if(skillCutInFlg){
            return false;
        }
        
        // Visits rows from index height-1 down to 0 and, within each row, columns from 0 to
        // width-1. SkillColorChange skips blocks that do not match, so empty or non-green cells
        // are left untouched.
        for(int i = height - 1; i >= 0 ; i--){
            for(int j = 0, max2 = width; j < max2; j++){
                
                if(Map == null){
                    continue;
                }
                if(Map[i ,j] == null){
                    continue;
                }
                if(Map[ i , j ].Block != null){
                    SkillColorChange(Map[ i , j ], Block.Type.Green, Block.Type.Yellow);
                }
            }
        }
        // The effect is placed at local (0, 362, 0) under this object's parent, as in every
        // recolor skill here.
        CreateAlienEffect(yellowManEffect , new Vector3(0f, 362f, 0f));
        // Raising skillEffectFlg keeps ChangeGYEffect returning false until the flag is lowered
        // again.
        skillEffectFlg = true;

        // Clears the held-cell and slash-effect lists and leaves firstMove as the only true stage
        // flag, with loopFlg on. Every Start method in this file ends with this same reset.
        holdCellList = null;
        slashEffectList = null;

        firstMove = true;
        secondMove = false;
        thirdMove = false;
        outFlg = false;
        loopFlg = true;

        return true;
    }

    /// <summary>
    /// Effect step shared in form by every skill here. While skillEffectFlg is set it returns
    /// false; once the flag is clear it hides perfectionWall, clears skillUsingFlg and returns
    /// true.
    /// </summary>
    protected bool ChangeGYEffect(){
        if(!skillEffectFlg){
            perfectionWall.SetActive(false);
            skillUsingFlg = false;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Public trigger for the yellow-to-green skill. Following its order of steps is the pattern
    /// for every trigger in this file.
    /// </summary>
    public void ChangeYG(){
        // perfectionWall is made active here and is only hidden again by the matching Effect
        // method, so it stays up for the whole skill.
        perfectionWall.SetActive(true);
        // The sprite is assigned before CutInCreate runs, so the pixel-perfect resize in
        // CutInCreate uses this picture's size.
        cutIn.sprite2D = ResourceLoad("chara_7");
        // Raising the flag before SetSkill makes sure ChangeYGStart cannot alter the board until
        // the cut-in flag is lowered.
        skillCutInFlg = true;
        CutInCreate();
        // Pairs the Start method, which changes the board, with the Effect method, which reports
        // when the skill has finished.
        SetSkill(new Skill(ChangeYGStart).SetEffect(ChangeYGEffect));
    }

    /// <summary>
    /// Same flow as ChangeGYStart, but it turns yellow blocks green and uses kaerianEffect.
    /// </summary>
    protected bool ChangeYGStart(){
        if(skillCutInFlg){
            return false;
        }
        
        for(int i = height - 1; i >= 0 ; i--){
            for(int j = 0, max2 = width; j < max2; j++){
                
                if(Map == null){
                    continue;
                }
                if(Map[i ,j] == null){
                    continue;
                }
                if(Map[ i , j ].Block != null){
                    SkillColorChange(Map[ i , j ], Block.Type.Yellow, Block.Type.Green);
                }
            }
        }
        CreateAlienEffect(kaerianEffect , new Vector3(0f, 362f, 0f));
        skillEffectFlg = true;

        holdCellList = null;
        slashEffectList = null;

        firstMove = true;
        secondMove = false;
        thirdMove = false;
        outFlg = false;
        loopFlg = true;

        return true;
    }

    /// <summary>
    /// Finishes the yellow-to-green skill once skillEffectFlg is clear: it hides the wall and frees
    /// skillUsingFlg.
    /// </summary>
    protected bool ChangeYGEffect(){
        if(!skillEffectFlg){
            perfectionWall.SetActive(false);
            skillUsingFlg = false;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Trigger for the green-to-red skill. It follows the same steps as ChangeYG with its own
    /// sprite and Start/Effect pair.
    /// </summary>
    public void ChangeGR(){
        perfectionWall.SetActive(true);
        cutIn.sprite2D = ResourceLoad("chara_8");
        skillCutInFlg = true;
        CutInCreate();
        SetSkill(new Skill(ChangeGRStart).SetEffect(ChangeGREffect));
    }

    /// <summary>
    /// Turns green blocks red across the board and spawns tomatorianEffect, after the cut-in flag
    /// has cleared.
    /// </summary>
    protected bool ChangeGRStart(){
        if(skillCutInFlg){
            return false;
        }
        
        for(int i = height - 1; i >= 0 ; i--){
            for(int j = 0, max2 = width; j < max2; j++){
                
                if(Map == null){
                    continue;
                }
                if(Map[i ,j] == null){
                    continue;
                }
                if(Map[ i , j ].Block != null){
                    SkillColorChange(Map[ i , j ], Block.Type.Green, Block.Type.Red);
                }
            }
        }
        CreateAlienEffect(tomatorianEffect , new Vector3(0f, 362f, 0f));
        skillEffectFlg = true;

        holdCellList = null;
        slashEffectList = null;

        firstMove = true;
        secondMove = false;
        thirdMove = false;
        outFlg = false;
        loopFlg = true;

        return true;
    }

    protected bool ChangeGREffect(){
        if(!skillEffectFlg){
            perfectionWall.SetActive(false);
            skillUsingFlg = false;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Trigger for the red-to-green skill.
    /// </summary>
    public void ChangeRG(){
        perfectionWall.SetActive(true);
        cutIn.sprite2D = ResourceLoad("chara_9");
        skillCutInFlg = true;
        CutInCreate();
        SetSkill(new Skill(ChangeRGStart).SetEffect(ChangeRGEffect));
    }

    /// <summary>
    /// Turns red blocks green and spawns imorianEffect, after the cut-in flag has cleared.
    /// </summary>
    protected bool ChangeRGStart(){
        if(skillCutInFlg){
            return false;
        }
        
        for(int i = height - 1; i >= 0 ; i--){
            for(int j = 0, max2 = width; j < max2; j++){
                
                if(Map == null){
                    continue;
                }
                if(Map[i ,j] == null){
                    continue;
                }
                if(Map[ i , j ].Block != null){
                    SkillColorChange(Map[ i , j ], Block.Type.Red, Block.Type.Green);
                }
            }
        }
        CreateAlienEffect(imorianEffect , new Vector3(0f, 362f, 0f));
        skillEffectFlg = true;

        holdCellList = null;
        slashEffectList = null;

        firstMove = true;
        secondMove = false;
        thirdMove = false;
        outFlg = false;
        loopFlg = true;

        return true;
    }

    protected bool ChangeRGEffect(){
        if(!skillEffectFlg){
            perfectionWall.SetActive(false);
            skillUsingFlg = false;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Trigger for the skill that converts every colored block to the All type.
    /// </summary>
    public void ChangeAA(){
        perfectionWall.SetActive(true);
        cutIn.sprite2D = ResourceLoad("chara_10");
        skillCutInFlg = true;
        CutInCreate();
        SetSkill(new Skill(ChangeAAStart).SetEffect(ChangeAAEffect));
    }

    /// <summary>
    /// Start step for the All conversion. It waits on skillCutInFlg like the others, then spawns
    /// aborianEffect.
    /// </summary>
    protected bool ChangeAAStart(){
        if(skillCutInFlg){
            return false;
        }
        
        for(int i = height - 1; i >= 0 ; i--){
            for(int j = 0, max2 = width; j < max2; j++){
                
                if(Map == null){
                    continue;
                }
                if(Map[i ,j] == null){
                    continue;
                }
                if(Map[ i , j ].Block != null){
                    // Passing All as the old color makes SkillColorChange accept any block whose
                    // type is a real color, so every colored block without a Flag or Rocket
                    // special becomes All.
                    SkillColorChange(Map[ i , j ], Block.Type.All, Block.Type.All);
                }
            }
        }
        CreateAlienEffect(aborianEffect , new Vector3(0f, 362f, 0f));
        skillEffectFlg = true;

        holdCellList = null;
        slashEffectList = null;

        firstMove = true;
        secondMove = false;
        thirdMove = false;
        outFlg = false;
        loopFlg = true;

        return true;
    }

    protected bool ChangeAAEffect(){
        if(!skillEffectFlg){
            perfectionWall.SetActive(false);
            skillUsingFlg = false;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Trigger for the obstacle-clearing skill. It uses the same wall, cut-in and Skill
    /// registration as the recolor skills.
    /// </summary>
    public void DestroyObstacle(){
        perfectionWall.SetActive(true);
        cutIn.sprite2D = ResourceLoad("chara_11");
        skillCutInFlg = true;
        CutInCreate();
        SetSkill(new Skill(DestroyObstacleStart).SetEffect(DestroyObstacleEffect));
    }

    /// <summary>
    /// Start step that repeatedly damages every satellite on the board. It waits on skillCutInFlg
    /// first.
    /// </summary>
    protected bool DestroyObstacleStart(){
        if(skillCutInFlg){
            return false;
        }
        
        for(int i = height - 1; i >= 0 ; i--){
            for(int j = 0, max2 = width; j < max2; j++){
                
                if(Map == null){
                    continue;
                }
                if(Map[i ,j] == null){
                    continue;
                }
                if(Map[ i , j ].Block != null){
                    // BreakObstacle ignores every block type except Satelite, so other cells are
                    // left as they are.
                    BreakObstacle(Map[ i , j ]);
                }
            }
        }
        // Unlike the recolor skills, this effect is placed at the local origin.
        CreateAlienEffect(yellowManEffect , new Vector3(0f, 0f, 0f));
        skillEffectFlg = true;

        holdCellList = null;
        slashEffectList = null;

        firstMove = true;
        secondMove = false;
        thirdMove = false;
        outFlg = false;
        loopFlg = true;

        return true;
    }

    protected bool DestroyObstacleEffect(){
        if(!skillEffectFlg){
            perfectionWall.SetActive(false);
            skillUsingFlg = false;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sizes the cut-in to its current sprite, then shows it. Callers assign cutIn.sprite2D first.
    /// </summary>
    private void CutInCreate(){
        cutIn.MakePixelPerfect();
        cutIn.gameObject.SetActive(true);
    }

    /// <summary>
    /// Builds a Resources path under the "Character/" folder and loads it as a Sprite.
    /// Resources.Load returns null when no matching asset exists.
    /// </summary>
    private Sprite ResourceLoad(string alienName){
        string path = "Character/"+ alienName;
        Sprite characterImg = Resources.Load<Sprite>(path);
        return characterImg;
    }

    //基本隣接ブロック破壊
    private void SkillBreakCell(int y, int x){
        // Coordinates outside the board are ignored with no score change.
        if(x < 0 || x >= width || y < 0 || y >= height){
            return;
        }
        Cell cell = Map[y,x];
        // The 100 points are added before the block check. CellAllBreak only calls this after
        // confirming the cell holds a colored block.
        stageJudge.Score.Count += 100;
        if(cell.Block == null){
            return;
        }
        // The point popup is drawn in the block's color, so this must run before BlockDestroy
        // removes the block.
        PointCreateNotFragments(100, cell, false, 0, cell.Block.ColorNum);
        // SlashCheck also receives the cell before BlockDestroy, while its block is still present.
        SlashCheck(cell);
        this.BlockDestroy(cell);
    }
    
    /// <summary>
    /// Damages the panel under a cell and reports whether the cell holds a plain colored block.
    /// CellAllBreak calls it only for the panel damage and ignores the result.
    /// </summary>
    private bool CellDestroyCheck(int y, int x){

        // Off-board or missing cells return false with no side effects.
        if(x < 0 || x >= width || y < 0 || y >= height || Map[y,x] == null){

            return false;
        }
        // Only Panel-type panels take damage. A panel at 3 hit points drops to 2 and is rebuilt at
        // 2, while one at 5 drops to 4 and is not rebuilt.
        if(Map[y,x].Panel != null && Map[y,x].Panel.PanelType == Panel.Type.Panel){
            Map[y,x].Panel.HitPoint--;
            
            // At zero the panel is counted toward the stage's panel tally and replaced with a None
            // panel, keeping its SpecialType.
            if(Map[y,x].Panel.HitPoint <= 0){
                stageJudge.Panel.Count++;
                Map[y,x].PanelInitialize((int)Panel.Type.None, 0, Map[y,x].Panel.SpecialType);

            }else if(Map[y,x].Panel.HitPoint == 1){
                Map[y,x].PanelInitialize((int)Panel.Type.Panel, 1, Map[y,x].Panel.SpecialType);
            }else if(Map[y,x].Panel.HitPoint == 2){
                Map[y,x].PanelInitialize((int)Panel.Type.Panel, 2, Map[y,x].Panel.SpecialType);
            }
        }
        // The remaining checks return true only for a cell whose block exists, has no special type
        // and has a type that Block.IsExistColor accepts.
        if(Map[y,x].Block == null){
            return false;
        }
        if(Map[y,x].Block.SpecialType != Block.Special.None){
            return false;
        }
        if(!Block.IsExistColor(Map[y,x].Block.BlockType)){
            return false;
        }
        return true;
    }

    /// <summary>
    /// Clones an effect prefab next to this object: parented to this object's parent, at unit
    /// scale, at the given local position, then activated.
    /// </summary>
    private void CreateAlienEffect(GameObject effect, Vector3 vec){
        GameObject clone = Instantiate(effect) as GameObject;
        // Parenting to transform.parent keeps the effect in the same UI space as the board rather
        // than inside it.
        clone.transform.parent = transform.parent;
        clone.transform.localScale = new Vector3(1f, 1f, 1f);
        clone.transform.localPosition = vec;
        clone.SetActive(true);
    }

    /// <summary>
    /// Counts down every mosquito bomb on the board by one per call and sets off those that reach
    /// zero.
    /// </summary>
    private void CellAbilityCheck(){
        for(int i = height - 1; i >= 0 ; i--){
            for(int j = 0, max2 = width; j < max2; j++){
                
                if(Map == null){
                    continue;
                }
                if(Map[i ,j] == null){
                    continue;
                }

                // Only MosBomb blocks are touched. Every other cell is skipped.
                if(Map[ i , j ].Block != null && Map[ i , j ].Block.BlockType == Block.Type.MosBomb){
                    Map[ i , j ].Block.mosBomCount--;
                    // With a starting count of 3, the first call leaves 2, the second leaves 1 and
                    // switches the sprite to "bom_3", and the third reaches 0 and explodes.
                    if(Map[ i , j ].Block.mosBomCount == 1){
                        Map[ i , j ].Block.GetComponent<UISprite>().spriteName = "bom_3";
                    }
                    if(Map[ i , j ].Block.mosBomCount <= 0){
                        // MosquirianBomb destroys the bomb's block, so the effect loop below reads
                        // only the cell's position, not its block.
                        MosquirianBomb( i , j);
                        // Six effects start at 30 degrees and step by 60: 30, 90, 150, 210, 270
                        // and 330.
                        int deg = 30;
                        for(int k = 0 ; k < 6; k++){
                            var effect = Cross.GameObjectCustom.Clone(mosEffect.gameObject).GetComponent<MosquiteEffect>();
                            effect.transform.localPosition = Map[i ,j].transform.localPosition;
                            effect.Initialize(deg);
                            effect.gameObject.SetActive(true);
                            deg += 60;
                        }
                        
                    }
                }
            }
        }
    }

    //モスキリアンの爆弾のブロックの上下左右１ブロックを壊して、モスキリアンの爆弾を　モスキリアンの爆弾を破壊
    private void MosquirianBomb(int y, int x){
        // Hits the six neighbors of a cell on a grid with alternating columns. The four straight
        // neighbors are always hit, and the column's parity picks the row of the diagonal pair.
        CellAllBreak(y-1, x);
        CellAllBreak(y+1, x);
        CellAllBreak(y, x-1);
        CellAllBreak(y, x+1);
        // For y=3, x=2 (even), the cells hit are (2,2), (4,2), (3,1), (3,3), (4,1) and (4,3),
        // given as (y,x). For x=3 (odd), the diagonals move to row 2: (2,2) and (2,4).
        if(x % 2 == 0){
            CellAllBreak(y+1, x-1);
            CellAllBreak(y+1, x+1);
        }else{
            CellAllBreak(y-1, x-1);
            CellAllBreak(y-1, x+1);
        }
        // The bomb's own panel takes one point of damage, using the same rules as
        // CellDestroyCheck.
        if(Map[y,x].Panel != null && Map[y,x].Panel.PanelType == Panel.Type.Panel){
            Map[y,x].Panel.HitPoint--;
            
            if(Map[y,x].Panel.HitPoint <= 0){
                stageJudge.Panel.Count++;
                Map[y,x].PanelInitialize((int)Panel.Type.None, 0, Map[y,x].Panel.SpecialType);

            }else if(Map[y,x].Panel.HitPoint == 1){
                Map[y,x].PanelInitialize((int)Panel.Type.Panel, 1, Map[y,x].Panel.SpecialType);
            }else if(Map[y,x].Panel.HitPoint == 2){
                Map[y,x].PanelInitialize((int)Panel.Type.Panel, 2, Map[y,x].Panel.SpecialType);

            }
        }
        // Score and popup use the bomb block's ColorNum, which is read before BlockDestroy removes
        // it.
        stageJudge.Score.Count += 100;
        PointCreate(100, Map[y, x], false, 0, Map[y,x].Block.ColorNum);
        
        SlashCheck(Map[y, x]);

        this.BlockDestroy(Map[ y , x ]);

        
    }

    /// <summary>
    /// Recolors one cell's block if it matches oldColor, then sprays five colored particles from
    /// the cell.
    /// </summary>
    private void SkillColorChange(Cell cell, Block.Type oldColor, Block.Type newColor){
        if(cell.Block == null){
            return;
        }

        // A block of another color is skipped unless oldColor is All, which matches any type.
        if(cell.Block.BlockType != oldColor && oldColor != Block.Type.All){
            return;
        }
        // Flag and Rocket blocks keep their color under every skill.
        if(cell.Block.SpecialType == Block.Special.Flag || cell.Block.SpecialType == Block.Special.Rocket){
            return;
        }

        // With All, only real color types are converted, so obstacles and other non-color block
        // types are left alone.
        if(oldColor == Block.Type.All && !Block.IsExistColor(cell.Block.BlockType)){
            return;
        }
        // The block is rebuilt with the new color, 1 as its second argument and no special type.
        // Any special the block had is dropped.
        cell.BlockInitialize((int)newColor, 1, Block.Special.None);
        // Five particles spread at 0, 72, 144, 216 and 288 degrees. Each is tinted to match the
        // new color.
        int deg = 0;
        for(int i = 0; i < 5; i++){
            GameObject color2 = Instantiate(colorEffect2) as GameObject;
            color2.transform.parent = pointLabel.transform.parent;
            color2.transform.localScale = new Vector3(1f, 1f, 1f);
            switch(newColor){
                case Block.Type.Yellow:
                    color2.GetComponent<UISprite>().color = Color.yellow;
                    break;
                case Block.Type.Green:
                    color2.GetComponent<UISprite>().color = Color.green;
                    break;
                case Block.Type.Red:
                    color2.GetComponent<UISprite>().color = Color.red;
                    break;
                case Block.Type.Blue:
                    color2.GetComponent<UISprite>().color = Color.blue;
                    break;
                case Block.Type.Purple:
                    break;
                case Block.Type.All:
                    color2.GetComponent<UISprite>().color = Color.white;
                    break;
                default:
                    break;
            }
            color2.transform.localPosition = cell.transform.localPosition;
            color2.GetComponent<KabiEffect2>().angle = deg;
            color2.SetActive(true);
            deg += 72;
        }
    }
    
    //ブロックが破壊障害物だったら破壊
    private void BreakObstacle(Cell cell){
        // Takes one hit point per pass while the cell still holds a satellite. It stops when the
        // block is gone or is another type, or after 11 passes at most.
        for(int i = 0 ; i <= 10 ; i++){
            if(cell.Block == null){
                return;
            }
            
            // breakFlg is set here but never checked in this method, so each pass deals damage
            // even when the flag is already set.
            if(cell.Block.BlockType == Block.Type.Satelite){
                DummyInstantiate(darkLordEffect, cell);
                cell.Block.hitPoint--;
                cell.Block.breakFlg = true;
                // At zero a dummy satellite effect is shown and the block is destroyed. Otherwise
                // the wing effect is shown and the satellite is rebuilt with its remaining hit
                // points.
                if(cell.Block.hitPoint <= 0){
                    DummyInstantiate(dummySatelite, cell);
                    this.BlockDestroy(cell);
                }else{
                    // The shared sateliteWing object gets its sprite name changed before it is
                    // cloned. 3 or more remaining points use "effects_eisei_2"; 1 or 2 use
                    // "effects_eisei".
                    if(cell.Block.hitPoint >= 3){
                        sateliteWing.GetComponent<UISprite>().spriteName = "effects_eisei_2";
                    }else{
                        sateliteWing.GetComponent<UISprite>().spriteName = "effects_eisei";
                    }
                    DummyInstantiate(sateliteWing, cell);
                    cell.BlockInitialize((int)Block.Type.Satelite, cell.Block.hitPoint, Block.Special.None);
                }
            }else{
                break;
            }
        }
    }
    
    /// <summary>
    /// Applies a blast to one cell: it damages the panel, then acts by block type. It returns false
    /// when the cell is off-board, missing or empty, and true otherwise.
    /// </summary>
    private bool CellAllBreak(int y, int x){
        if(x < 0 || x >= width || y < 0 || y >= height){

            return false;
        }
        // The panel is damaged even when the cell has no block, because this runs before the block
        // checks.
        CellDestroyCheck(y, x);
        if(Map[y,x] == null){
            return false;
        }

        if(Map[y,x].Block == null){
            return false;
        }

        // A satellite already marked with breakFlg takes no damage, so overlapping blasts take at
        // most one point from it while the flag stays set.
        if( Map[y,x].Block.BlockType == Block.Type.Satelite && !Map[y,x].Block.breakFlg){
            Map[y,x].Block.hitPoint--;
            Map[y,x].Block.breakFlg = true;
            if(Map[y,x].Block.hitPoint <= 0){
                DummyInstantiate(dummySatelite, Map[y,x]);
                this.BlockDestroy(Map[y, x]);
            }else{
                if(Map[y,x].Block.hitPoint >= 3){
                    sateliteWing.GetComponent<UISprite>().spriteName = "effects_eisei_2";
                }else{
                    sateliteWing.GetComponent<UISprite>().spriteName = "effects_eisei";
                }
                DummyInstantiate(sateliteWing, Map[y,x]);
                Map[y,x].BlockInitialize((int)Block.Type.Satelite, Map[y, x].Block.hitPoint, Block.Special.None);
                return true;
            }
        }else if(Map[y,x].Block.BlockType == Block.Type.Bomb){
            DummyInstantiate(dummyBomb2, Map[y,x]);
            Destroy(Map[y,x].Block.bombLabelCopy);
            this.BlockDestroy(Map[y, x]);
        }else if(Map[y,x].Block.BlockType == Block.Type.Increase){
            int deg = 0;
            for(int k = 0; k < 5; k++){
                GameObject kabi = Instantiate(kabiEffect) as GameObject;
                kabi.transform.parent = pointLabel.transform.parent;
                kabi.transform.localScale = new Vector3(1f, 1f, 1f);
                kabi.transform.localPosition = Map[y, x].transform.localPosition;
                kabi.GetComponent<KabiEffect>().angle = deg;
                kabi.SetActive(true);
                deg += 72;
            }
            // The animator controller is removed before BlockInitialize, so the block stops its
            // current animation when rebuilt as a normal block.
            Map[y,x].Block.GetComponent<Animator>().runtimeAnimatorController = null;

            Map[y,x].BlockInitialize((int)Block.Type.normal, 1, Block.Special.None);
            increaseFlg = false;
        }else if(Block.IsExistColor(Map[y,x].Block.BlockType) && Map[y,x].Block.SpecialType != Block.Special.Flag && Map[y,x].Block.SpecialType != Block.Special.Rocket){
            //色付きブロック壊す
            SkillBreakCell(y, x);
        }


        // Reached for every other block type too, so a true result does not mean anything was
        // destroyed.
        return true;
        

    }
    

    /// <summary>
    /// Sets up a tutorial: it blocks alien and pause input, resets the counters, picks a text list
    /// by language and stage number, then shows the first line.
    /// </summary>
    public void TutorialStart(Tutorial t, int no){
        AlienStopFlg = true;
        alienGuard.SetActive(true);
        pauseGuard.SetActive(true);
        
        
        // tutorialCount is the index of the next line that TutorialTextSend will return.
        // TutorialEnd sets it to -1.
        tutorialCount = 0;
        tutorialFingerCount = 0;
        tutorial = t;
        tutorialLabel = t.tutorialLabel;
        TutorialFlg = true;
        nextFlg = true;
        
        tutorialTextList = new List<string>();
        fingerList = new List<GameObject>();
        // The tutorial's finger list is used only when it has entries. Otherwise a fresh empty
        // list stays in place.
        if(t.tutorialFingerList.Count > 0){
            fingerList = t.tutorialFingerList;
        }
        
        // Stage numbers without a case leave tutorialTextList empty. The first TutorialTextSend
        // then ends the tutorial at once.
        if(Utility.Japanese){
            switch(no){
                //基本
                case 1:
                    AlienStopFlg = true;
                    tutorialTextList.Add("パズリアンズの\n世界へようこそ！");
                    tutorialTextList.Add("ボクはタコ型エイリアンのタコリアンだよ！\nよろしくね！");
                    tutorialTextList.Add("これからゲームの説明をするよ！");
                    tutorialTextList.Add("まずは、こんな風になぞって繋げてみよう！");
                    tutorialTextList.Add("いい感じだね！\n次は４つ繋げて壊してみよう！");
                    tutorialTextList.Add("一度にたくさんブロックを繋げて壊すと、特殊効果が発生するよ！");
                    tutorialTextList.Add("繋ぐほどスコアも増えるからたくさん繋がるように頑張ってみてね！");
                    
                    tutorialTextList.Add("次はエイリアンの「スキル」を使ってみよう！");
                    tutorialTextList.Add("ブロックを壊した時にかけらが出ていたよね？");
                    tutorialTextList.Add("かけらのエネルギーでエイリアンのスキルゲージが溜まっていくんだ！");
                    tutorialTextList.Add("ゲージが満タンの時にエイリアンをタップするとスキルが使えるよ！");
                    tutorialTextList.Add("ためしに下のボクのアイコンをタップしてみよう！");
                    tutorialTextList.Add("すごいでしょ！\nボクのスキルはブロックを１つ破壊できるんだ！");
                    tutorialTextList.Add("この他にもエイリアンごとに色々な固有のスキルがあるんだ！");
                    tutorialTextList.Add("エイリアンはゲームを進めて条件を満たす事で仲間になっていくよ！");
                    tutorialTextList.Add("たくさんエイリアンを仲間にしてゲームを有利に進めよう！");
                    
                    tutorialTextList.Add("上のターン以内に目標スコアを達成したらクリアだよ！");
                    break;
                    
                case 2:
                    tutorialTextList.Add("今度はもっとたくさん繋いで消してみよう！");
                    tutorialTextList.Add("新しい特殊効果が現れたね！");
                    tutorialTextList.Add("一度にたくさん繋いで消した時の方が強力な特殊効果が出るんだ！");
                    break;
                // Japanese stage 3 adds no lines, while English stage 3 has its own skill lines.
                // Stages 92, 93 and 94 have lines only in the Japanese branch.
                case 3:
                    break;
                //背景パネル
                case 4:
                    tutorialTextList.Add("今度はパネルを壊してみよう！");
                    tutorialTextList.Add("パネルは上に乗っているブロックを消した時に破壊できるよ！");
                    tutorialTextList.Add("グッジョブ！下のパネルが壊れたね！");
                    tutorialTextList.Add("中にはなんども消さないと壊れない硬いパネルもあるよ！");
                    tutorialTextList.Add("全部のパネルを壊したらクリアだ！");
                    break;
                //お邪魔エイリアン
                case 6:
                    tutorialTextList.Add("パネルの上に何か乗っているね");
                    tutorialTextList.Add("彼らはお邪魔エイリアンの「ジャマリアン」！");
                    tutorialTextList.Add("ジャマリアンは隣のブロックを消すと追い出す事ができるよ！");
                    tutorialTextList.Add("OK！ジャマリアンは驚いて逃げていったよ！");
                    tutorialTextList.Add("中には何回も消さないと追い出せない強いジャマリアンもいるかも！？");
                    break;
                //囚われエイリアン
                case 9:
                    tutorialTextList.Add("ああっ！ボクの仲間がシャボン玉の中に閉じ込められてる！");
                    tutorialTextList.Add("おねがい！一番下まで落として助けてあげて！");
                    tutorialTextList.Add("シャボンは下のブロックを消すと落ちていくよ！");
                    tutorialTextList.Add("ありがとう！その調子で落としていこう！");
                    tutorialTextList.Add("全ての仲間を助けたらクリアだよ！");
                    break;
                //フラッグ・ロケット
                case 16:
                    tutorialTextList.Add("旗とロケットは同じ色のブロックでつないで消す事ができるよ！");
                    tutorialTextList.Add("全ての旗とロケットを繋いだらクリアだ！");
                    break;
                //増殖カビ
                case 31:
                    tutorialTextList.Add("なんだか黒い生物がいるね、彼らは「増殖カビ」！");
                    tutorialTextList.Add("放っておくと隣のブロックを侵食して毎ターン増えていくよ！");
                    tutorialTextList.Add("隣のブロックを消すと消滅させることができるよ！");
                    tutorialTextList.Add("増えて手が付けられなくなる前にみんな消しちゃおう！");
                    break;
                //色変え
                case 46:
                    tutorialTextList.Add("右下に虹色の模様があるのは色変えマス！");
                    tutorialTextList.Add("２ターンに１回そのマスのブロックの色が変わるよ！");
                    tutorialTextList.Add("色が変わるターンかどうかを意識してブロックを消していこう！");
                    break;
                //スルー
                case 54:
                    tutorialTextList.Add("白いリング状のマスはスルーマス！");
                    tutorialTextList.Add("上のブロックはそのマスに止まらず下に抜けていくよ！");
                    tutorialTextList.Add("上下のブロックの位置に注意してやってみてね！");
                    break;
                case 92:
                    tutorialTextList.Add("小惑星は無敵ブロックだよ！");
                    tutorialTextList.Add("何をしても壊すことはできないから気をつけてね！");
                    break;
                case 93:
                    tutorialTextList.Add("あの赤い岩みたいな奴はラーヴァリアン！");
                    tutorialTextList.Add("毎ターンどこかのマスに移動してそこに居座るよ！");
                    tutorialTextList.Add("さらにラーヴァリアンがいたマスは１ターン使えなくなっちゃうんだ");
                    tutorialTextList.Add("倒すことはできないから上手く避けながらやってみよう");
                    break;
                case 94:
                    tutorialTextList.Add("黒い部分はブラックホールマス！");
                    tutorialTextList.Add("毎ターン１つのブロックを吸い込んでしまうよ！");
                    tutorialTextList.Add("ターン終了後にブロックが動く事に気をつけてやってみよう！");
                    break;
                default:
                    break;
            }
        }else{
            switch(no){
                //基本
                case 1:
                    tutorialTextList.Add("Welcome to the\nWorld of Puzzliens！");
                    tutorialTextList.Add("Hi! I'm Tacorian, I'm a Taco type Alien！\nNice to meet you！");
                    tutorialTextList.Add("I'll explain the game to you！");
                    tutorialTextList.Add("First, try to connect the adjacent blocks like this！");
                    tutorialTextList.Add("Great！\nNext, try to connect four blocks to crush them！");
                    tutorialTextList.Add("A Special effect will take place when many blocks are crushed at once！");
                    tutorialTextList.Add("Try crushing some more blocks！");
                    tutorialTextList.Add("Next, try using an Alien [Skill]！");
                    tutorialTextList.Add("Did you notice that crushed blocks are sucked in by the Icon？");
                    tutorialTextList.Add("Skill bar gets filled when crushed blocks are sucked in！");
                    tutorialTextList.Add("You can used an Alien's [Skill] by tapping on the Alien Icon when its corresponding skill bar is filled！");
                    tutorialTextList.Add("Try it by tapping my icon below！");
                    tutorialTextList.Add("My Skill is to crush a block and a panel at a random location！");
                    tutorialTextList.Add("Likewise, each Alien has its own unique Skill！");
                    tutorialTextList.Add("An Alien can be Allied by satisfying some special requirements during a stage！");
                    tutorialTextList.Add("More Allies make it easier to clear a stage");
                    
                    tutorialTextList.Add("Reach the target score within available Moves to clear the stage！");
                    break;
                    
                case 2:
                    tutorialTextList.Add("Now, try crushing even more blocks at once！");
                    tutorialTextList.Add("Another new Special effect appeared, right?！");
                    tutorialTextList.Add("More powerful special effects take place when a lot of blocks are crushed at once！");
                    break;
                case 3:
                    AlienStopFlg = true;
                    tutorialTextList.Add("Now, try using an Alien [Skill]！");
                    tutorialTextList.Add("Did you notice that crushed blocks are sucked in by the Spaceship？");
                    tutorialTextList.Add("Skill bar gets filled when crushed blocks are sucked in！");
                    tutorialTextList.Add("You can used an Alien's [Skill] by tapping on the Alien Icon when its corresponding skill bar is filled！");
                    tutorialTextList.Add("Try it by tapping my icon below！");
                    tutorialTextList.Add("My Skill is to crush a block and a panel at a random location！");
                    tutorialTextList.Add("Likewise, each Alien has its own unique Skill！");
                    tutorialTextList.Add("An Alien can be Allied by satisfying some special requirements during a stage！");
                    tutorialTextList.Add("More Allies make it easier to clear a stage");
                    break;
                //background panel
                case 4:
                    tutorialTextList.Add("Now, try to crush a panel！");
                    tutorialTextList.Add("A Panel can be crushed only after crushing the block on top of it！");
                    tutorialTextList.Add("Good Job! You crushed the Panel below the block！");
                    tutorialTextList.Add("There are many tough panels that require multiple attempts before they can be crushed！");
                    tutorialTextList.Add("Clear the stage by crushing all the panels！");
                    break;
                //Jamarian stage
                case 6:
                    tutorialTextList.Add("There's something on top of the panel, isn't it?");
                    tutorialTextList.Add("These guys are called [Jamarians], they are obstructive Aliens！");
                    tutorialTextList.Add("You have to crush the block next to a Jamarian to get rid of it！");
                    tutorialTextList.Add("Great! The Jamarian fled！");
                    tutorialTextList.Add("There might be some tough Jamarians that require multiple attempts before they flee！");
                    break;
                //bubble stage
                case 9:
                    tutorialTextList.Add("Oh no! My friend is trapped in a Soap Bubble!");
                    tutorialTextList.Add("Can you please free him by bringing him down to the bottom?");
                    tutorialTextList.Add("The bubble will fall down when block below it is crushed！");
                    tutorialTextList.Add("Thanks! Keep freeing more friends in the same way!");
                    tutorialTextList.Add("Free all the friends to clear the stage!");
                    break;
                //flag and rocket stage
                case 16:
                    tutorialTextList.Add("You can crush flags and rockets by connecting them with blocks of the same color！");
                    tutorialTextList.Add("Stage will be cleared when all flags and rockets are crushed！");
                    break;
                //Breeding mold
                case 31:
                    tutorialTextList.Add("Can you see a strange black creature? That is the [Multiplying Mold]！");
                    tutorialTextList.Add("If left untouched, it will keep occupying blocks adjacent to it on each turn!");
                    tutorialTextList.Add("You can get rid of it by crushing the blocks next to it!");
                    tutorialTextList.Add("Get rid of them all before they occupy everything!");
                    break;
                //Cell that changes color
                case 46:
                    tutorialTextList.Add("Cell there is a pattern of rainbow colors in the lower right corner is a color change cell!");
                    tutorialTextList.Add("Once the color of the block is changed in the cell in two turns!");
                    tutorialTextList.Add("Let's break the block to be aware of whether turn change color!");
                    break;
                //Pass-through cell
                case 54:
                    tutorialTextList.Add("White ring-shaped cells slipped through cell!");
                    tutorialTextList.Add("To block above go missing down to not stop in the trout!");
                    tutorialTextList.Add("You're try doing note the position of the upper and lower block!");
                    break;
            }
        }
        
        // TutorialDirection runs here with tutorialCount at 0, then again inside TutorialTextSend
        // after the count has moved to 1.
        TutorialDirection();
        tutorialLabel.TextSet(TutorialTextSend());
        
    }
    /// <summary>
    /// Returns the next tutorial line and moves the counter forward. With the list used up, it ends
    /// the tutorial and returns a single space.
    /// </summary>
    private string TutorialTextSend(){
        // For an empty list this is true on the first call, so TutorialStart shows " " while the
        // tutorial has already been torn down.
        if(tutorialCount >= tutorialTextList.Count){
            TutorialEnd();
            return " ";
        }

        string text = tutorialTextList[tutorialCount];

        // The counter moves before TutorialDirection is called, so the direction logic sees the
        // index of the line after the one being returned.
        tutorialCount++;
        //ここでフィンガーの移動命令
        TutorialDirection();
        
        return text;
    }


    /// <summary>
    /// Tears the tutorial down: it resets every cell's depth, lifts the input guards, destroys the
    /// fingers and the tutorial object, and hides the skip button.
    /// </summary>
    public void TutorialEnd(){

        // Visits the whole board column by column and calls DepthReset on each Map entry.
        for(int i = 0, max = width; i < max; i++){
            for(int j = 0 ,max2 = height; j < max2 ; j++){
                DepthReset(Map[j, i]);
            }
        }
        alienGuard.SetActive(false);
        pauseGuard.SetActive(false);
        AlienStopFlg = false;
        TutorialFingerDestroy();
        
        Destroy(tutorial.gameObject);
        TutorialFlg = false;
        
        // -1 marks that no tutorial is running. TutorialStart sets the counter back to 0.
        tutorialCount = -1;
        tutorialSkipButton.SetActive(false);
        //終わらせたタッチで前になぞったブロックを壊さない
        holdCellList = null;
        
    }

}
