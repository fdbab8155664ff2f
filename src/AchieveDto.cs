/*
 * Holds one joined achievement row. Master carries the definition columns and Table the progress
 * columns, and Transfer fills both one column at a time as the loader reads each value.
 */
using UnityEngine;
using Cross;
using System;
using System.Collections.Generic;

public class AchieveDto : DataTransferObject<AchieveDto>
{
    #region member

    private static Dictionary<string, int> indexMap = null;

    public Master master = new Master();
    public Table table = new Table();

    #endregion

    #region CreateInner

    /// <summary>
    /// Columns from mst_achievement; Value is filled from the value_max alias.
    /// </summary>
    public class Master
    {
        public int? Id {get; set;}
        public int? Type {get; set;}
        public int? Value {get; set;}
        public int? PresentId {get; set;}
    }

    /// <summary>
    /// Columns from tbl_achievement, all nullable so a definition returned by the left join without
    /// a progress row can still be held.
    /// </summary>
    public class Table
    {
        public int? Id {get; set;}
        public int? AchievementId {get; set;}
        public int? Current {get; set;}
        public int? Clear {get; set;}
        public DateTime? ClearDateTime {get; set;}
        public int? PresentId {get; set;}
        public DateTime? UpdateDatetime {get; set;}
        public DateTime? InsertDatetime {get; set;}
    }
    #endregion

    /// <summary>
    /// Maps a column name from the select's aliases to a field, parsing integers and date-times
    /// from the string. Names not listed are ignored, and text that fails to parse throws from
    /// int.Parse or DateTime.Parse.
    /// </summary>
    public override void Transfer(AchieveDto dto, string column, string value)
    {
        switch(column)
        {
            case "master_id": dto.master.Id = int.Parse(value); break;
            case "type": dto.master.Type = int.Parse(value); break;
            case "value_max": dto.master.Value = int.Parse(value); break;
            case "master_present_id": dto.master.PresentId = int.Parse(value); break;
            case "table_id": dto.table.Id = int.Parse(value); break;
            case "achievement_id": dto.table.AchievementId = int.Parse(value); break;
            case "current": dto.table.Current = int.Parse(value); break;
            case "clear": dto.table.Clear = int.Parse(value); break;
            case "clear_datetime": dto.table.ClearDateTime = DateTime.Parse(value); break;
            case "table_present_id": dto.table.PresentId = int.Parse(value); break;
            case "update_datetime": dto.table.UpdateDatetime = DateTime.Parse(value); break;
            case "insert_datetime": dto.table.InsertDatetime = DateTime.Parse(value); break;
        }
    }
}
