/*
 * Holds one user record filled column by column: Transfer matches a column name to a property and
 * parses the text value into it. Unknown columns are ignored. Nullable numbers stay null until
 * their column arrives, while Stamina stays 0 and the dates stay DateTime.MinValue. A malformed
 * number or date makes int.Parse or DateTime.Parse throw FormatException, and dates are read with
 * the current culture's rules.
 */
using System;

public class UserDto : Cross.DataTransferObject<UserDto>
{
    public int? Id { get; set; }
    public string Name { get; set; }
    public int Stamina { get; set; }
    public int? StaminaPlus { get; set; }
    public DateTime StaminaUseDatetime { get; set; }
    public int? Money { get; set; }
    public int? LoginCount { get; set; }
    public DateTime LoginDatetime { get; set; }
    public DateTime UpdateDatetime { get; set; }
    public DateTime InsertDatetime { get; set; }
    public DateTime BonusDatetime { get; set; }
    public int? Level { get; set; }
    public int? Fragment { get; set; }
    public int? Item1 { get; set; }
    public int? Item2 { get; set; }
    public int? Item3 { get; set; }

    /// <summary>
    /// Writes into the dto argument rather than into this instance, so one object can fill others.
    /// </summary>
    public override void Transfer(UserDto dto, string column, string value)
    {
        switch (column)
        {
            case "id": dto.Id = int.Parse(value); break;
            case "name": dto.Name = value; break;
            case "stamina": dto.Stamina = int.Parse(value); break;
            case "stamina_plus": dto.StaminaPlus = int.Parse(value); break;
            case "stamina_use_datetime": dto.StaminaUseDatetime = DateTime.Parse(value); break;
            case "money": dto.Money = int.Parse(value); break;
            case "login_count": dto.LoginCount = int.Parse(value); break;
            case "login_datetime": dto.LoginDatetime = DateTime.Parse(value); break;
            case "update_datetime": dto.UpdateDatetime = DateTime.Parse(value); break;
            case "insert_datetime": dto.InsertDatetime = DateTime.Parse(value); break;
            case "bonus_datetime": dto.BonusDatetime = DateTime.Parse(value); break;
            case "level": dto.Level = int.Parse(value); break;
            case "fragment": dto.Fragment = int.Parse(value); break;
            case "item1": dto.Item1 = int.Parse(value); break;
            case "item2": dto.Item2 = int.Parse(value); break;
            case "item3": dto.Item3 = int.Parse(value); break;
        }
    }
}
