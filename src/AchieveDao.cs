/*
 * Reads every achievement definition from mst_achievement left-joined with its progress row in
 * tbl_achievement, and writes progress rows back with replace statements. The base
 * DatabaseAccessObject takes the select text from LoadDatabaseAccessParameter and the per-row
 * write from UpdateDatabaseAccessParameter. ReleaseAchieve writes a fresh row directly, then calls
 * Load so the cached rows show it.
 */
using System;
using UnityEngine;
using Cross;

public class AchieveDao : DatabaseAccessObject<AchieveDto>
{
    public AchieveDao(DatabaseController databaseController) : base (databaseController)
    {
        
    }

    public override void LoadDatabaseAccessParameter(out string sql, out object[] element)
    {
        // Aliases such as value_max and master_present_id are the column names AchieveDto.Transfer
        // switches on. The left outer join keeps definitions that have no progress row yet.
        sql = @"select 
                    t1.id as master_id,
                    t1.type,
                    t1.value as value_max,
                    t1.present_id as master_present_id,
                    t2.id as table_id,
                    t2.achievement_id,
                    t2.current,
                    t2.clear,
                    t2.clear_datetime,
                    t2.present_id as table_present_id,
                    t2.update_datetime,
                    t2.insert_datetime
                from mst_achievement as t1
                left outer join tbl_achievement as t2
                on t1.id = t2.achievement_id;";

		// The select has no placeholders, so no arguments are passed.
		element = null;
    }

    public override void UpdateDatabaseAccessParameter(out string sql, out object[] element, AchieveDto dto)
    {
        sql = null;
		element = null;

        // With a missing dto or part, sql stays null and nothing is written.
        if(dto == null || dto.table == null || dto.master == null) return;

        sql = @" replace into tbl_achievement(id, achievement_id, current, clear, clear_datetime, present_id, update_datetime, insert_datetime) 
				 values (?, ?, ?, ?, ?, ?, ?, ?) 
	             ; ";

        dto.table.UpdateDatetime = DateTime.Now;
        dto.table.ClearDateTime = DateTime.Now;


        dto.table.Clear = 1;

        if(dto.table.Clear > 0)
        {
            Debug.Log("AAA");
        }


		// Values must follow the column order of the replace statement above.
		element = new object [] {dto.table.Id,
				dto.table.AchievementId, 
				dto.table.Current, 
				dto.table.Clear, 
				dto.table.ClearDateTime, 
				dto.table.PresentId, 
				dto.table.UpdateDatetime, 
                dto.table.InsertDatetime};
    }

    public void ReleaseAchieve(int id, int achievementId, int presentId)
    {
        string sql = @" replace into tbl_achievement(id, achievement_id, current, clear, clear_datetime, present_id, update_datetime, insert_datetime) 
				 values (?, ?, ?, ?, ?, ?, ?, ?) 
	             ; ";
        // Starts the row at current 0 and clear 0, with the clear, update and insert times all set
        // to now. Replace overwrites any row with the same id.
        databaseController.Execute(sql, new object[]{id, achievementId, 0, 0, DateTime.Now, presentId, DateTime.Now, DateTime.Now});
        Load();
    }
}
