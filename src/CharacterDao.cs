/*
 * Loads each character definition joined with its owned-character row and its skill, then serves
 * queries and updates on that cached list. These cover releasing a character, finding rows by
 * master id or deck slot, and assigning the three deck slots. Lookups read the list filled by the
 * base Load, so after a direct Execute the caller must call Load again before the cache shows the
 * change, as CharacterRelease does.
 */
using UnityEngine;
using Cross;
using System;
using System.Collections.Generic;

public class CharacterDao : DatabaseAccessObject<CharacterDto>
{
    public CharacterDao(DatabaseController databaseController) : base (databaseController)
    {
        
    }

    public override void LoadDatabaseAccessParameter(out string sql, out object[] element)
    {
        // Nested left outer joins keep every character definition even when it has no owned row or
        // no skill. The aliases stamina_max and stamina_current keep the definition's stamina
        // apart from the current one for CharacterDto.Transfer.
        sql = @" select 
                    t1.id as master_id,
                    t1.skill_id as master_skill_id,
                    t1.stamina as stamina_max,
                    t1.name,
                    t1.planet,
                    t1.sex,
                    t1.mind,
                    t1.description,
                    t1.get, 
                    t2.id as table_id,
                    t2.character_id,
                    t2.deck,
                    t2.stamina as stamina_current,
                    t2.use_count,
                    t2.update_datetime,
                    t2.insert_datetime, 
                    t3.id as skill_id,
                    t3.name as skill_name,
                    t3.description as skill_description
                from (mst_character as t1
                left outer join tbl_character as t2
                on t1.id = t2.character_id)
                left outer join mst_skill as t3
                on t1.skill_id = t3.id; 
                ; ";

        element = null;

    }

    //キャラクターを使用した場合にテーブルを更新する
    public override void UpdateDatabaseAccessParameter(out string sql, out object[] element, CharacterDto dto)
    {
        sql = null;
		element = null;

        // With a missing dto or part, sql stays null and nothing is written.
        if(dto == null || dto.table == null || dto.master == null) return;

        sql = @" replace into tbl_character(id, character_id, deck, stamina, use_count, update_datetime, insert_datetime) 
				 values (?, ?, ?, ?, ?, ?, ?) 
	             ; ";

        // The caller's dto is stamped in place, so it carries the new time after the call.
        dto.table.UpdateDatetime = DateTime.Now;

		// character_id comes from master.Id; values must follow the column order of the replace
		// statement.
		element = new object [] {dto.table.Id,
				dto.master.Id, 
				dto.table.Deck, 
                dto.table.Stamina, 
                dto.table.UseCount,
                dto.table.UpdateDatetime, 
                dto.table.InsertDatetime};
    }

    public CharacterRelease.Status ReleaseCharacter(CharacterName characterName)
    {
        return ReleaseCharacter((int)characterName);
    }

    /// <summary>
    /// Inserts an owned row for a character whose definition is cached, with stamina at the
    /// definition's maximum. Returns Already when an owned row with that id exists, and Failure for
    /// a non-positive id, an empty cache or no matching definition. Otherwise it returns Success
    /// only when Execute returns 0.
    /// </summary>
    public CharacterRelease.Status ReleaseCharacter(int characterId)
    {
        if(characterId <= 0 || table == null || table.Count <= 0 || table[0] == null) return CharacterRelease.Status.Failure;

        // Stays -1 when no definition with a stamina value matches, which sends the method to
        // Failure below.
        int stamina = -1;

        int length = table.Count;
        for (int i = 0; i < length; i++)
        {
            if(table[i] == null) continue;

            //すでに開放済みのチェック
            if(table[i].table != null)
            {
                // Owned rows are inserted with id equal to the character id, so an existing row
                // with this id means the character was already released.
                if(table[i].table.Id.HasValue)
                {
                    if(table[i].table.Id.Value == characterId)
                    {
                        return CharacterRelease.Status.Already;
                    }
                }
            }

            //該当キャラクターのステータスを取得しておく
            if(table[i] != null && table[i].master != null && table[i].master.Id.HasValue && table[i].master.Stamina.HasValue)
            {
                var masterCharacterId = table[i].master.Id.Value;
                if(characterId == masterCharacterId)
                {
                    stamina = table[i].master.Stamina.Value;
                    break;
                }
            }
        }

        if(stamina < 0) return CharacterRelease.Status.Failure;

        //stageをクリアしたら、部屋にキャラクターを追加する
        string sql = @" replace into tbl_character(id, character_id, stamina, insert_datetime) 
				 values (?, ?, ?, ?) 
	             ; ";
        // Both id and character_id are set to the character id; deck, use count and update time
        // are left out of the insert.
        var result = databaseController.Execute(sql, new object [] {characterId, characterId, stamina, DateTime.Now});

        return result == 0 ? CharacterRelease.Status.Success : CharacterRelease.Status.Failure;
    }

