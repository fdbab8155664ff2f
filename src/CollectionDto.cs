/*
 * Holds one joined collection row. Master carries the definition and Table the progress, and
 * Transfer fills both as each column value is read.
 */
using UnityEngine;
using Cross;
using System;
using System.Collections.Generic;

public class CollectionDto : DataTransferObject<CollectionDto>
{
    #region member

    private static Dictionary<string, int> indexMap = null;

    public Master master = new Master();
    public Table table = new Table();

    #endregion

    #region CreateInner

    public class Master
    {
        public int? Id {get; set;}
        public int? Type {get; set;}
        public int? Value {get; set;}
    }

    /// <summary>
    /// All fields are nullable so a definition with no progress row can still be held.
    /// </summary>
    public class Table
    {
        public int? Id {get; set;}
        public int? CollectionId {get; set;}
        public int? Clear {get; set;}
        public int? Now {get; set;}
        public DateTime? UpdateDatetime {get; set;}
        public DateTime? InsertDatetime {get; set;}
    }

    #endregion

    /// <summary>
    /// Parses integers and date-times from the column text; value fills Master.Value and now fills
    /// Table.Now. Unknown names are ignored, and unparsable text throws.
    /// </summary>
    public override void Transfer(CollectionDto dto, string column, string value)
    {
        switch(column)
        {
            case "master_id": dto.master.Id = int.Parse(value); break;
            case "type": dto.master.Type = int.Parse(value); break;
            case "value": dto.master.Value = int.Parse(value); break;
            case "table_id": dto.table.Id = int.Parse(value); break;
            case "collection_id": dto.table.CollectionId = int.Parse(value); break;
            case "clear": dto.table.Clear = int.Parse(value); break;
            case "now": dto.table.Now = int.Parse(value); break;
            case "update_datetime": dto.table.UpdateDatetime = DateTime.Parse(value); break;
            case "insert_datetime": dto.table.InsertDatetime = DateTime.Parse(value); break;
        }
    }
}
