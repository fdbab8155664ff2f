/*
 * Reads every row of mst_hint for loading and builds a parameterized replace statement for a
 * single hint. When there is nothing to write, the statement and its arguments stay null.
 */
using UnityEngine;
using Cross;

public class HintDao : DatabaseAccessObject<HintDto> {

    public HintDao(DatabaseController databaseController)
        : base(databaseController) {
    }

    public override void LoadDatabaseAccessParameter(out string sql, out object[] element) {
        // SQL実行用の文字列
        sql = " select *" +
              " from mst_hint" +
              "  ; ";
        element = null;
    }

    public override void UpdateDatabaseAccessParameter(out string sql, out object[] element, HintDto dto) {
        sql = null;
        element = null;

        if (dto == null || dto.master == null) {
            return;
        }

        // SQL実行用の文字列
        sql = " replace into mst_hint(id, description)" +
              "  values (?, ?)" +
              "  ; ";
        // Arguments bind in placeholder order, Id first and then Description.
        element = new object[] {
            dto.master.Id,
			dto.master.Description,
        };
    }
}
