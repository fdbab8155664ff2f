/*
 * Reads stage master rows joined with each stage's saved progress and answers lookups by stage id,
 * world and stage number from the cached list. Most lookups skip rows without a progress StageId,
 * so they only see released stages. ReleaseStage reloads after writing so later lookups see the
 * new row, while Initialise does not reload.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Cross;

public class StageDao : DatabaseAccessObject<StageDto> {

    public StageDao(DatabaseController databaseController)
        : base(databaseController) {
    }

    /// <summary>
    /// select * returns both tables' id columns, so the master_id and table_id aliases give
    /// StageDto unambiguous names. The join matches on stage_id, not on id.
    /// </summary>
    public override void LoadDatabaseAccessParameter(out string sql, out object[] element) {
        // SQL実行用の文字列
        sql = " select *, t1.id as master_id, t2.id as table_id "
                + " from mst_stage as t1 "
                + " left outer join tbl_stage as t2 "
                + " on t1.id = t2.stage_id "
                + "  ; ";
        element = null;
    }

    public override void UpdateDatabaseAccessParameter(out string sql, out object[] element, StageDto dto) {
        sql = null;
        element = null;

        if (dto == null || dto.table == null || dto.master == null) {
            return;
        }

        // SQL実行用の文字列
        sql = " replace into tbl_stage(id, stage_id, score_max, star_count, clear_count, play_count, play_time, update_datetime, insert_datetime)" +
              "  values (?, ?, ?, ?, ?, ?, ?, ?, ?)" +
              "  ; ";
        // Each update stamps UpdateDatetime on the DTO itself, then binds master.Id as stage_id.
        dto.table.UpdateDatetime = DateTime.Now;
        element = new object[] {
            dto.table.Id,
            dto.master.Id,
            dto.table.ScoreMax,
            dto.table.StarCount,
            dto.table.ClearCount,
            dto.table.PlayCount,
            dto.table.PlayTime,
            dto.table.UpdateDatetime,
            dto.table.InsertDatetime,
        };
    }

    
    public StageDto LoadStageCurrent(){
        return LoadStageFromStageId(GameManager.StageId);
    }
    
    /// <summary>
    /// Writes a progress row with zeroed counters and no update time, using master.Id as the row id
    /// and table.StageId as stage_id. A record with no table or master section is ignored.
    /// </summary>
    public void Initialise(StageDto record)
    {
        if (record.table == null || record.master == null) {
            return;
        }

        // SQL実行用の文字列
		string sql = " replace into tbl_stage(id, stage_id, score_max, star_count, clear_count, play_count, play_time, update_datetime, insert_datetime)" +
					"  values (?, ?, 0, 0, 0, 0, 0, null, ?)" +
					"  ; ";

		databaseController.Execute(sql, record.master.Id, record.table.StageId, record.table.InsertDatetime);
    }
    
    /// <summary>
    /// Returns the first cached row whose progress StageId equals stageId. Rows without progress
    /// are skipped, so an unreleased stage gives null.
    /// </summary>
    public StageDto LoadStageFromStageId(int stageId){
        if (table == null || table.Count <= 0)
        {
            return null;
        }
        
        for (int i = 0; i < table.Count; i++)
        {
            if (table[i] == null || !table[i].table.StageId.HasValue)
            {
                continue;
            }
            
            if(table[i].table.StageId.Value == stageId){
                return table[i];
            }
        }
        
        return null;
    }
    
    /// <summary>
    /// Matches master World and No among released rows only; a world or number below 1 returns null
    /// at once.
    /// </summary>
    public StageDto LoadStageFromWorldIdAndStageNo(int worldId, int stageNo){
        if (worldId < 1 || stageNo < 1 || table == null || table.Count <= 0)
        {
            return null;
        }

        for (int i = 0; i < table.Count; i++)
        {
            if (table[i] == null || !table[i].master.World.HasValue || !table[i].table.StageId.HasValue)
            {
                continue;
            }

            if (table[i].master.World.Value == worldId) {
                if(table[i].master.No.Value == stageNo){
                    return table[i];
                }
            }
        }

        return null;
    }
    
    /// <summary>
    /// Turns the enum into a one-based world, so enum value 0 becomes world 1.
    /// </summary>
    public List<StageDto> LoadWorldFromWorldName(WorldName worldName){
        var worldId = (int)worldName + 1;

        return LoadWorldFromWorld(worldId);
    }
    
    public List<StageDto> LoadWorldFromWorld(int world){
        // Iterating from the end keeps RemoveAt from shifting rows not yet visited. Unreleased
        // stages are kept, and an empty result gives null rather than an empty list.
        var stageInOneWorld = Clone;
        if (world < 1 || stageInOneWorld == null || stageInOneWorld.Count <= 0)
        {
            return null;
        }
        
        for (int i = stageInOneWorld.Count-1 ; i >= 0; i--)
        {
            if (stageInOneWorld[i] == null || !stageInOneWorld[i].master.World.HasValue || stageInOneWorld[i].master.World.Value != world)
            {
                stageInOneWorld.RemoveAt(i);
            }
        }

        if (stageInOneWorld == null || stageInOneWorld.Count <= 0)
        {
            return null;
        }
        
        return stageInOneWorld;
    }

    /// <summary>
    /// When several rows match, the last one sets world. When none match, world stays 0, so
    /// LoadWorldFromWorld returns null.
    /// </summary>
    public List<StageDto> LoadWorldFromStageId(int stageId){
        if (stageId < 1 || table == null || table.Count <= 0)
        {
            return null;
        }
        
        int world = 0;
        
        for (int i = 0; i < table.Count; i++)
        {
            if (table[i] == null || !table[i].master.World.HasValue || !table[i].table.StageId.HasValue)
            {
                continue;
            }
            
            if(table[i].table.StageId.Value == stageId){
                world = table[i].master.World.Value;
            }
        }
        
        return LoadWorldFromWorld(world);
    }

    /// <summary>
    /// Writes a progress row with null scores, a play count of 0 and the current insert time, then
    /// reloads the table.
    /// </summary>
    public void ReleaseStage(int id, int stageId)
    {
        // SQL実行用の文字列
        string sql = " replace into tbl_stage(id, stage_id, score_max, star_count, clear_count, play_count, play_time, update_datetime, insert_datetime)" +
            "  values (?, ?, null, null, null, ?, null, null, ?)" +
            "  ; ";

        databaseController.Execute(sql, new object[] { id, stageId, 0, DateTime.Now });

        Load();
    }
    
    
    public int CheckReleaseStageIdFromWorldName(WorldName worldName){
        var worldId = (int)worldName + 1;

        return CheckReleaseStageIdFromWorld(worldId);
    }
    
    
    /// <summary>
    /// Returns the highest progress StageId among the world's released stages, or 0 when there is
    /// none or the world is below 1. For stage ids 3, 5 and 4 in world 2 it returns 5.
    /// </summary>
    public int CheckReleaseStageIdFromWorld(int world){
        if (world < 1 || table == null || table.Count <= 0)
        {
            return 0;
        }
        
        int stageId = 0;
        
        for (int i = 0; i < table.Count; i++)
        {
            if (table[i] == null || !table[i].master.World.HasValue || table[i].master.World.Value != world || !table[i].table.StageId.HasValue)
            {
                continue;
            }
            
            int tempStageId = table[i].table.StageId.Value;

            if (tempStageId > stageId) {
                stageId = tempStageId;
            }
        }
        
        return stageId;
    }
}