    /// <summary>
    /// Returns the cached rows whose master id matches each argument, in argument order, or null
    /// when none match. Each match is removed from a working copy, so a repeated argument cannot
    /// return the same row twice; ids (3, 3) with one row for 3 give a one-element list. Also
    /// returns null when the first cached row has no owned id.
    /// </summary>
    public List<CharacterDto> LoadCharacterFromId(params int[] id)
    {
        if(id == null || id.Length <= 0 || table == null || table.Count <= 0 || table[0] == null || table[0].table == null || !table[0].table.Id.HasValue) return null;

        var rtn = new List<CharacterDto>();
        var rest = new List<CharacterDto>(table);

        //idが一致するものを取ってくる（idはmaster_id）
        int lengthParameter = id.Length;
        for (int i = 0; i < lengthParameter; i++)
        {
            int length = rest.Count;
            for (int j = 0; j < length; j++)
            {
                if(rest[j] == null || rest[j].master == null || !rest[j].master.Id.HasValue) continue;
                var masterCharacterId = rest[j].master.Id.Value;
                if(id[i] == masterCharacterId)
                {
                    rtn.Add(rest[j]);
                    rest.RemoveAt(j);
                    break;
                }
            }
        }

        if(rtn == null || rtn.Count <= 0) return null;
        return rtn;
    }

    /// <summary>
    /// Returns the first cached row whose deck equals deckId, or null. Like LoadCharacterFromId, it
    /// returns null when the first cached row has no owned id.
    /// </summary>
    public CharacterDto LoadCharacterFromDeckId(int deckId)
    {
        if(deckId <= 0 || table == null || table.Count <= 0 || table[0] == null || table[0].table == null || !table[0].table.Id.HasValue ) return null;

        int length = table.Count;
        for (int i = 0; i < length; i++)
        {
            if(table[i] == null || table[i].table == null || !table[i].table.Deck.HasValue) continue;

            int tableCharacterDeck = table[i].table.Deck.Value;

            if(deckId == tableCharacterDeck) return table[i];
        }

        return null;
    }

    /// <summary>
    /// Returns three slots where index deck-1 holds the row in deck 1 to 3. Deck values outside
    /// that range are ignored, a later row with the same deck overwrites an earlier one, and empty
    /// slots stay null. An empty cache yields three nulls rather than null.
    /// </summary>
    public CharacterDto[] LoadCharacterFromDeck()
    {
        if(table == null || table.Count <= 0 ) return new CharacterDto[3];

        var rtn = new CharacterDto[3];

        int length = table.Count;
        for (int i = 0; i < length; i++)
        {
            if(table[i] == null || table[i].table == null || !table[i].table.Deck.HasValue) continue;

            int tableCharacterDeck = table[i].table.Deck.Value;
            if(tableCharacterDeck <= 0 || tableCharacterDeck >= 4) continue;

            rtn[tableCharacterDeck - 1] = table[i];
        }

        return rtn;
    }

