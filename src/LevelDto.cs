/*
 * Carries one joined level row split into master data and saved progress. Transfer routes each
 * column by name, and the master_id and table_id aliases put the two id columns into the right
 * section.
 */
using UnityEngine;
using Cross;

public class LevelDto : DataTransferObject<LevelDto> {
    
    // // // // // // // // // // // // // // // // // //
    // マスター情報

    /// <summary>マスター情報</summary>
    public Master master = new Master();

    // // // // // // // // // // // // // // // // // //
    // テーブル情報

    /// <summary>テーブル情報</summary>
    public Table table = new Table();

    public LevelDto() : base() {}

    /// <summary>
    /// Every value goes through int.Parse, so a non-numeric value throws. Unknown column names,
    /// including a plain id, fall through with nothing set.
    /// </summary>
    public override void Transfer(LevelDto dto, string column, string value) {
        switch (column) {
            case "master_id" : { dto.master.Id = int.Parse(value); } return;
            case "level" : { dto.master.Level = int.Parse(value); } return;
            case "star" : { dto.master.Star = int.Parse(value); } return;
            case "value" : { dto.master.Value = int.Parse(value); } return;

            case "table_id" : { dto.table.Id = int.Parse(value); } return;
            case "clear" : { dto.table.Clear = int.Parse(value); } return;
            case "now" : { dto.table.Now = int.Parse(value); } return;
        }
    }

    /// <summary>マスター情報</summary>
    public class Master {
        public Master() {}

        public int? Id { get; set; }
        public int? Level { get; set; }
        public int? Star { get; set; }
        public int? Value { get; set; }
    }

    /// <summary>テーブル情報</summary>
    public class Table {
        public Table() {}

        /// <summary>
        /// Progress fields stay null unless Transfer sets them, so a level without a joined row can
        /// be told apart by a null Id.
        /// </summary>
        public int? Id { get; set; }
        public int? Clear { get; set; }
        public int? Now { get; set; }
    }
}
