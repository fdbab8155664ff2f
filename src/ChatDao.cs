/*
 * Reads every row of mst_chat into ChatDto objects and writes a chat entry back with a replace
 * keyed on its id.
 */
using UnityEngine;
using Cross;

public class ChatDao : DatabaseAccessObject<ChatDto>
{
    public ChatDao(DatabaseController databaseController) : base (databaseController)
    {
        
    }

    public override void LoadDatabaseAccessParameter(out string sql, out object[] element)
    {
        sql = " select *"
            + " from mst_chat "
            + " ; ";

        element = null;

    }

    public override void UpdateDatabaseAccessParameter(out string sql, out object[] element, ChatDto dto)
    {
        sql = null;
        element = null;

        // Only the master part is needed; without it sql stays null and nothing is written.
        if(dto == null || dto.master == null) return;
        
        sql = @" replace into mst_chat(id, content, int01, int02, int03) 
				 values (?, ?, ?, ?, ?) 
	             ; ";

		// Values follow the column order of the replace statement.
		element = new object[]{dto.master.Id, dto.master.Content, dto.master.Int01, dto.master.Int02, dto.master.Int03};
    }
}
