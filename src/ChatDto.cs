/*
 * Holds one mst_chat row, filled field by field through Transfer from the column names of the
 * select * query.
 */
using UnityEngine;
using System.Collections.Generic;
using Cross;

public class ChatDto : DataTransferObject<ChatDto>
{
    #region member

    private static Dictionary<string, int> indexMap = null;

    public Master master = new Master();

	#endregion

	#region CreateInner
	public class Master
    {
        public int? Id { get; set; }
        public string Content { get; set; }
        public int? Int01 { get; set; }
        public int? Int02 { get; set; }
        public int? Int03 { get; set; }
    }
    #endregion

    /// <summary>
    /// Column names are matched exactly and any name not listed is ignored. id and int01 to int03
    /// throw if their text is not an integer, while content is stored as-is.
    /// </summary>
    public override void Transfer(ChatDto dto, string column, string value)
    {
        switch(column)
        {
            case "id": dto.master.Id = int.Parse(value); break;
            case "content": dto.master.Content = value; break;
            case "int01": dto.master.Int01 = int.Parse(value); break;
            case "int02": dto.master.Int02 = int.Parse(value); break;
            case "int03": dto.master.Int03 = int.Parse(value); break;
        }
    }
}
