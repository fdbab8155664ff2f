/*
 * Carries one row from the stage join, split into master data and saved progress. Transfer is
 * called once per column name and value: integer columns go through int.Parse, the two datetimes
 * through DateTime.Parse, and map stays text. The master_id and table_id aliases route the two id
 * columns, and the raw id columns and any other unknown names are ignored.
 */
using System;
using UnityEngine;
using Cross;

public class StageDto : DataTransferObject<StageDto> {
    
    // // // // // // // // // // // // // // // // // //
    // マスター情報

    /// <summary>マスター情報</summary>
    public Master master = new Master();

    // // // // // // // // // // // // // // // // // //
    // テーブル情報

    /// <summary>テーブル情報</summary>
    public Table table = new Table();

    public StageDto() : base() {}

    /// <summary>
    /// A non-numeric integer value or an unreadable datetime makes the parse call throw.
    /// </summary>
    public override void Transfer(StageDto dto, string column, string value) {
        switch (column) {
            case "master_id" : { dto.master.Id = int.Parse(value); } return;
            case "world" : { dto.master.World = int.Parse(value); } return;
            case "no" : { dto.master.No = int.Parse(value); } return;
            case "score" : { dto.master.Score = int.Parse(value); } return;
            case "moves" : { dto.master.Moves = int.Parse(value); } return;
            case "star2" : { dto.master.Star2 = int.Parse(value); } return;
            case "star3" : { dto.master.Star3 = int.Parse(value); } return;
			case "color1": { dto.master.Color1 = int.Parse(value); } return;
			case "color2": { dto.master.Color2 = int.Parse(value); } return;
			case "color3": { dto.master.Color3 = int.Parse(value); } return;
			case "color4": { dto.master.Color4 = int.Parse(value); } return;
			case "ufo": { dto.master.Ufo = int.Parse(value); } return;
            case "tutorial" : { dto.master.Tutorial = int.Parse(value); } return;
            case "version" : { dto.master.Version = int.Parse(value); } return;
			case "map": { dto.master.Map = value; } return;

            case "table_id" : { dto.table.Id = int.Parse(value); } return;
            // stage_id is the column the load join matches on. The stage lookups test it to tell
            // released stages from the rest.
            case "stage_id" : { dto.table.StageId = int.Parse(value); } return;
            case "score_max" : { dto.table.ScoreMax = int.Parse(value); } return;
            case "star_count" : { dto.table.StarCount = int.Parse(value); } return;
            case "clear_count" : { dto.table.ClearCount = int.Parse(value); } return;
            case "play_count" : { dto.table.PlayCount = int.Parse(value); } return;
			case "play_time" : { dto.table.PlayTime = int.Parse(value); } return;
			// DateTime.Parse reads text by the current culture, so stored dates must be in a form
			// that culture accepts.
			case "update_datetime": { dto.table.UpdateDatetime = DateTime.Parse(value); } return;
            case "insert_datetime" : { dto.table.InsertDatetime = DateTime.Parse(value); } return;
        }
    }

    /// <summary>マスター情報</summary>
    public class Master {
        public Master() {}

        public int? Id { get; set; }
        public int? World { get; set; }
        public int? No { get; set; }
        public int? Score { get; set; }
        public int? Moves { get; set; }
        public int? Star2 { get; set; }
        public int? Star3 { get; set; }
		public int? Color1 { get; set; }
		public int? Color2 { get; set; }
		public int? Color3 { get; set; }
		public int? Color4 { get; set; }
		public int? Ufo { get; set; }
        public int? Tutorial { get; set; }
        public int? Version { get; set; }
		public string Map { get; set; }
    }

    /// <summary>テーブル情報</summary>
    public class Table {
        public Table() {}

        /// <summary>
        /// Every progress field stays null unless its column is transferred, and the lookups rely
        /// on this through StageId.HasValue.
        /// </summary>
        public int? Id { get; set; }
        public int? StageId { get; set; }
        public int? ScoreMax { get; set; }
        public int? StarCount { get; set; }
        public int? ClearCount { get; set; }
        public int? PlayCount { get; set; }
		public int? PlayTime { get; set; }
		public DateTime? UpdateDatetime { get; set; }
        public DateTime? InsertDatetime { get; set; }
    }
}
