/*
 * Joins level master rows with saved progress in tbl_level and writes progress back. The id
 * columns are aliased so LevelDto can route them to the master and table sections.
 */
using UnityEngine;
using Cross;

public class LevelDao : DatabaseAccessObject<LevelDto> {

    public LevelDao(DatabaseController databaseController)
        : base(databaseController) {
    }
    
    public override void LoadDatabaseAccessParameter(out string sql, out object[] element) {
        // The left outer join keeps every master level, so a level with no tbl_level row still
        // comes back, with null t2 columns.
        sql = "select t1.id as master_id, t1.level, t1.star, t1.value, t2.id as table_id, t2.clear, t2.now from mst_level as t1 " +
              " left outer join tbl_level as t2 " +
              " on t1.id = t2.id;";
        element = null;
    }
    
    public override void UpdateDatabaseAccessParameter(out string sql, out object[] element, LevelDto dto) {
        sql = null;
        element = null;

        if (dto == null || dto.table == null || dto.master == null) {
            return;
        }

        // SQL実行用の文字列
        sql = " replace into tbl_level(id, clear, now)" +
              "  values (?, ?, ?)" +
              "  ; ";
        // Every update forces Clear to 1 on the DTO itself before binding, whatever it held
        // before.
        dto.table.Clear = 1;
        element = new object[] {
            dto.table.Id,
            dto.table.Clear,
            dto.table.Now,
        };
    }

    public void ReleaseLevel(int id) {
        // SQL実行用の文字列
        string sql = " replace into tbl_level(id, clear, now)" +
            "  values (?, ?, ?)" +
            "  ; ";

        // replace into inserts the row or overwrites one that collides on a key. Load afterwards
        // refreshes the cached table so later reads see the written row.
        databaseController.Execute(sql, new object[] { id, 0, 0 });

        Load();
    }
}
