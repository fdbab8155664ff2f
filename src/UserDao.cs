/*
 * Manages the single user row. Loading reads at most one row from tbl_user, updating replaces it
 * with every column bound in order and the update time stamped, and Register inserts the first
 * row.
 */
using System;
using Cross;

public class UserDao : DatabaseAccessObject<UserDto> {
    
    public UserDao(DatabaseController databaseController)
        : base(databaseController) {
    }

    public override void LoadDatabaseAccessParameter(out string sql, out object[] element) {
        // SQL実行用の文字列
        sql = " select *" +
              " from tbl_user" +
              " limit 1" +
              "  ; ";
        element = null;
    }

    public override void UpdateDatabaseAccessParameter(out string sql, out object[] element, UserDto dto) {
        sql = null;
        element = null;

        if (dto == null) {
            return;
        }

        // SQL実行用の文字列
        sql = " replace into tbl_user(id, name, stamina, stamina_plus, stamina_use_datetime, money, login_count, login_datetime, update_datetime, insert_datetime, bonus_datetime, level, fragment, item1, item2, item3)" +
              "  values (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ? ,? ,? ,? ,? ,?)" +
              "  ; ";
        // UpdateDatetime is set on the DTO itself before binding, so the caller's record carries
        // the new time as well.
        dto.UpdateDatetime = DateTime.Now;
        element = new object[] {
            dto.Id,
            dto.Name,
            dto.Stamina,
            dto.StaminaPlus,
            dto.StaminaUseDatetime,
            dto.Money,
            dto.LoginCount,
            dto.LoginDatetime,
            dto.UpdateDatetime,
            dto.InsertDatetime,
            dto.BonusDatetime,
            dto.Level,
            dto.Fragment,
            dto.Item1,
            dto.Item2,
            dto.Item3,
        };
    }

    /// <summary>
    /// 初回起動時のシーケンスを初期化する
    /// </summary>
    public virtual int Register() {
        // Only login_count, login_datetime and insert_datetime are given: the count starts at 1
        // and both times use the current clock. The id and the other columns are left to the
        // table.
        return databaseController.Execute(
            " insert into tbl_user(login_count, login_datetime, insert_datetime)" +
            "  values(?, ?, ?) ;",
            1,
            DateTime.Now,
            DateTime.Now
        );
    }
}