    /// <summary>
    /// Clears whichever row holds deckId, then puts the given owned row there, so a slot never ends
    /// up with two rows. Each statement goes through ConvertSql with its own arguments, and the
    /// joined text runs with no further arguments. Non-positive ids do nothing.
    /// </summary>
    public void RegisterCharacterToDeck(int deckId, int tableCharacterId)
    {
        if(deckId <= 0 || tableCharacterId <= 0) return;

        string sql = string.Empty;
        sql += databaseController.ConvertSql(@" update tbl_character 
                        set deck = null 
                        where deck = ? 
                        ; ", new object[]{deckId});

        sql += databaseController.ConvertSql(@" update tbl_character 
                        set deck = ? 
                        where id = ? 
                        ; ", new object[]{deckId, tableCharacterId});
        databaseController.Execute(sql, new object[0]);
    }

    /// <summary>
    /// Accepts only slots 1 to 3; the update empties whatever row held that slot.
    /// </summary>
    public void RegisterDeckSlotEmpty(int deckId)
    {
        if(deckId <= 0 || deckId >= 4) return;
        
        string sql = string.Empty;
        sql += databaseController.ConvertSql(@" update tbl_character 
                        set deck = null 
                        where deck = ? 
                        ; ", new object[]{deckId});
        databaseController.Execute(sql, new object[0]);
    }

    /// <summary>
    /// Clears every deck, then assigns the three ids to slots 1, 2 and 3 by position; a
    /// non-positive id leaves its slot empty. Example: (5, 0, 7) puts row 5 in slot 1, nothing in
    /// slot 2 and row 7 in slot 3.
    /// </summary>
    public void RegisterCharacterToDeck(int tableCharacterId1, int tableCharacterId2, int tableCharacterId3 )
    {
        string sql = string.Empty;
        sql += databaseController.ConvertSql(@" update tbl_character 
                        set deck = null 
                        ; ", new object[]{});

        var tableCharacterIds = new int[]{tableCharacterId1, tableCharacterId2, tableCharacterId3};
        int length = tableCharacterIds.Length;
        for (int i = 0; i < length; i++)
        {
            if(tableCharacterIds[i] <= 0) continue;
            sql += databaseController.ConvertSql(@" update tbl_character 
                        set deck = ? 
                        where id = ? 
                        ; ", new object[]{i+1, tableCharacterIds[i]});
        }

        databaseController.Execute(sql, new object[0]);
    }

    /// <summary>
    /// Sets current stamina to 0 on the owned row with this id; the cache is not reloaded.
    /// </summary>
    public void EmptyCharacterStamina(int tableCharacterId)
    {
        string sql = string.Empty;
        sql += @" update tbl_character 
                        set stamina = 0 
                        where id = ? 
                        ; ";
        databaseController.Execute(sql, new object[]{tableCharacterId});
    }

    /// <summary>
    /// Looks up the owned row id for a character definition in MainDatabaseController.Character's
    /// cache rather than this instance's list. Returns 0 for a non-positive id, an empty cache or a
    /// character with no owned row.
    /// </summary>
    public int GetCharacterTableIdFromCharacterMasterId(int characterMasterId)
    {
        if(characterMasterId <= 0) return 0;

        int ret = 0;

        List<CharacterDto> list = MainDatabaseController.Character.Table;
        if(list == null || list.Count <= 0) return 0;

        int length = list.Count;
        for (int i = 0; i < length; i++)
        {
            if(list[i] == null || list[i].master == null || !list[i].master.Id.HasValue || list[i].table == null || !list[i].table.Id.HasValue) continue;
            int dbCharacterMasterId = list[i].master.Id.Value;
            int dbCharacterTableId = list[i].table.Id.Value;

            if(characterMasterId == dbCharacterMasterId)
            {
                ret = dbCharacterTableId;
                break;
            }
        }

        return ret;
    }
}
